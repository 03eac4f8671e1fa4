using UnityEngine;

/// <summary>
/// Newer garage slot driven by NGUI. Car ownership is kept under CarName, each part under CarName +
/// "Kit"/"Rim"/"Tire"/"Spoiler" + index, and the equipped part under CarName + "Selected" + kind.
/// Each *BuyMenu array is indexed the same as its part array.
/// </summary>
[System.Serializable]
public class CarLockedNew : MonoBehaviour {
	
	public string CarName = "SpeedBolt";
	public int CarPrice;
	public bool locked; //is this car locked?
	public bool show;	
	
	public long TotalCredits;
	
	//For menu
	public GameObject creditManager;
	public GameObject BuyMenu; //buy menu that pops when u click on the button
	public int myCarIndex;
	public UIToggle myToggle;
	
	
	//CAR COLOR
	public Material Body;
	public Color[] Colors;
	public int ColorIndex;
	
	
	//BODY KITS
	public GameObject[] BodyKits;
	public GameObject[] KitBuyMenu; //Logic for all kits
	public int kitindex;
	
	//RIMS
	public GameObject[] Rims;
	public GameObject[] RimsBuyMenu; //Logic for all kits
	public int rimindex;
	
	//TIRES
	public GameObject[] Tires;
	public GameObject[] TiresBuyMenu; //Logic for all kits
	public int tireindex;

	//SPOILERS
	public GameObject[] Spoilers;
	public GameObject[] SpoilersBuyMenu; //Logic for all kits
	public int spoilerindex;
	
	//UPGRADE MENU --- to enable it in all other scripts and client tabs etc
	public GameObject UpgradeMenu; //Assign this in all cases!!!
	public GameObject Prompt;
	
	
	/// <summary>
	/// Awake runs before OnEnable on the same object, so the ownership keys exist before OnEnable
	/// reads them.
	/// </summary>
	public void Awake(){

		creditManager = GameObject.Find("CreditManager");
		TotalCredits = PlayerPrefs.GetInt("Money");
		
		//This is for the very first car, that needs to be available the first time we play
		if(CarName == "SpeedBolt")
		PlayerPrefs.SetString(CarName,"Unlocked");
		
		// A missing key means the car was never seen, so it is saved as locked.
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
		
		
		
	//INITIALIZATION
	for(int k = 0; k < BodyKits.Length; k++)
	 if(!PlayerPrefs.HasKey(CarName + "Kit" + k.ToString())) //if we don't have a key, set that to LOCKED
		PlayerPrefs.SetString(CarName + "Kit" + k.ToString(),"Locked");
	 
	// Part keys are only created when missing, so parts already bought stay unlocked across runs.
	for(int l = 0; l < Rims.Length; l++)
	 if(!PlayerPrefs.HasKey(CarName + "Rim" + l.ToString())) //if we don't have a key, set that to LOCKED
		PlayerPrefs.SetString(CarName + "Rim" + l.ToString(),"Locked");
	// Rim 0 and tire 0 are made owned on every start, so each car always has a free default for
	// both. Ownership is only ever tested against "Locked", so "UnLocked" counts as owned.
	PlayerPrefs.SetString(CarName + "Rim" + 0.ToString(),"UnLocked");
	
	for(int m = 0; m < Tires.Length; m++)
	 if(!PlayerPrefs.HasKey(CarName + "Tire" + m.ToString())) //if we don't have a key, set that to LOCKED
		PlayerPrefs.SetString(CarName + "Tire" + m.ToString(),"Locked");
	
	PlayerPrefs.SetString(CarName + "Tire" + 0.ToString(),"UnLocked");
	
	for(int n = 0; n < Spoilers.Length; n++)
	 if(!PlayerPrefs.HasKey(CarName + "Spoiler" + n.ToString())) //if we don't have a key, set that to LOCKED
		PlayerPrefs.SetString(CarName + "Spoiler" + n.ToString(),"Locked");

	}
	
	
	//Buy a specific car
	public void BuyOrSelect(){
		TotalCredits = PlayerPrefs.GetInt("Money");
		
		// Exactly CarPrice credits is enough here and leaves 0. Every other case, including a car
		// already unlocked, opens Prompt.
		if(TotalCredits >= CarPrice && locked)
		{
		PlayerPrefs.SetString(CarName,"Unlocked");
		int tc = (int)(TotalCredits - CarPrice); //substract the amount of the car from our total credits
		PlayerPrefs.SetInt("Money",tc); //upload new total amount of credits
		locked = false; //the car is no longer locked
		creditManager.GetComponent<CreditManager>().UpdateCredits();
		show = false;
		
		//KIT MENU
		BuyMenu.animation["BuyMenu"].normalizedTime = 1; //last frame of the clip
		BuyMenu.animation["BuyMenu"].speed = -1; //play in reverse
		BuyMenu.animation.Play("BuyMenu"); //play the animation
		
		//Select the car
		PlayerPrefs.SetInt("SelectedIndex",myCarIndex);
		// The saved index and the checked toggle together make the bought car the selected one.
		myToggle.isChecked = true;
		}
		else
		Prompt.SetActive(true);
	}
	
