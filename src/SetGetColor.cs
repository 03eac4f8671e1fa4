/*
 * Applies a car's stored look when it starts. A player car restores its paint, body kit, rims,
 * tires and spoiler from PlayerPrefs integers whose keys begin with the GameManager car name. An
 * AI car only gets a random paint colour from Colors. Each saved integer is used directly as an
 * index into the matching array, so it must fall inside that array's range.
 */
using UnityEngine;

public class SetGetColor : MonoBehaviour {
	
	public Material Body;
	public Renderer CarBodyMesh;
	
	public Renderer CarHood;
	
	public Color[] Colors;
	
	public string CarName;
	
	public bool isAI;
	
	public GameObject[] FL_Rims;
	public GameObject[] FR_Rims;
	public GameObject[] BL_Rims;
	public GameObject[] BR_Rims;
	
	private int SelectedRim;
	
	public GameObject[] FL_Tires;
	public GameObject[] FR_Tires;
	public GameObject[] BL_Tires;
	public GameObject[] BR_Tires;
	
	private int SelectedTire;
	
	public GameObject[] BodyKits;
	
	private int SelectedKit;
	
	public GameObject[] Spoilers;
	
	private int SelectedSpoiler;
	
	
	public virtual void  Start (){
	if(!isAI){
	// Player cars take their key prefix from GameManager.CarName, replacing any inspector value; a
	// name "Coupe" gives keys "Coupe_Color" and "CoupeSelectedRim", since only the colour key has
	// an underscore.
	CarName = GameManager.CarName;
	
	//Color
	if(PlayerPrefs.HasKey(CarName + "_Color")){
		// The player path changes the Body material asset itself rather than a copy, then assigns
		// it to hood and body so both show the stored colour.
		Body.SetColor("_Color",Colors[PlayerPrefs.GetInt(CarName + "_Color")]);
		CarHood.material = Body;
		CarBodyMesh.material = Body;
	}else{
		Debug.Log("No Color Selected");
	}
	
	//Body Kits
	
	if(PlayerPrefs.HasKey(CarName + "SelectedKit")){
			SelectedKit = PlayerPrefs.GetInt(CarName + "SelectedKit");
			// Only the saved kit is switched on; other kits keep whatever active state they
			// already had in the scene.
			BodyKits[SelectedKit].SetActive(true);
	}
	
	//Rims
	
	if(PlayerPrefs.HasKey(CarName + "SelectedRim")){
			SelectedRim = PlayerPrefs.GetInt(CarName + "SelectedRim");
			// The loop length comes from FL_Rims, so the other three rim arrays need at least as
			// many entries; all rims are hidden first, so a saved 2 leaves only element 2 of each
			// wheel visible.
			for(int i = 0;i< FL_Rims.Length;i++){
				FL_Rims [i].SetActive(false);
				FR_Rims [i].SetActive(false);
				BL_Rims [i].SetActive(false);
				BR_Rims [i].SetActive(false);
				}
				FL_Rims [SelectedRim].SetActive(true);
				FR_Rims [SelectedRim].SetActive(true);
				BL_Rims [SelectedRim].SetActive(true);
				BR_Rims [SelectedRim].SetActive(true);
	}else{
		// With no saved rim, element 0 of each wheel is shown without hiding any other element.
		FL_Rims[0].SetActive(true);
		FR_Rims[0].SetActive(true);
		BL_Rims[0].SetActive(true);
		BR_Rims[0].SetActive(true);
	}
	//Tires
	
	if(PlayerPrefs.HasKey(CarName + "SelectedTire")){
			SelectedTire = PlayerPrefs.GetInt(CarName + "SelectedTire");
			// Same pattern as rims, bounded by FL_Tires.Length.
			for(int i = 0;i< FL_Tires.Length;i++){
				FL_Tires[i].SetActive(false);
				FR_Tires[i].SetActive(false);
				BL_Tires[i].SetActive(false);
				BR_Tires[i].SetActive(false);
			}
			FL_Tires[SelectedTire].SetActive(true);
			FR_Tires[SelectedTire].SetActive(true);
			BL_Tires[SelectedTire].SetActive(true);
			BR_Tires[SelectedTire].SetActive(true);
	}else{
		FL_Tires[0].SetActive(true);
		FR_Tires[0].SetActive(true);
		BL_Tires[0].SetActive(true);
		BR_Tires[0].SetActive(true);
	}
	
	
	//Spoilers
	
	if(PlayerPrefs.HasKey(CarName + "SelectedSpoiler")){
			// With no saved spoiler key none is forced on; spoilers stay as set in the scene.
			SelectedSpoiler = PlayerPrefs.GetInt(CarName + "SelectedSpoiler");
			for(int i = 0;i< Spoilers.Length;i++){
				Spoilers[i].SetActive(false);
			}
			Spoilers[SelectedSpoiler].SetActive(true);
			
	}
	
	}else{
		// The integer Random.Range excludes its max, so any index from 0 to Length-1 can come up.
		// Each AI car paints its own copy of Body, so cars sharing that material keep their colours.
		Body = new Material(Body);
		Body.SetColor("_Color",Colors[Random.Range(0,Colors.Length)]);
		CarHood.material = Body;
		CarBodyMesh.material = Body;
	}
	
	
	}
}
