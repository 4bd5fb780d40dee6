/*
 * Stores the current level and the score in two separate binary files under
 * Application.persistentDataPath, with each file wrapping one int in a serializable holder. The
 * save methods overwrite the whole file. The load methods return a default when the file is
 * absent, and otherwise read it through a binder that accepts only the two holder types.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SaveLoad : MonoBehaviour {
	private static string levelFile = "gameLevel.gd";
	private static string scoreFile = "gameScore.gd";

	/// <summary>
	/// Matches type names by full name and ignores the assembly name. Any other type in the stream
	/// throws SerializationException, and that exception propagates out of the load call.
	/// </summary>
	private sealed class SaveDataBinder : SerializationBinder {
		public override Type BindToType(string assemblyName, string typeName){
			if (typeName == typeof(GameLevelClass).FullName) {
				return typeof(GameLevelClass);
			}
			if (typeName == typeof(ScoreControlClass).FullName) {
				return typeof(ScoreControlClass);
			}
			throw new SerializationException ("Unexpected type in save file: " + typeName);
		}
	}

	public static void SaveGameLevel(int level){
		GameLevelClass gdl = new GameLevelClass ();
		gdl.currentLevel = level;
		BinaryFormatter bf = new BinaryFormatter ();
		using (FileStream fs = File.Create (Application.persistentDataPath + "/" + levelFile)) {
			bf.Serialize (fs, gdl);
		}
	}

	public static int LoadGameLevel(){
		if (File.Exists (Application.persistentDataPath + "/" + levelFile)) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new SaveDataBinder ();
			GameLevelClass gdl;
			using (FileStream fs = File.Open(Application.persistentDataPath + "/"+levelFile, FileMode.Open)) {
				// The binder also accepts ScoreControlClass, so a score object found in this file
				// passes binding but then fails this cast with InvalidCastException.
				gdl = (GameLevelClass)bf.Deserialize (fs);
			}
			return gdl.currentLevel;
		}
		// When no file exists yet, the game starts at level 1.
		return 1;
	}
	public static void SaveGameScore(int score){
		ScoreControlClass sdl = new ScoreControlClass ();
		sdl.score= score;
		BinaryFormatter bf = new BinaryFormatter ();
		using (FileStream fs = File.Create (Application.persistentDataPath + "/" + scoreFile)) {
			bf.Serialize (fs, sdl);
		}
	}
	
	public static int LoadGameScore(){
		
		if (File.Exists (Application.persistentDataPath + "/" + scoreFile)) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new SaveDataBinder ();
			ScoreControlClass sdl;
			using (FileStream fs = File.Open(Application.persistentDataPath + "/"+scoreFile, FileMode.Open)) {
				sdl = (ScoreControlClass)bf.Deserialize (fs);
			}
			return sdl.score;
		}
		return 0;
	}
}
