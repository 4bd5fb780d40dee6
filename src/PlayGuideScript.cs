using UnityEngine;

/// <summary>
/// Holds whether the guide line may be shown; SliceManagerScript turns it on at level start and off
/// on every cut.
/// </summary>
public class PlayGuideScript : MonoBehaviour {
	public static bool isLineAllowed;
}
