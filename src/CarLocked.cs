using UnityEngine;

/// <summary>
/// Older garage slot drawn with OnGUI, one per car. Its state is kept in PlayerPrefs under CarName,
/// as "Locked" or "Unlocked".
/// </summary>
[System.Serializable]
public class CarLocked : MonoBehaviour {
	
	public string CarName = string.Empty;
	public int CarPrice;
	public int CarIndex;
	public bool locked; //is this car locked?
	
	public Rect SpecsR = new Rect(-7.4f,495,470,270); //Specs
	public Texture2D Specs;
	
	public bool show;	
	public Rect SelectR = new Rect(0,0,0,0);
	public GUIStyle SelectStyle;
	public GUIStyle BuyStyle;
	
	public Rect LockR = new Rect(0,0,0,0); //Lock
	public Texture2D Lock;
	public Rect PriceTagR = new Rect(0,0,0,0);
	public Texture2D PriceTag;
	/// <summary>
	/// All Rects above are laid out for this 1280x800 screen, and OnGUI scales them to the real
	/// one.
	/// </summary>
	private float native_width = 1280;
	private float native_height = 800;
	public Rect PriceR = new Rect(0,0,0,0);
	
	public GUISkin mySkin;
	
	public long TotalCredits;
	
	public GameObject creditManager;
	
	public Texture2D MoneyIcon;
	public Rect MoneyIconR = new Rect(0,0,0,0);
	
	public Texture2D CompanyLogo;
	public Rect LogoR = new Rect(0,0,0,0);
	
	//Old->new
	public GUIStyle ColorButton;
	public Rect ColorR = new Rect(576,540,200,100);	
	public Material Body;
	public GUIStyle BackStyle;
	public Rect BackR = new Rect(1061,625,200,100);
	public GUIStyle NextStyle;
	public GUIStyle PrevStyle;
	public Rect NextR = new Rect(0,0,0,0);
	public Rect PrevR = new Rect(0,0,0,0);
	
	public Color[] Colors;
	public int ColorIndex;
	public Texture2D[] ColorButtons;
	
	public void Start(){
		
		creditManager = GameObject.Find("CreditManager");
		
		TotalCredits = PlayerPrefs.GetInt("Money");
		
		//This is for the very first car, that needs to be available the first time we play
		if(CarName == "Corvette")
		PlayerPrefs.SetString(CarName,"Unlocked");
		
		// A car with no key yet is saved as locked, so later runs read the same state. Any value
		// other than the two known ones leaves locked and show as set in the inspector.
		if(string.IsNullOrEmpty(PlayerPrefs.GetString(CarName))){
			PlayerPrefs.SetString(CarName,"Locked");
			locked = true;
			show = true;
		}else if(PlayerPrefs.GetString(CarName) == "Locked"){
			locked = true;
			show = true;
		}else if(PlayerPrefs.GetString(CarName) == "Unlocked")
		{	
			locked = false;
			show = false;
		}
	}

	public void Update(){
		
	}
	
	public void OnGUI () { 
		
		// The native sizes are floats, so this is float division. A 1920x1200 screen gives rx = ry
		// = 1.5.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));

		//DRAWING STUFF
		
		GUI.DrawTexture(LogoR,CompanyLogo,ScaleMode.StretchToFill, true, 0);
		

		GUI.DrawTexture(SpecsR,Specs,ScaleMode.StretchToFill, true, 0);
		
		if(show){
			
			//is the car locked?
			GUI.DrawTexture(LockR,Lock,ScaleMode.StretchToFill, true, 0);		
			GUI.DrawTexture(PriceTagR,PriceTag,ScaleMode.StretchToFill, true, 0);
			GUI.DrawTexture(MoneyIconR,MoneyIcon,ScaleMode.StretchToFill, true, 0);
			

			
			GUI.Label(PriceR,CarPrice.ToString(),mySkin.customStyles[2]);
			
			if(GUI.Button(SelectR,string.Empty,BuyStyle)){
				
				TotalCredits = PlayerPrefs.GetInt("Money");
				
				// Exactly the price is enough, as in the newer garage. With 1000 credits, a 1000 car
				// is bought and leaves 0.
				if(TotalCredits >= CarPrice && locked){
				Camera.main.SendMessage("Buy");
				PlayerPrefs.SetString(CarName,"Unlocked");
				// Credits are stored as int, and the check above keeps the difference from going
				// below 0. For example, 5000 - 1200 = 3800.
				int tc = (int)(TotalCredits - CarPrice); //substract the amount of the car from our total credits
				PlayerPrefs.SetInt("Money",tc); //upload new total amount of credits
				locked = false; //the car is no longer locked
			
				// These flags are written only on the first purchase that finds them missing.
				if(!PlayerPrefs.HasKey("1stCar"))
				PlayerPrefs.SetString("1stCar","Done");
			
				if(CarName == "McLaren" && !PlayerPrefs.HasKey("McLarenBought"))
				PlayerPrefs.SetString("McLarenBought","Done");
				
				//update credits
				creditManager.GetComponent<CreditManager>().UpdateCredits();
				
				// Clearing show here lets the select controls below draw in this same OnGUI pass.
				show = false;
				}else
				Camera.main.SendMessage("Click");
			}
			
			
		}
		
		
		//New->old
		if(!show){
			
			//UPGRADE
			ColorButton.normal.background = ColorButtons[ColorIndex];
			
			if(GUI.Button(ColorR,string.Empty,ColorButton)){
				Camera.main.SendMessage("Click");
				Camera.main.SendMessage("HideBack");
			}
			
			
		
			
			//Select a Car
			if(GUI.Button(SelectR,string.Empty,SelectStyle) && !locked){
				// GUI.Button is called before the !locked test, so the button is still drawn for a
				// locked car and only the click is ignored.
				Camera.main.SendMessage("Click");
				// These are set through the type name, so they still hold their values in the Menu
				// scene loaded below.
				CarActivator.PlayerIndex = CarIndex; //index in array
				//Change color
				PlayerPrefs.SetInt(CarName + "_Color",ColorIndex);
				GameManager.CarName = CarName; //name
				PlayerPrefs.SetInt("HasCar",1);
				Application.LoadLevel("Menu");
			}
			
			
			if(GUI.Button(NextR,string.Empty,NextStyle)){
				Camera.main.SendMessage("Click");
				
				// The index wraps around. With 5 colours, Next from 4 goes to 0 and Prev from 0
				// goes to 4.
				if(ColorIndex < Colors.Length -1){
					ColorIndex ++;
				}else if(ColorIndex == Colors.Length - 1)
				{
					ColorIndex = 0;
				}
				
				Body.color = Colors[ColorIndex];
			}
			
			if(GUI.Button(PrevR,string.Empty,PrevStyle)){
				Camera.main.SendMessage("Click");
				if(ColorIndex > 0){
					ColorIndex --;
				}else if(ColorIndex == 0)
				{
					ColorIndex = Colors.Length - 1;
				}
				
				Body.color = Colors[ColorIndex];
			}
		}
	}
	
	//We need this to keep track of car color when back in this menu
	public void OnEnable(){
		// The saved index must lie inside Colors. It is written when this car is selected.
		if(PlayerPrefs.HasKey(CarName + "_Color")){
			ColorIndex = PlayerPrefs.GetInt(CarName + "_Color");
			Body.color = Colors[ColorIndex];
		}
	}
}
