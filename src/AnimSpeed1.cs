/*
 * Plays the clip named Anim at Speed, myDelay seconds after each enable; ReverseAnim instead plays
 * it backward from the end at twice Speed, then deactivates the object.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AnimSpeed1 : MonoBehaviour
{
	public string Anim = string.Empty;

	public float Speed;

	public float myDelay;

	public AnimSpeed1() {
	}

	public virtual IEnumerator AnimateNow ()
	{
		yield return new WaitForSeconds(myDelay);
		animation[Anim].speed = Speed;
		animation.Play(Anim);
	}

	public virtual void OnEnable ()
	{
		StartCoroutine(AnimateNow());
	}

	public virtual IEnumerator ReverseAnim ()
	{
		animation[Anim].normalizedTime = 1;
		animation[Anim].speed = -Speed * 2;
		animation.Play(Anim);
		yield return new WaitForSeconds(animation[Anim].length);
		gameObject.SetActive(false);
	}

    public virtual void Main()
    {
    }
}
