/*
 * Stores the typed player name on click and opens WeekendUpdate. If the label is empty, still
 * shows the placeholder, or already shows the warning, it shows warningText instead and saves
 * nothing.
 */
using UnityEngine;

public class SetName : MonoBehaviour {

public UILabel InputField;

public string warningText;
public GameObject BottomBar;
public GameObject ExitButton;
public GameObject SPecs;
public GameObject MainButton;
public GameObject NameMenu;
public GameObject WeekendUpdate;

	// Use this for initialization
	 public virtual void  Start (){
	
	}
	
	 public virtual void  OnClick (){
	if(InputField.text == "Tap here to type" || InputField.text == string.Empty || InputField.text == warningText){
		InputField.text = warningText ;
	}else{
		PlayerPrefs.SetString("PlayerName",InputField.text);
		WeekendUpdate.SetActive(true);
		MainButton.gameObject.SetActive(false);
	}
	
	
	
	}
}
