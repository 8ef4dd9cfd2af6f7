/*
 * Draws the in-game HUD and ends the level: Shot drains a health value drawn as a red bar, kills
 * from three enemy counters give 25 points each, and Update loads a defeat or victory scene.
 */
using UnityEngine;

public class guiController : MonoBehaviour
{
	public Texture redBg;
	public Texture blackBg;
	float redNum;
	public GUIStyle startStyle;
	bool isShowBtn;
	
	GameObject player;
	AdMobUIManager adMobUIManager;
	GameObject adMobUIManagerObj;
	// Use this for initialization
	void Start () 
	{
		// Health starts equal to the 150-pixel background bar width, so the red bar begins full.
		redNum=150;
		Enemys.killZombieNum=0;
		Enemys1.killZombieNum=0;
		Enemys2.killZombieNum=0;

		player=GameObject.Find("FPS Player Mobile");
		isShowBtn=true;

		adMobUIManagerObj = GameObject.Find("AdMobUIManager");
		adMobUIManager = adMobUIManagerObj.GetComponent<AdMobUIManager>();
		adMobUIManager.Init();
		adMobUIManager.CreateSmallbanner2();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(redNum<=0)
		{
			adMobUIManager.OnGameAd();
			Application.LoadLevel("gameOver");
		}
		// Victory needs 40 combined kills, since 40 × 25 = 1000.
		if((Enemys.killZombieNum+Enemys1.killZombieNum+Enemys2.killZombieNum)*25>=1000)
		{
			adMobUIManager.OnGameAd();
			Application.LoadLevel("gameVictory");
		}
	}
	public void Shot()
	{
		// Each hit removes 0.1, so 1500 hits empty a full bar.
		redNum-=0.1f;
	}
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,150,30),blackBg);
		GUI.DrawTexture(new Rect(0,0,redNum,28),redBg);
		GUI.Label(new Rect(0,30,200,50), "Your current score is "+((Enemys.killZombieNum+Enemys1.killZombieNum+Enemys2.killZombieNum)*25).ToString());
		if(isShowBtn)
		{
			if(GUI.Button(CommonHelper.GetCenterRect(200,60),string.Empty,startStyle))
			{
				isShowBtn=false;
				adMobUIManager.OnGameAd();
				player.transform.position=new Vector3 (-60.5f, -5.06f, -162.4f);
			}
		}		
	}
}