	//Change the car color
	public void ChangeColor(int myIndex){
		// myIndex must lie inside Colors. It is saved so OnEnable can restore the colour.
		Body.SetColor("_Color",Colors[myIndex]);
		PlayerPrefs.SetInt(CarName + "_Color",myIndex);
	}
	
	//We need this to keep track of car color when back in this menu
	public void OnEnable(){
		
		// A locked car only shows its buy panel. Selection, colour and parts are restored only for
		// unlocked cars.
		if(locked)
		BuyMenu.SetActive(true);	//show buy menu
		else
		{
		//If its not locked, car is selected
		
		PlayerPrefs.SetInt("SelectedIndex",myCarIndex);
		// Enabling an unlocked car makes it the selected car, both in prefs and in the fields set
		// here.
		CarActivator.PlayerIndex = myCarIndex; //index in array
		GameManager.CarName = CarName; //name
		myToggle.isChecked = true;
		
		 	
		if(PlayerPrefs.HasKey(CarName + "_Color")){
			ColorIndex = PlayerPrefs.GetInt(CarName + "_Color");
			Body.SetColor("_Color",Colors[ColorIndex]);
		}
			
		
		//INITIALIZATION
	for(int k = 0; k < BodyKits.Length; k++)
	 if(!PlayerPrefs.HasKey(CarName + "Kit" + k.ToString())) //if we don't have a key, set that to LOCKED
		PlayerPrefs.SetString(CarName + "Kit" + k.ToString(),"Locked");
	 
		// Saved selected indexes must lie inside their part arrays. With no saved kit, no kit is
		// shown.
		if(PlayerPrefs.HasKey(CarName + "SelectedKit")){
		int sk = PlayerPrefs.GetInt(CarName + "SelectedKit");
		//sk plays an important role in index
		for(int g = 0; g < BodyKits.Length; g++)
			BodyKits[g].SetActive(false);
		BodyKits[sk].SetActive(true); 
		}
		else
		for(int g = 0; g < BodyKits.Length; g++)
			BodyKits[g].SetActive(false);
	
	
	for(int l = 0; l < Rims.Length; l++)
	 if(!PlayerPrefs.HasKey(CarName + "Rim" + l.ToString())) //if we don't have a key, set that to LOCKED
		PlayerPrefs.SetString(CarName + "Rim" + l.ToString(),"Locked");
	
	if(PlayerPrefs.HasKey(CarName + "SelectedRim")){
		int sr = PlayerPrefs.GetInt(CarName + "SelectedRim");
		//sr plays an important role in index
		for(int v = 0; v < Rims.Length; v++)
			Rims[v].SetActive(false);
		Rims[sr].SetActive(true); 
		}
		else{
		// With no saved rim, only index 0 is shown, the default made owned in Awake.
		for(int x = 0; x < Rims.Length; x++)
			Rims[x].SetActive(false);
		Rims[0].SetActive(true); //selectedRim 0 is always on
		}
	
	for(int m = 0; m < Tires.Length; m++)
	 if(!PlayerPrefs.HasKey(CarName + "Tire" + m.ToString())) //if we don't have a key, set that to LOCKED
		PlayerPrefs.SetString(CarName + "Tire" + m.ToString(),"Locked");
	
	if(PlayerPrefs.HasKey(CarName + "SelectedTire")){
		int st = PlayerPrefs.GetInt(CarName + "SelectedTire");
		//st plays an important role in index
		for(int z = 0; z < Tires.Length; z++)
			Tires[z].SetActive(false);
		Tires[st].SetActive(true); 
		}
		else{
		// With no saved tire, only index 0 is shown, the default made owned in Awake.
		for(int i = 0; i < Tires.Length; i++)
			Tires[i].SetActive(false);
		Tires[0].SetActive(true); //selectedRim 0 is always on
		}
	
	

	for(int n = 0; n < Spoilers.Length; n++)
	 if(!PlayerPrefs.HasKey(CarName + "Spoiler" + n.ToString())) //if we don't have a key, set that to LOCKED
		PlayerPrefs.SetString(CarName + "Spoiler" + n.ToString(),"Locked");
	
		// Spoilers, like kits, have no default. With none saved, all are hidden.
		if(PlayerPrefs.HasKey(CarName + "SelectedSpoiler")){
		int ss = PlayerPrefs.GetInt(CarName + "SelectedSpoiler");
		//ss plays an important role in index
		for(int i = 0; i < Spoilers.Length; i++)
			Spoilers[i].SetActive(false);
		Spoilers[ss].SetActive(true); 
		}
		else{
		for(int i = 0; i < Spoilers.Length; i++)
			Spoilers[i].SetActive(false);
		}
		
		}
	}
	
