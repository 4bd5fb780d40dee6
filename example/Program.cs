// The start: plays the engine's part for one level scene on the engine stand-in. It builds the scene
// as a level's inspector would, reads a player's swipes and button clicks from standard input, one a
// line, runs frames as the engine would, and prints what the player would see after each.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	static readonly string[] managers = { "SliceManagerScript", "SliceManagerBasedOnTagScript", "SliceManagerHingeJointScriptNew", "SliceManager_HingeJointScript", "SliceManager_HingeJointScriptBackup" };
	const string usage = "usage: swipe x1 y1 x2 y2 (screen points, 800 x 600) | home | replay | next N";
	static string managerName;
	static SceneControlManager buttons;

	static int Main(string[] args){
		if (args.Length != 1 || Array.IndexOf (managers, args [0]) < 0) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- " + string.Join (" | ", managers));
			return 2;
		}
		managerName = args [0];
		EngineHost.sceneLoaded = BuildScene;
		Application.LoadLevel ("Level_1");
		EngineHost.RunFrame ();
		Show ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			string[] w = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float x1, y1, x2, y2;
			int level;
			if (w.Length == 5 && w [0] == "swipe" && Number (w [1], out x1) && Number (w [2], out y1) && Number (w [3], out x2) && Number (w [4], out y2)) {
				EngineHost.Swipe (new Vector3 (x1, y1, 0), new Vector3 (x2, y2, 0));
			} else if (w.Length == 1 && w [0] == "home") {
				buttons.btnHomeClicked ();
			} else if (w.Length == 1 && w [0] == "replay") {
				buttons.btnReplayClicked ();
			} else if (w.Length == 2 && w [0] == "next" && int.TryParse (w [1], out level)) {
				buttons.btnNextLevelClicked (level);
			} else {
				Console.WriteLine (usage);
				continue;
			}
			// A frame after a load runs the new scene's Start.
			EngineHost.RunFrame ();
			Show ();
		}
		return 0;
	}

	static bool Number(string s, out float value){
		return float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// Every scene has the camera, the two labels and the buttons; a level also has the slice manager,
	/// with 3 moves, a box tagged sliceObject and a rope hinged at its top.
	/// </summary>
	static void BuildScene(string scene){
		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		new GameObject ("lblMoves").AddComponent<Text> ();
		new GameObject ("lblMovesMessage").AddComponent<Text> ();
		buttons = new GameObject ("Buttons").AddComponent<SceneControlManager> ();
		if (!scene.StartsWith ("Level_")) {
			return;
		}
		GameObject holder = new GameObject ("SliceManager");
		holder.AddComponent<AudioSource> ();
		dynamic manager = holder.AddComponent (Type.GetType (managerName + ", Game"));
		manager.numberOfMoves = 3;
		if (managerName.StartsWith ("SliceManager_")) {
			manager.anchor1 = manager.connectedAnchor1 = new Vector2 (2, 2);
			manager.anchor2 = manager.connectedAnchor2 = new Vector2 (2, -2);
		}
		Sprite ("Box", "sliceObject", -3, -1, -1, 1);
		HingeJoint2D joint = Sprite ("Rope", "hingeObject", 1.9f, -2, 2.1f, 2).AddComponent<HingeJoint2D> ();
		joint.anchor = joint.connectedAnchor = new Vector2 (2, 2);
	}

	static GameObject Sprite(string name, string tag, float x1, float y1, float x2, float y2){
		GameObject sprite = new GameObject (name);
		sprite.tag = tag;
		sprite.AddComponent<PolygonCollider2D> ().points = new Vector2[] { new Vector2 (x1, y1), new Vector2 (x2, y1), new Vector2 (x2, y2), new Vector2 (x1, y2) };
		sprite.AddComponent<Rigidbody2D> ();
		return sprite;
	}

	static void Show(){
		Console.WriteLine ("scene " + Application.loadedLevelName + " | moves: " + GameObject.Find ("lblMoves").GetComponent<Text> ().text + " | message: " + GameObject.Find ("lblMovesMessage").GetComponent<Text> ().text);
		foreach (GameObject g in EngineHost.objects) {
			Rigidbody2D body = g.GetComponent<Rigidbody2D> ();
			if (g.activeSelf && body != null) {
				HingeJoint2D joint = g.GetComponent<HingeJoint2D> ();
				Console.WriteLine ("  " + g.name + " [" + g.tag + "] mass " + body.mass.ToString ("F2", CultureInfo.InvariantCulture) + (joint == null ? "" : " hinge anchor " + joint.anchor + " connected " + joint.connectedAnchor));
			}
		}
	}
}
