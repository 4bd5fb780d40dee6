/*
 * Tests that SaveLoad writes and reads back the level and score, each test in its own temporary
 * folder: the constructor points Application.persistentDataPath at a new temp directory, and
 * Dispose deletes that directory and restores the path saved beforehand.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveLoadTests : IDisposable {
	/// <summary>
	/// Read during construction, before the constructor replaces the path.
	/// </summary>
	readonly string oldPath = Application.persistentDataPath;

	public SaveLoadTests(){
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
	}

	public void Dispose(){
		Directory.Delete (Application.persistentDataPath, true);
		Application.persistentDataPath = oldPath;
	}

	[Fact]
	public void NoFilesGiveLevelOneAndScoreZero(){
		Assert.Equal (1, SaveLoad.LoadGameLevel ());
		Assert.Equal (0, SaveLoad.LoadGameScore ());
	}

	[Fact]
	public void SavedLevelAndScoreLoadBack(){
		SaveLoad.SaveGameLevel (5);
		// The second save replaces the first, so 12 is what loads back.
		SaveLoad.SaveGameLevel (12);
		SaveLoad.SaveGameScore (340);
		Assert.Equal (12, SaveLoad.LoadGameLevel ());
		Assert.Equal (340, SaveLoad.LoadGameScore ());
		Assert.True (File.Exists (Path.Combine (Application.persistentDataPath, "gameLevel.gd")));
	}

	[Fact]
	public void LevelFileHoldingAnotherTypeIsRefused(){
		// A level file holding a Version instead of level data must make loading throw.
		using (FileStream fs = File.Create (Path.Combine (Application.persistentDataPath, "gameLevel.gd"))) {
			new BinaryFormatter ().Serialize (fs, new Version (1, 2));
		}
		Assert.Throws<SerializationException> (() => SaveLoad.LoadGameLevel ());
	}
}
