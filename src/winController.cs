/*
 * Victory screen: shows a banner ad, a picture, a restart button that reloads scene 0 with an ad,
 * and a quit button.
 */
using UnityEngine;

public class winController : MonoBehaviour
{
	public Texture winPic;
	public GUIStyle startStyle;
	public GUIStyle exitStyle;
	AdMobUIManager adMobUIManager;
	GameObject adMobUIManagerObj;
	void Start () 
	{
		adMobUIManagerObj = GameObject.Find("AdMobUIManager");
		adMobUIManager = adMobUIManagerObj.GetComponent<AdMobUIManager>();
		adMobUIManager.Init();
		adMobUIManager.CreateSmallbanner();
	}
	
	void Update ()
	{
		
	}
	void OnGUI()
	{
		// Anchored 300 pixels from the right edge so the layout follows screen width.
		GUI.DrawTexture(new Rect(Screen.width-300,60,200,40),winPic);
		if(GUI.Button(new Rect(Screen.width-300,120,200,60),string.Empty,startStyle))
		{
			Application.LoadLevel(0);
			adMobUIManager.OnGameAd();
		}		
		if(GUI.Button(new Rect(Screen.width-300,200,200,60),string.Empty,exitStyle))
		{
			Application.Quit();
		}
	}
}
