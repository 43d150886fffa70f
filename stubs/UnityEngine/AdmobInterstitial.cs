// Stand-in for the AdMob interstitial plug-in: it shows no ad and only says that one was asked for.
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour
{
	void Start ()
	{
		PlayerLoop.Trace ("AdmobInterstitial: interstitial asked for, no ad shown");
	}
}
