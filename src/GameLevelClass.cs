/*
 * A serializable class whose only field holds one level number.
 */
using System;

[Serializable]
public class GameLevelClass{
	public int currentLevel;
}
