/*
 * On click, switches to free car viewing. It hides the bars, specs and exit button, shows the back
 * button, and enables SpinInput on the main camera's parent.
 */
using UnityEngine;

public class ShowCarView : MonoBehaviour {

//UI
public GameObject BottomBar;
public GameObject ExitButton;
public GameObject BackButton;
public GameObject Specs;
public GameObject TopBar;

	 public virtual void  OnClick (){
		 BottomBar.SetActive(false);
		Camera.main.transform.parent.GetComponent<ProFlares.SpinInput>().enabled = true;
		 this.BackButton.SetActive(true);
		
		Specs.SetActive(false);
		TopBar.SetActive(false);
		ExitButton.SetActive(false);
	
	}
}
