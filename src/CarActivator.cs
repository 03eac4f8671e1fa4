using UnityEngine;

/// <summary>
/// Indexes of the player's and the enemy's cars, chosen in the menus.
/// </summary>
[System.Serializable]
public class CarActivator : MonoBehaviour {

	public static int PlayerIndex;
	public static int EnemyIndex;
}
