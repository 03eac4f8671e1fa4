/*
 * Leaves free-view mode: a click disables the SpinInput on the main camera's parent, snaps
 * CamParent to CamPos's position and rotation, shows the menu bars, specs and exit button, and
 * hides the view's back button.
 */
using System;
using UnityEngine;
using ProFlares;

[Serializable]
public class BackFromView : MonoBehaviour
{
	public Transform CamPos;

	public GameObject BottomBar;

	public GameObject ExitButton;

	public GameObject BackButton;

	public Transform CamParent;

	public GameObject Specs;

	public GameObject TopBar;

	public BackFromView() {
	}

	public virtual void Start ()
	{
	}

	public virtual void OnClick ()
	{
		SpinInput si = Camera.main.transform.parent.GetComponent<SpinInput>();
		si.enabled = false;
		MoveCam();
		BottomBar.SetActive(true);
		ExitButton.SetActive(true);
		Specs.SetActive(true);
		TopBar.SetActive(true);
		this.BackButton.SetActive(false);
	}

	public virtual void MoveCam()
	{
		CamParent.position = CamPos.position;
		CamParent.rotation =  CamPos.rotation;
	}

    public virtual void Main()
    {
    }
}
