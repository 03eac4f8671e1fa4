/*
 * On click, opens GoogleMenu and hides the menu chrome, but only when PlayerPrefs MenuStatus
 * equals "false".
 */
using UnityEngine;

public class ShowLeaderboard : MonoBehaviour {
public GameObject GoogleMenu;
public GameObject MainButton;
public GameObject BottomBar;
public GameObject ExitButton;
public GameObject SPecs;
	 public virtual void  Awake (){
	}
	
	
	 public virtual void  OnClick (){
		 if(PlayerPrefs.HasKey("MenuStatus")){
			if(PlayerPrefs.GetString("MenuStatus") == "false"){
				BottomBar.SetActive(false); 
				ExitButton.SetActive(false);
				SPecs.SetActive(false);
				MainButton.SetActive(true);
				GoogleMenu.SetActive(true);
			}
		}else{
			// The first click only stores MenuStatus, so the menu opens on a later click.
			PlayerPrefs.SetString("MenuStatus","false");
		}
	
	}
	
}
