using UnityEngine;

/// <summary>
/// Shows the player's credits, saved under "Money", on its label.
/// </summary>
[System.Serializable]
public class CreditManager : MonoBehaviour {

	public UILabel CreditsLabel;

	public void UpdateCredits(){
		CreditsLabel.text = PlayerPrefs.GetInt("Money").ToString();
	}
}
