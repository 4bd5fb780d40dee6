/*
 * Tests the home, replay and next buttons of SceneControlManager, each starting on Level_7 with no
 * scene builder hooked, so every load leaves the scene empty; checks go by the loaded scene name,
 * the static current level, the PlayCount pref and the ad counter.
 */
using UnityEngine;
using Xunit;

public class SceneControlManagerTests {
	readonly SceneControlManager buttons;

	public SceneControlManagerTests(){
		EngineHost.sceneLoaded = null;
		Application.LoadLevel ("Level_7");
		buttons = new GameObject ("Buttons").AddComponent<SceneControlManager> ();
	}

	[Fact]
	public void HomeLoadsHomeScene(){
		buttons.btnHomeClicked ();
		Assert.Equal ("HomeScene", Application.loadedLevelName);
		Assert.Empty (EngineHost.objects);
	}

	[Fact]
	public void ReplayReloadsTheLoadedScene(){
		string built = null;
		EngineHost.sceneLoaded = name => built = name;
		buttons.btnReplayClicked ();
		Assert.Equal ("Level_7", built);
		Assert.Equal ("Level_7", Application.loadedLevelName);
	}

	[Fact]
	public void NextLoadsTheNextLevelAndShowsAnAdOnEveryThirdPlay(){
		PlayerPrefs.SetInt ("PlayCount", 0);
		// The counter is static and grows across tests, so only its change is checked.
		int shown = GoogleMobileAdsScript.interstitialsShown;
		for (int level = 7; level < 10; level++) {
			buttons.btnNextLevelClicked (level);
			Assert.Equal ("Level_" + (level + 1), Application.loadedLevelName);
			Assert.Equal (level + 1, SceneControlManager.currentLevel);
		}
		Assert.Equal (shown, GoogleMobileAdsScript.interstitialsShown);
		// The fourth click takes PlayCount from 3 to 4 and is expected to show the one ad.
		buttons.btnNextLevelClicked (10);
		Assert.Equal (shown + 1, GoogleMobileAdsScript.interstitialsShown);
		Assert.Equal (4, PlayerPrefs.GetInt ("PlayCount"));
	}

	[Fact]
	public void NextFromTheLastLevelLoadsComingSoon(){
		buttons.btnNextLevelClicked (84);
		Assert.Equal ("ComingSoon", Application.loadedLevelName);
	}
}
