using UnityEngine;

/// <summary>
/// Marks the piece that SliceManagerHingeJointScriptNew re-hinges on level 27.
/// </summary>
public class CustomLevelScript2 : MonoBehaviour {
}
