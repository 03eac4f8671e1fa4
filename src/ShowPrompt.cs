/*
 * On click, shows the exit prompt; nothing here hides it again.
 */
using UnityEngine;

public class ShowPrompt : MonoBehaviour {
public GameObject ExitPrompt;
	 public virtual void  OnClick () {
	
	ExitPrompt.SetActive(true);
	
	
	}
	
}
