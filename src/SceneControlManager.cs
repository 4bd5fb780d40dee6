/*
 * Button handlers that load scenes. The next-level handler also keeps a persistent play counter
 * and sets the static currentLevel that the slice managers read.
 */
using UnityEngine;

public class SceneControlManager : MonoBehaviour {
	static public int currentLevel=0;

	public void btnHomeClicked(){
		Application.LoadLevel ("HomeScene");
	}

	public void btnReplayClicked(){
		Application.LoadLevel (Application.loadedLevel);
	}

	public void btnNextLevelClicked(int level)
	{
		int count = PlayerPrefs.GetInt ("PlayCount");
		// The count is tested before it is incremented, so stored values 3, 6 and 9 show an ad.
		// For example, a PlayCount of 3 shows one ad and then saves 4.
		if (count%3==0 && count>0)
		{

			new GoogleMobileAdsScript().ShowInterstitial();
		}

		level++;

		string levelName = "Level_" + level;
		currentLevel = level;
		count++;
		PlayerPrefs.SetInt("PlayCount",count);
		if (level <= 84) {
				
				Application.LoadLevel (levelName);
		} else {

				Application.LoadLevel ("ComingSoon");
		}
	}


}
