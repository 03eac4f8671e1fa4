using UnityEngine;

/// <summary>
/// The track the Loading scene goes on to.
/// </summary>
[System.Serializable]
public class LoadLevel : MonoBehaviour {

	public static string LevelName;
}