	//BODY KITS STUFF
	public void ShowOrSelectKits(int ind){
		//SHOW THE KIT ON CAR
		kitindex = ind; //we always need to know what index is
		//in this sense we are hiding all other parts but this one particular
		for(int i = 0; i < BodyKits.Length; i++)
			BodyKits[i].SetActive(false);
		
		for(int j = 0; j < KitBuyMenu.Length; j++)
			KitBuyMenu[j].SetActive(false);
		
		BodyKits[ind].SetActive(true);
		
		
		// The part is already shown above even if not owned, as a preview. Only an owned part is
		// saved as selected, and a locked one opens its buy panel instead. A missing key is
		// written as locked, but no panel opens on this call.
		if(PlayerPrefs.HasKey(CarName + "Kit" + ind.ToString())){ //look if we've got a key
			
			if(PlayerPrefs.GetString(CarName + "Kit" + ind.ToString()) == "Locked"){
				KitBuyMenu[ind].SetActive(true);
			 } //if we have key, we check if its locked
			else {
				PlayerPrefs.SetInt(CarName + "SelectedKit",kitindex);
			}																	//if its not, we just SelectTheKit
		}else
			PlayerPrefs.SetString(CarName + "Kit" + ind.ToString(),"Locked"); //if we don't have a key, set that to LOCKED
		
	}
	//BUY BODYKIT
	public void BuyBodyKit(int kitIndex, int kitPrice){
		
		TotalCredits = PlayerPrefs.GetInt("Money");
		
		// Only the price is checked, not whether the kit is already owned. For example, 5000
		// credits and a 1200 kit leave 3800.
		if(TotalCredits >= kitPrice){
		//KitBucket Menu
									//we have to change the key
		PlayerPrefs.SetString(CarName + "Kit" + kitIndex.ToString(),"UnLocked");
		
		
		//GET CASH 
		int tc = (int)(TotalCredits - kitPrice); //substract the amount of the car from our total credits
		PlayerPrefs.SetInt("Money",tc); //upload new total amount of credits
		creditManager.GetComponent<CreditManager>().UpdateCredits();
		show = false;
		KitBuyMenu[kitIndex].animation["BuyMenu"].normalizedTime = 1; //last frame of the clip
		KitBuyMenu[kitIndex].animation["BuyMenu"].speed = -1; //play in reverse
		KitBuyMenu[kitIndex].animation.Play("BuyMenu"); //play the animation
		
		// Buying a part also equips it.
		PlayerPrefs.SetInt(CarName + "SelectedKit",kitIndex);
		}else
			Prompt.SetActive(true);
	}
	
	//RIMS STUFF
	public void ShowOrSelectRims(int ind){
		//SHOW THE KIT ON CAR
		rimindex = ind; //we always need to know what index is
		//in this sense we are hiding all other parts but this one particular
		for(int i = 0; i < Rims.Length; i++)
			Rims[i].SetActive(false);
		
		for(int j = 0; j < RimsBuyMenu.Length; j++)
			RimsBuyMenu[j].SetActive(false);
		
		Rims[ind].SetActive(true);
		
		
		
		// This follows the same flow as kits: preview, then save as selected if owned, or open its
		// buy panel.
		if(PlayerPrefs.HasKey(CarName + "Rim" + ind.ToString())){ //look if we've got a key
			
			if(PlayerPrefs.GetString(CarName + "Rim" + ind.ToString()) == "Locked"){
				RimsBuyMenu[ind].SetActive(true);
			 } //if we have key, we check if its locked
			else {
				PlayerPrefs.SetInt(CarName + "SelectedRim",rimindex);
			}																	//if its not, we just SelectTheKit
		}else
		PlayerPrefs.SetString(CarName + "Rim" + ind.ToString(),"Locked"); //if we don't have a key, set that to LOCKED
		
	}
	
