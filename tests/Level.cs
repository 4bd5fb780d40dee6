using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a level's scene as its inspector would, and swipes as a player does.
/// </summary>
static class Level {
	/// <summary>Loads the level's scene with the camera, the labels and the manager on an object with an AudioSource.</summary>
	public static T Load<T>(int level) where T : MonoBehaviour {
		EngineHost.sceneLoaded = null;
		Application.LoadLevel ("Level_" + level);
		SceneControlManager.currentLevel = level;
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		new GameObject ("lblMoves").AddComponent<Text> ();
		new GameObject ("lblMovesMessage").AddComponent<Text> ();
		GameObject manager = new GameObject ("SliceManager");
		manager.AddComponent<AudioSource> ();
		return manager.AddComponent<T> ();
	}

	/// <summary>A rectangle from (x1, y1) to (x2, y2) in world units, with mass 1.</summary>
	public static GameObject Sprite(string name, string tag, float x1, float y1, float x2, float y2){
		GameObject sprite = new GameObject (name);
		sprite.tag = tag;
		sprite.AddComponent<PolygonCollider2D> ().points = new Vector2[] { new Vector2 (x1, y1), new Vector2 (x2, y1), new Vector2 (x2, y2), new Vector2 (x1, y2) };
		sprite.AddComponent<Rigidbody2D> ();
		return sprite;
	}

	/// <summary>A swipe between world points; the camera shows 100 pixels a unit around (400, 300).</summary>
	public static void Swipe(float x1, float y1, float x2, float y2){
		EngineHost.Swipe (new Vector3 (400 + x1 * 100, 300 + y1 * 100, 0), new Vector3 (400 + x2 * 100, 300 + y2 * 100, 0));
	}

	public static string Text(string label){
		return GameObject.Find (label).GetComponent<Text> ().text;
	}
}
