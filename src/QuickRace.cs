/*
 * Selects a quick race, either when it is clicked or when it is enabled with isFirst set. It
 * checks its toggle and shows the race's XP and prize. It writes the level name, reward, XP and a
 * Multiplayer game type into shared static fields, then shows the race button.
 */
using UnityEngine;


#pragma warning disable 219
#pragma warning disable 414
[System.Serializable]
public class QuickRace : MonoBehaviour {

	
	public GameObject RaceButton;
	public UILabel XP;
	public UILabel MissionPrize;
	public UIToggle myToggle;
	public bool isFirst;
	public int MissonReward;
	public int MissionXP;
	public string LevelName;

	
	void OnEnable () {
		if(isFirst)
		{
			myToggle.isChecked = true;
			LoadLevel.LevelName = LevelName;
			XP.text = MissionXP.ToString();
			MissionPrize.text = MissonReward.ToString();
			GameManager.MissionPrize = MissonReward;
			GameManager.XP = MissionXP;
			GameManager.GameType = "Multiplayer";
			RaceButton.SetActive(true);
		}
	}
	
/// <summary>
/// Runs the same setup as OnEnable but without the isFirst check, so a click overwrites whatever an
/// earlier selection wrote to the shared statics.
/// </summary>
void OnClick () 
	{
			myToggle.isChecked = true;
			LoadLevel.LevelName = LevelName;
			XP.text = MissionXP.ToString();
			MissionPrize.text = MissonReward.ToString();
			GameManager.MissionPrize = MissonReward;
			GameManager.XP = MissionXP;
			GameManager.GameType = "Multiplayer";
			RaceButton.SetActive(true);		

		
	} 



}
