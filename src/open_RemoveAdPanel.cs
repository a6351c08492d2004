/*
 * Deactivates its own object whenever the AdMob interstitial is not open; onClick shows the
 * RemoveAdPanel tween.
 */
using UnityEngine;

public class open_RemoveAdPanel : MonoBehaviour {
	void Update(){
		if (!SDKManager.Instance ().isAdmobInterstitialOpen) {
			this.gameObject.SetActive (false);
		}
	}
	public void onClick(){
		UITween.ShowTween ("RemoveAdPanel");
	}
}
