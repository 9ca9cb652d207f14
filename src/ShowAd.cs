using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAd : MonoBehaviour {

	private string UNITY_GAME_ID = "YOUR_UNITY_GAME_ID";

	// Use this for initialization
	void Start () {
		Advertisement.Initialize (UNITY_GAME_ID, false);
	}

	public void ShowUnityInterstitial(){
		// Shows an ad only when the zone is ready; otherwise the call does nothing.
		if (Advertisement.isReady ("defaultZone")) {
			Advertisement.Show ("defaultZone");
		}
	}
	
	/// <summary>
	/// Hands done false when the rewarded zone is not ready, else the result once the video closes:
	/// skipped and failed results set the flag to false.
	/// </summary>
	public void PlayUnityVideoAd(System.Action<bool> done){
		if (Advertisement.isReady ("rewardedVideoZone")) {
			bool resultBool = true;
			Advertisement.Show ("rewardedVideoZone", new ShowOptions {
				pause = true,
				resultCallback = result => {
					switch (result)
					{
					case ShowResult.Finished:
						resultBool = true;
						break;
					case ShowResult.Skipped:
						resultBool = false;
						break;
					case ShowResult.Failed:
						resultBool = false;
						break;
					}
					done (resultBool);
				}
			});
		} else {
			done (false);
		}
	}
}
