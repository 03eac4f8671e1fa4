/*
 * On click, copies this button's race settings into static fields on GameManager, CarActivator,
 * GetRank and LoadLevel, then loads the scene named Loading. Static fields keep their values
 * across the scene change.
 */
using UnityEngine;


#pragma warning disable 219
#pragma warning disable 414
[System.Serializable]
public class RaceButton : MonoBehaviour {

	public string EnemyName;
	public int MissionReward;
	public int EnemyCarIndex;
	public int EnemyRank;
	public string RaceType;
	public bool isBoss;
	public string LevelName = "NewLevel";


	void Start () {
	
	}

	void GetValues (){
	}
	void OnClick () {
		GameManager.GameType = RaceType;
		GameManager.EnemyName = EnemyName;
		GameManager.MissionPrize = MissionReward;
		CarActivator.EnemyIndex = EnemyCarIndex;
		GetRank.EnemyRank = EnemyRank;
		GameManager.isBoss = isBoss;
		LoadLevel.LevelName = LevelName;
		Application.LoadLevel("Loading");
	} 




}
