using UnityEngine;

/// <summary>
/// The rank of the enemy chosen for a career race.
/// </summary>
[System.Serializable]
public class GetRank : MonoBehaviour {

	public static int EnemyRank;
}
