/*
 * Shows the team's saved totals and leaves this screen. Awake reads win, lose, best streak, streak
 * flag, best league and best tournament from myPrefs and writes them into the Text fields, with
 * Common formatting the win rate, league and tournament. Start logs the screen view. loadScene is
 * guarded by the shared Manager.transitionFlg so only one transition runs at a time. Its coroutine
 * loads the target scene in the background, then clears the flag and lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class History : MonoBehaviour {
    public GoogleAnalyticsV3 googleAnalytics;   //GoogleAnalyticsのオブジェクト

    public Text winAvgTxt;
    public Text winTxt;
    public Text loseTxt;
    public Text streakTxt;
    public Text maxLeagueTxt;
    public Text maxTournamentTxt;

    //---初期化処理
	void Awake () {
        setTeamResult();
    }

    void Start() {
        Application.targetFrameRate = 15;

        //---GoogleAnalythicsのオブジェクトをディープコピーで作成
        if (GoogleAnalyticsV3.instance == null) {
            // A copy is instantiated only when no GoogleAnalyticsV3.instance exists; otherwise the
            // inspector reference is used as it is.
            googleAnalytics = Instantiate(googleAnalytics);
        }

        //---画面をキャプチャー
        googleAnalytics.LogScreen("kusayakyu2:戦績");
    }

	void Update () {
		
	}

    private void setTeamResult() {
        int win = myPrefs.GetInt("win", 0);
        int lose = myPrefs.GetInt("lose", 0);
        int winStreakMax = myPrefs.GetInt("maxWinStreak", 0);
        int streakFlg = myPrefs.GetInt("streakFlg", 0);
        int maxLeague = myPrefs.GetInt("maxLeague", 49);
        int maxTournament = myPrefs.GetInt("maxTournament", 0);

        winAvgTxt.text = Common.getWinAVG(win, lose);
        winTxt.text = win.ToString();
        loseTxt.text = lose.ToString();
        // A streakFlg of 1 marks the best streak as still running, so the 継続中 prefix is put before
        // the number.
        if(streakFlg == 1) {
            streakTxt.text = "継続中 " + winStreakMax.ToString();
        } else {
            streakTxt.text = winStreakMax.ToString();
        }
        maxLeagueTxt.text = Common.getLeague(maxLeague);
        maxTournamentTxt.text = Common.getTournament(maxTournament);  
    }

    //---prefabに設定したシーン名を使用してシーンを切り替える
    public void loadScene(string nextSceneName)
    {
        //---演出中は通信を切る
        if (Manager.transitionFlg) { return; }
        // Set before the coroutine starts, so repeated taps during loading return early at the
        // guard above.
        Manager.transitionFlg = true;

        StartCoroutine("loadNextScene", nextSceneName);
    }

    //---引数のnextSceneNameでシーンを切り替え、通信を切る
    IEnumerator loadNextScene(string nextSceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneName);
        async.allowSceneActivation = false;

        // With allowSceneActivation false, Unity holds progress at 0.9 until activation is
        // allowed, so this loop waits for loading to finish without switching scenes.
        while (async.progress < 0.9f)
        {
            yield return new WaitForEndOfFrame();
        }

        Debug.Log("Scene Loaded");

        // Clearing the flag here lets loadScene run again.
        Manager.transitionFlg = false;
        async.allowSceneActivation = true;
    }
}
