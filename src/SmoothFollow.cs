/*
 * Keeps the camera trailing the Player-tagged object. Each LateUpdate eases yaw and height toward
 * the target's, places the camera distance units behind it along that eased yaw, and turns to face
 * it. BoostingEffect and NoBoostingEffect switch the distance easing toward 10 or 6, and
 * BoostingEffect also plays a boost sound.
 */
using UnityEngine;
using System.Collections;


#pragma warning disable 219
#pragma warning disable 414
[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public AudioClip boostClip;
	public bool boost;
	public bool boostBack;
	
	void Start()
	{
		target = GameObject.FindWithTag("Player").transform;
	}
	
	
	void LateUpdate () {
		if (!target)
			return;
		
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
						
        // Damping times deltaTime is the share of the gap closed per frame; for example,
        // rotationDamping 3 at 0.02 seconds closes 6% of the remaining angle.
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
						
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		transform.LookAt (target);

		if (boost == true) 
		{
			distance = Mathf.Lerp(distance, 10, 0.02f);
		}
		
		if (boostBack == true) 
		{
			distance = Mathf.Lerp(distance, 6, 0.02f);
		}
		
	}
	
	

	
	void BoostingEffect () {
		boost = true;
		audio.PlayOneShot (boostClip);
	}
	
	/// <summary>
	/// Eases distance toward 6 for two seconds and then stops, leaving distance wherever it
	/// reached.
	/// </summary>
	IEnumerator NoBoostingEffect () {
		boostBack = true;
		boost = false;
		yield return new WaitForSeconds(2);
		boostBack = false;
	}
	

}
