/*
 * Makes a light flicker. Start records the attached Light's intensity, and the Main coroutine,
 * while it runs, picks a randomly scaled intensity after each random wait. Update copies the
 * latest pick onto the light every frame.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 219
#pragma warning disable 414
[System.Serializable]
public class LightFlicker : MonoBehaviour
{
	private float originalIntensity = 0.0f;
	private float newIntensity = 0.0f;
	public float minFlickerTime = 0.1f;
	public float maxFlickerTime = 0.06f;
	public float minIntensity = 0.4f;
	public float maxIntensity = 1.0f;
	
	void Start () 
	{
		originalIntensity = (GetComponent(typeof(Light)) as Light).intensity;
	}
	
	void Update () 
	{	
		light.intensity= newIntensity;
	}
	
	IEnumerator Main()
	{
		while (true)
		{
			// For example, an original intensity of 2 with a factor of 0.5 gives 1.
			newIntensity = originalIntensity * Random.Range (minIntensity, maxIntensity);
			yield return new WaitForSeconds(Random.Range (minFlickerTime, maxFlickerTime));
		}
	}
	
	
	
	
}
