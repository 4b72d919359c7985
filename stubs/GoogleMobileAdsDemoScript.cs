// Stand-in for the ad service's script: no ads are shown; each call prints what it would show.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void showI () { print ("Ad: interstitial"); }
	public void showCB () { print ("Ad: banner"); }
	public void HideBannerAds () { print ("Ad: banner hidden"); }
	public void moreGame () { print ("Ad: more games page"); }
	public void rateUs () { print ("Ad: rate-us page"); }
}
