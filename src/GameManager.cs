using UnityEngine;

/// <summary>
/// The race the menus set up, kept in static fields so it outlives the scene loads.
/// </summary>
[System.Serializable]
public class GameManager : MonoBehaviour {

	public static string CarName;
	public static int MissionPrize;
	public static int XP;
	public static string GameType;
	public static string EnemyName;
	public static bool isBoss;
}
