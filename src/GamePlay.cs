/*
 * Holds the run's shared state in statics (speed, level, stage, start time) along with the coin
 * count, and handles exit and death. Other scripts read these statics directly. PlayerDie ends the
 * run by slowing the map to a stop, saving the best score and coins, and opening the lose board.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public enum GameStage
{
    PLAYING, LOSE, PAUSE, STANDBY
}
public class GamePlay : MonoBehaviour
{
    public static GamePlay I;
    public static float SPEED = 0;
    public static int GAMELEVEL = 20;
    public static GameStage GAMESTAGE = GameStage.PLAYING;
    public GameObject Dead_Flolw;
    public Text TEXT_COIN;
    public int COIN = 0;
    public static float TIME_START;
	void Awake ()
	{
        // Statics outlive a scene reload, so each load resets them here.
        GAMESTAGE = GameStage.PLAYING;
        GAMELEVEL = 20;
        SPEED = 0;
        I = this;
	}

	// Use this for initialization
	void Start ()
	{
        Dead_Flolw.transform.position = new Vector3(-TO.WIDTH_HALF * 1.5f, 0, 0);

	    STSound.Instance.Play_ready();
	    TIME_START = Time.time;
	}
	
	// Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TAdMobBanner.TryToShow_AdmobInterstitialAd(60f);
            TW.I.AddWarningYN(string.Empty, "Do you want to exit this game", new TWBoard.yes(OnClickYes));
        }
	}

    public void OnClickYes()
    {
        Application.LoadLevel("MainMenu");
    }

    public void PlayerDie()
    {
        // LOSE also stops auto_thresh in EnemyManager from spawning.
        GAMESTAGE = GameStage.LOSE;
        // onstartupdatespeed receives the tweened value, easing SPEED to 0 over one second.
        iTween.ValueTo(gameObject, iTween.Hash("from", GamePlay.SPEED, "to", 0, "onupdate", "onstartupdatespeed", "time", 1));
        if (GamePlay.I.COIN > PlayerInfo.SCORE_BEST.Get())
        {
            PlayerInfo.SCORE_BEST.SetAndSave(GamePlay.I.COIN);
        }
        PlayerInfo.COIN.PlusAndSave(GamePlay.I.COIN);
        TAdMobBanner.TryToShow_AdmobInterstitialAd(60f);
        TW.I.AddLoseSimple(GamePlay.I.COIN, PlayerInfo.SCORE_BEST.Get(), PlayerInfo.COIN.Get());
    }
	private void onstartupdatespeed(float f){
		SPEED = f;
	}

    public void AddACoin()
    {
        COIN++;        
        TEXT_COIN.text =COIN.ToString();
    }
}
