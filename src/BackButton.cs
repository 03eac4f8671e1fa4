/*
 * Backs out of one garage menu screen per click. Exactly one of the is* flags, set by myCondition
 * with codes 0 to 6 (color, custom, cars, kits, rims, tires, spoiler), picks what OnClick undoes.
 * Sub-screens reverse their camera animation, show CustomGO, hide their own panel, then send
 * myCondition 1 to this object so the next click backs out of the customization screen itself. The
 * custom and cars branches restore ExitButton and OtherObj and hide this button.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BackButton : MonoBehaviour
{
	public GameObject Cars;

	public GameObject ColorsGO;

	public GameObject CustomGO;

	public GameObject KitsGO;

	public GameObject RimsGo;

	public GameObject TiresGo;

	public GameObject SpoilerGO;

	public bool isColor;

	public bool isCustom;

	public bool isCars;

	public bool isKits;

	public bool isRims;

	public bool isTires;

	public bool isSpoiler;

	public GameObject ExitButton;

	public GameObject OtherObj;

	public string OtherAnim;

	/// <summary>
	/// CarInUse and CarSpecs are indexed in parallel by CarToSelect, so both need an entry at the
	/// saved index.
	/// </summary>
	public GameObject[] CarInUse;

	public int CarToSelect;

	public GameObject[] CarSpecs;

	public GameObject fullScreenAd;

    public virtual void Awake ()
	{
		// PlayerPrefs.GetInt returns 0 when the key is missing, so the first car is chosen by
		// default.
		CarToSelect = PlayerPrefs.GetInt("SelectedIndex");
		fullScreenAd = GameObject.Find("Interstitial Ad");
	}

	public virtual void OnClick ()
	{
		// Flags are tested in this order and only the first true one acts; if none is set, a click
		// does nothing.
		if (isColor)
        {
            CustomGO.SetActive(true);
            ColorsGO.SetActive(false);
            // Switches this button to custom mode, so the following click takes the custom branch.
            gameObject.SendMessage("myCondition", 1);
        } else if (isCustom)
        {
            // Starting at normalizedTime 1 with speed -1 plays the camera clip from its end back
            // to its start, returning the camera to where the clip began.
            Camera.main.animation["CamToCustom"].normalizedTime = 1;
            Camera.main.animation["CamToCustom"].speed = -1;
            Camera.main.animation.Play("CamToCustom");
            ExitButton.SetActive(true);
            OtherObj.SetActive(true);
            CustomGO.SetActive(false);
            gameObject.SetActive(false);
        } else if (isKits)
        {
            Camera.main.animation["CamToKits"].normalizedTime = 1;
            Camera.main.animation["CamToKits"].speed = -1;
            Camera.main.animation.Play("CamToKits");
            CustomGO.SetActive(true);
            CarSpecs[CarToSelect].SendMessage("EvaluateMods");
            KitsGO.SetActive(false);
            gameObject.SendMessage("myCondition", 1);
        } else if (isRims)
        {
            Camera.main.animation["CamToRims"].normalizedTime = 1;
            Camera.main.animation["CamToRims"].speed = -1;
            Camera.main.animation.Play("CamToRims");
            CustomGO.SetActive(true);
            CarSpecs[CarToSelect].SendMessage("EvaluateMods");
            RimsGo.SetActive(false);
            gameObject.SendMessage("myCondition", 1);
        } else if (isTires)
        {
            // Tires reuse the rims camera clip.
            Camera.main.animation["CamToRims"].normalizedTime = 1;
            Camera.main.animation["CamToRims"].speed = -1;
            Camera.main.animation.Play("CamToRims");
            CustomGO.SetActive(true);
            CarSpecs[CarToSelect].SendMessage("EvaluateMods");
            TiresGo.SetActive(false);
            gameObject.SendMessage("myCondition", 1);
        } else if (isSpoiler)
        {
            Camera.main.animation["CamToSpoiler"].normalizedTime = 1;
            Camera.main.animation["CamToSpoiler"].speed = -1;
            Camera.main.animation.Play("CamToSpoiler");
            CustomGO.SetActive(true);
            CarSpecs[CarToSelect].SendMessage("EvaluateMods");
            SpoilerGO.SetActive(false);
            gameObject.SendMessage("myCondition", 1);
        } else if (isCars)
        {
            // Re-read at click time so a selection saved after Awake is used.
            CarToSelect = PlayerPrefs.GetInt("SelectedIndex");
            // Every car and spec is hidden first, leaving only the selected pair active.
            for (int i = 0;i < CarInUse.Length;i = i + 1)
                CarInUse[i].SetActive(false);
            for (int j = 0;j < CarSpecs.Length;j = j + 1)
                CarSpecs[j].SetActive(false);
            CarInUse[CarToSelect].SetActive(true);
            CarSpecs[CarToSelect].SetActive(true);
            CarSpecs[CarToSelect].SendMessage("EvaluateMods");

            OtherObj.SetActive(true);
            Cars.SetActive(false);
            ExitButton.SetActive(true);
            gameObject.SetActive(false);
        }
	}

	public virtual void myCondition ( int cond  )
	{
		// Codes outside 0 to 6 leave all flags as they were; each valid code sets its own flag and
		// clears the other six.
		if (cond == 0)
		{
			isColor = true;
			isCustom = false;
			isCars = false;
			isKits = false;
			isRims = false;
			isTires = false;
			isSpoiler = false;
		}
		if (cond == 1)
		{
			isCustom = true;
			isColor = false;
			isCars = false;
			isKits = false;
			isRims = false;
			isTires = false;
			isSpoiler = false;
		}
		if (cond == 2)
		{
			isCars = true;
			isCustom = false;
			isColor = false;
			isKits = false;
			isRims = false;
			isTires = false;
			isSpoiler = false;
		}
		if (cond == 3)
		{
			isKits = true;
			isCars = false;
			isCustom = false;
			isColor = false;
			isRims = false;
			isTires = false;
			isSpoiler = false;
		}
		if (cond == 4)
		{
			isRims = true;
			isKits = false;
			isCars = false;
			isCustom = false;
			isColor = false;
			isTires = false;
			isSpoiler = false;
		}
		if (cond == 5)
		{
			isTires = true;
			isRims = false;
			isKits = false;
			isCars = false;
			isCustom = false;
			isColor = false;
			isSpoiler = false;
		}
		if (cond == 6)
		{
			isSpoiler = true;
			isTires = false;
			isRims = false;
			isKits = false;
			isCars = false;
			isCustom = false;
			isColor = false;
		}
	}

    public virtual void Main()
    {
    }
}
