/*
 * Sets up a mission-map enemy button from saved results. OnEnable disables the button, creates the
 * "Mission" key as 0 if absent, and runs CheckAvailable. A beaten enemy, whose name is saved as
 * "Win", sends StartBlink to NextEnemy unless it is the boss; a beaten boss instead advances
 * "Mission" to NextMissionID. StartBlink makes that next button available, tags and renames
 * EnemyObj, and checks again.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BlinkGlow : MonoBehaviour
{
	public string EnemyName;

	public GameObject NextEnemy;

	public bool isAvailable;

	public bool isBoss;

	public GameObject EnemyObj;

	public int NextMissionID = 1;

	public int MyMissionIndex;

	public bool isFirst;

	public virtual void Start ()
	{
	}

	public virtual IEnumerator StartBlink ()
	{
		isAvailable = true;
		gameObject.GetComponent<UIButton>().isEnabled = true;
		yield return new WaitForSeconds(0.5f);
		gameObject.GetComponent<AnimSpeed>().isAvailable = true;
		gameObject.GetComponent<AnimSpeed>().StartAnim();
		EnemyObj.tag = "Available";
		EnemyObj.name = EnemyName;
		StartCoroutine(CheckAvailable());
	}

	public virtual IEnumerator StopBlink ()
	{
		yield return new WaitForSeconds(0.5f);
		animation.Stop();
	}

	public virtual void OnEnable ()
	{
		gameObject.GetComponent<UIButton>().isEnabled = false;
		if (!PlayerPrefs.HasKey( "Mission" ))
			PlayerPrefs.SetInt("Mission", 0);
		StartCoroutine(CheckAvailable());
	}

	public virtual IEnumerator CheckAvailable ()
	{
		if (PlayerPrefs.GetString( EnemyName) == "Win")
		{
			isAvailable = false;
			if (!isBoss)
				NextEnemy.SendMessage("StartBlink");
			StartCoroutine(StopBlink());
			gameObject.GetComponent<UIButton>().isEnabled = true;
		} else
		{
			// An unbeaten first enemy unlocks only when the saved mission number equals
			// MyMissionIndex.
			if (isFirst && PlayerPrefs.GetInt("Mission") == MyMissionIndex)
			{
				gameObject.GetComponent<UIButton>().isEnabled = true;
				isAvailable = true;
				EnemyObj.tag = "Available";
				EnemyObj.name = EnemyName;
			}
		}
		if (isBoss && PlayerPrefs.GetString( EnemyName) == "Win")
		{
			PlayerPrefs.SetInt("Mission", NextMissionID);
			StartCoroutine(StopBlink());
		}
		if (isAvailable)
		{
			gameObject.GetComponent<UIButton>().isEnabled = true;
			gameObject.GetComponent<BoxCollider>().enabled = true;
			// The blink animation starts half a second after the button and collider are enabled.
			yield return new WaitForSeconds(0.5f);
			gameObject.GetComponent<AnimSpeed>().isAvailable = true;
			gameObject.GetComponent<AnimSpeed>().StartAnim();
		}
	}

    public virtual void Main()
    {
    }
}
