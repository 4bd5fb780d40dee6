using UnityEngine;

/// <summary>
/// Holds the level's collision count and the moves used, which the slice managers reset at level
/// start and set after each cut.
/// </summary>
public class PointObjectCollisionScript : MonoBehaviour {
	public static int countCollision;
	public static int nMoves;
}
