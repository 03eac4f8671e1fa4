/*
 * On click, hides the reward panel and current season, then shows the next season.
 */
using UnityEngine;

public class ShowNextSeason : MonoBehaviour {

public GameObject MySeason;
public GameObject NextSeason;
public GameObject ShowReward;
	 public virtual void  OnClick () {
	
	ShowReward.SetActive(false);
	
	NextSeason.SetActive(true);

	MySeason.SetActive(false);
	
	}
}
