/*
 * Hides the Prompt object when this control receives an OnClick message.
 */
using UnityEngine;


#pragma warning disable 219
#pragma warning disable 414
[System.Serializable]
public class PromptOK : MonoBehaviour
{
	public GameObject Prompt;
	
	void OnClick ()
	{
		Prompt.SetActive(false);
	}
}
