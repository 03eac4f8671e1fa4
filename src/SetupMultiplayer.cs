/*
 * Simulates finding an online opponent. On enable it resets the panels to a connecting state,
 * waits, then requests url. Any downloaded bytes lead to LoadData, which waits again, picks a
 * random track, and writes the race type, prize and XP into GameManager and LoadLevel. It then
 * reveals the opponent, labels and race button. An empty response shows Prompt instead.
 */
using UnityEngine;
using System.Collections;

public class SetupMultiplayer : MonoBehaviour {
	
	
	public  GameObject ConnectingObj;
	public  GameObject Prompt;
	
	public GameObject MainScreen;
	
	public string url = "http://google.com";
	
	public GameObject PlayerData;
	public GameObject Searching;
	public GameObject EnemyData;
	public GameObject VS;
	
	public GameObject RaceButton;
	
	public string[] Tracks;
	
	public int MissionReward;
	public int MissionXP;
	
	public UILabel PrizeLabel;
	public UILabel XPLabel;
	// Use this for initialization
	 public virtual void  OnEnable (){
	PlayerData.SetActive(false);
	Searching.SetActive(false);
	EnemyData.SetActive(false);
	VS.SetActive(false);
	Prompt.SetActive(false);
	RaceButton.SetActive(false);
	
	 ConnectingObj.SetActive(true);
	StartCoroutine(StartDelay());
	}
	
	 public virtual IEnumerator  StartDelay (){
		//fake connecting
		yield return new WaitForSeconds(Random.Range(3,10));
		StartCoroutine(CheckConnectionStart());
	}
	 public virtual IEnumerator  CheckConnectionStart (){
	WWW www = new WWW(url); 
  yield return www;
  // After the yield the request has finished, so the choice rests on bytesDownloaded alone.
  if (www.isDone && www.bytesDownloaded > 0) {
  Debug.Log("Connected");
      StartCoroutine(LoadData());
  }
  if (www.isDone && www.bytesDownloaded == 0) {
 			ShowPrompt();
	}
  
	
	}
	
	 public virtual void  ShowPrompt (){
		ConnectingObj.SetActive(false);
		Prompt.SetActive(true);
	}
	
	 public virtual IEnumerator  LoadData (){
	ConnectingObj.SetActive(false);
	PlayerData.SetActive(true);
	Searching.SetActive(true);
	VS.SetActive(true);
	
	// The search wait is a whole number of seconds from 3 to 12.
	yield return new WaitForSeconds(Random.Range(3,13));
	
	// Any track index from 0 to Length-1 can be chosen.
	int myLevel = Random.Range(0,Tracks.Length);
	LoadLevel.LevelName = Tracks[myLevel];
	GameManager.GameType = "Multiplayer";
	GameManager.MissionPrize = MissionReward;
	GameManager.XP = MissionXP;
	
	Searching.SetActive(false);
	EnemyData.SetActive(true);
	
	PrizeLabel.text  = MissionReward.ToString();
	XPLabel.text = MissionXP.ToString();
	
	RaceButton.SetActive(true);
	
	}
}
