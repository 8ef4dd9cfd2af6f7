// Stand-in for the AdMob ad service's AdMobUIManager: it shows no ad, it prints what the service would show.
using UnityEngine;

public class AdMobUIManager : MonoBehaviour
{
	public void Init()
	{
		Debug.Log("[ad] init");
	}

	public void CreateSmallbanner()
	{
		Debug.Log("[ad] small banner");
	}

	public void CreateSmallbanner2()
	{
		Debug.Log("[ad] small banner 2");
	}

	public void OnGameAd()
	{
		Debug.Log("[ad] full-screen ad");
	}
}
