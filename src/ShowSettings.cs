/*
 * On click, opens settings and swaps the exit button for back when isBack is false. When isBack is
 * true, it reverses each of those four changes.
 */
using UnityEngine;

public class ShowSettings : MonoBehaviour {
public GameObject MainBottom;
public GameObject SettingsMain;
public GameObject ExitButton;
public GameObject BackButton;

public bool isBack;
	// Use this for initialization
	 public virtual void Start () {
		
	
	}

	 public virtual void  OnClick () {

		if(!isBack){

		SettingsMain.SetActive(true);
		MainBottom.SetActive(false);
		
		ExitButton.SetActive(false);
		
		this.BackButton.SetActive(true);
		
		}else{

		MainBottom.SetActive(true);
		
		ExitButton.SetActive(true);
		
		this.BackButton.SetActive(false);
		
		SettingsMain.SetActive(false);
		
		}

	
	}
}