	//BUY RIM
	public void BuyRim(int rimIndex, int rimPrice)
	{
			
		TotalCredits = PlayerPrefs.GetInt("Money");
		
		if(TotalCredits >= rimPrice){
		//RimsBuyMenu Menu
		
		PlayerPrefs.SetString(CarName + "Rim" + rimIndex.ToString(),"UnLocked");
		PlayerPrefs.SetInt(CarName + "SelectedRim",rimIndex);
		//GET CASH 
		int tc = (int)(TotalCredits - rimPrice); //substract the amount of the car from our total credits
		PlayerPrefs.SetInt("Money",tc); //upload new total amount of credits
		creditManager.GetComponent<CreditManager>().UpdateCredits();
		show = false;
		RimsBuyMenu[rimIndex].animation["BuyMenu"].normalizedTime = 1; //last frame of the clip
		RimsBuyMenu[rimIndex].animation["BuyMenu"].speed = -1; //play in reverse
		RimsBuyMenu[rimIndex].animation.Play("BuyMenu"); //play the animation
		}else
			Prompt.SetActive(true);
	}
	
	
	//TIRES STUFF
	public void ShowOrSelectTires(int ind){
		//SHOW THE KIT ON CAR
		tireindex = ind; //we always need to know what index is
		//in this sense we are hiding all other parts but this one particular
		for(int i = 0; i < Tires.Length; i++)
			Tires[i].SetActive(false);
		
		for(int j = 0; j < TiresBuyMenu.Length; j++)
			TiresBuyMenu[j].SetActive(false);
		
		Tires[ind].SetActive(true);
		
		// This follows the same flow as kits: preview, then save as selected if owned, or open its
		// buy panel.
		if(PlayerPrefs.HasKey(CarName + "Tire" + ind.ToString())){ //look if we've got a key
			
			if(PlayerPrefs.GetString(CarName + "Tire" + ind.ToString()) == "Locked"){
				TiresBuyMenu[ind].SetActive(true);
			 } //if we have key, we check if its locked
			else {
				PlayerPrefs.SetInt(CarName + "SelectedTire",tireindex);
			}																	//if its not, we just SelectTheKit
		}else
			PlayerPrefs.SetString(CarName + "Tire" + ind.ToString(),"Locked"); //if we don't have a key, set that to LOCKED
				
	}
	
	//Buy Tires
	public void BuyTires(int tireIndex, int tirePrice)
	{
		TotalCredits = PlayerPrefs.GetInt("Money");
		
		if(TotalCredits >= tirePrice){
		//TiresBuyMenu Menu
		
		PlayerPrefs.SetString(CarName + "Tire" + tireIndex.ToString(),"UnLocked");
		
		//GET CASH 
		int tc = (int)(TotalCredits - tirePrice); //substract the amount of the car from our total credits
		PlayerPrefs.SetInt("Money",tc); //upload new total amount of credits
		creditManager.GetComponent<CreditManager>().UpdateCredits();
		show = false;
		
		TiresBuyMenu[tireIndex].animation["BuyMenu"].normalizedTime = 1; //last frame of the clip
		TiresBuyMenu[tireIndex].animation["BuyMenu"].speed = -1; //play in reverse
		TiresBuyMenu[tireIndex].animation.Play("BuyMenu"); //play the animation
		
		PlayerPrefs.SetInt(CarName + "SelectedTire",tireIndex);
		}else
			Prompt.SetActive(true);
	}
	
	
	
	//SPOILERS STUFF
	public void ShowOrSelectSpoiler(int ind){
		//SHOW THE KIT ON CAR
		spoilerindex = ind; //we always need to know what index is
		//in this sense we are hiding all other parts but this one particular
		for(int i = 0; i < Spoilers.Length; i++)
			Spoilers[i].SetActive(false);
		
		for(int j = 0; j < SpoilersBuyMenu.Length; j++)
			SpoilersBuyMenu[j].SetActive(false);
		
		Spoilers[ind].SetActive(true);
		
		// This follows the same flow as kits: preview, then save as selected if owned, or open its
		// buy panel.
		if(PlayerPrefs.HasKey(CarName + "Spoiler" + ind.ToString())){ //look if we've got a key
			
			if(PlayerPrefs.GetString(CarName + "Spoiler" + ind.ToString()) == "Locked"){
				SpoilersBuyMenu[ind].SetActive(true);
			 } //if we have key, we check if its locked
			else {
				PlayerPrefs.SetInt(CarName + "SelectedSpoiler",spoilerindex);
			}																	//if its not, we just SelectTheKit
		}else
			PlayerPrefs.SetString(CarName + "Spoiler" + ind.ToString(),"Locked"); //if we don't have a key, set that to LOCKED
				
	}
	
