using UnityEngine;

/// <summary>
/// A career marker's blink: plays its clip at its speed once the marker is available.
/// </summary>
[System.Serializable]
public class AnimSpeed : MonoBehaviour {

	public string Anim = string.Empty;
	public float Speed;
	public bool isAvailable;

	public void StartAnim(){
		animation[Anim].speed = Speed;
		animation.Play(Anim);
	}
}
