/*
 * At startup, finds the scene object named AdMobUIManager, initializes its manager, then calls
 * CreateSmallbanner2.
 */
using UnityEngine;

//! スクリプト説明用のサンプルソースです。
//! AdMobの広告表示を行います。
public class AdsController : MonoBehaviour {
	private AdMobUIManager adMobUIManager;
	void Start () {
		// GameObject.Find returns null when no active object has this name, so this line would
		// then throw.
		adMobUIManager = GameObject.Find("AdMobUIManager").GetComponent<AdMobUIManager>();
		adMobUIManager.Init();
		adMobUIManager.CreateSmallbanner2();
	}
}