	//Buy Spoiler
	public void BuySpoiler(int spoilerIndex, int spoilerPrice){
		
		TotalCredits = PlayerPrefs.GetInt("Money");
		
		if(TotalCredits >= spoilerPrice){
		//KitBucket Menu
		PlayerPrefs.SetString(CarName + "Spoiler" + spoilerIndex.ToString(),"UnLocked");
		
		//GET CASH 
		int tc = (int)(TotalCredits - spoilerPrice); //substract the amount of the car from our total credits
		PlayerPrefs.SetInt("Money",tc); //upload new total amount of credits
		creditManager.GetComponent<CreditManager>().UpdateCredits();
		show = false;
		SpoilersBuyMenu[spoilerIndex].animation["BuyMenu"].normalizedTime = 1; //last frame of the clip
		SpoilersBuyMenu[spoilerIndex].animation["BuyMenu"].speed = -1; //play in reverse
		SpoilersBuyMenu[spoilerIndex].animation.Play("BuyMenu"); //play the animation
		
		PlayerPrefs.SetInt(CarName + "SelectedSpoiler",spoilerIndex);
		}else
			Prompt.SetActive(true);
	}
	
	
	/// <summary>
	/// Puts back the saved parts and closes every buy panel, which undoes previews of parts that
	/// were not bought. Rims and tires fall back to index 0, while kits and spoilers fall back to
	/// none.
	/// </summary>
	public void EvaluateMods(){
		
		//BODY KITS
		if(PlayerPrefs.HasKey(CarName + "SelectedKit")){
		int sk = PlayerPrefs.GetInt(CarName + "SelectedKit");
		//sk plays an important role in index
		for(int b = 0; b < BodyKits.Length; b++)
			BodyKits[b].SetActive(false);
		BodyKits[sk].SetActive(true); 
		}
		else
		for(int g = 0; g < BodyKits.Length; g++)
			BodyKits[g].SetActive(false);
		
		for(int r = 0; r < KitBuyMenu.Length; r++)
			KitBuyMenu[r].SetActive(false);
		
		
		//RIMS
		if(PlayerPrefs.HasKey(CarName + "SelectedRim")){
		int sr = PlayerPrefs.GetInt(CarName + "SelectedRim");
		//sr plays an important role in index
		for(int v = 0; v < Rims.Length; v++)
			Rims[v].SetActive(false);
		Rims[sr].SetActive(true); 
		}
		else{
		// All rims are hidden first, so only rim 0 stays visible.
		for(int x = 0; x < Rims.Length; x++)
			Rims[x].SetActive(false);
		Rims[0].SetActive(true); //selectedRim 0 is always on
		}
		
		for(int y = 0; y < RimsBuyMenu.Length; y++)
			RimsBuyMenu[y].SetActive(false);
		
		//TIRES
		if(PlayerPrefs.HasKey(CarName + "SelectedTire")){
		int st = PlayerPrefs.GetInt(CarName + "SelectedTire");
		//st plays an important role in index
		for(int z = 0; z < Tires.Length; z++)
			Tires[z].SetActive(false);
		Tires[st].SetActive(true); 
		}
		else{
		// All tires are hidden first, so only tire 0 stays visible.
		for(int i = 0; i < Tires.Length; i++)
			Tires[i].SetActive(false);
		Tires[0].SetActive(true); //selectedRim 0 is always on
		}
	
		for(int i = 0; i < TiresBuyMenu.Length; i++)
			TiresBuyMenu[i].SetActive(false);
		
		//SPOILERS
		if(PlayerPrefs.HasKey(CarName + "SelectedSpoiler")){
		int ss = PlayerPrefs.GetInt(CarName + "SelectedSpoiler");
		//ss plays an important role in index
		for(int i = 0; i < Spoilers.Length; i++)
			Spoilers[i].SetActive(false);
		Spoilers[ss].SetActive(true); 
		}
		else{
		for(int i = 0; i < Spoilers.Length; i++)
			Spoilers[i].SetActive(false);
		}
	
		for(int i = 0; i < SpoilersBuyMenu.Length; i++)
			SpoilersBuyMenu[i].SetActive(false);
		
	}
	
	
	public void ShowUpgradeMenu(){
		// This class only ever activates UpgradeMenu and never hides it.
		UpgradeMenu.SetActive(true); //just unable a single object in the end
	}

}
