/*
 * Handles the game screen's buttons: toggling the play panel, saving the game speed to
 * PlayerPrefs, opening and closing the interview and review windows, sharing a screenshot and
 * leaving the scene. loadScene sets the static afterGameFlg to whether the next scene is
 * LeagueResult, then starts an asynchronous load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 試合画面。GameBtnから呼ばれる操作パネル・試合速度・取材・シェア・レビュー・画面遷移。
/// </summary>
public class Game : MonoBehaviour {
	/// <summary>試合後にリーグ成績へ進んだ時true（LeagueResultが戻す）</summary>
	public static bool afterGameFlg = false;
	public GameObject playPanel;
	public Text speedText;
	public GameObject interviewWindow;
	public GameObject reviewWindow;
	public GameObject loading;

	/// <summary>2:プレイ操作パネルの開閉、それ以外は閉じる</summary>
	public void controlGamePanel(int type){
		// type 2 flips the panel's state; any other type closes it.
		playPanel.SetActive(type == 2 && !playPanel.activeSelf);
	}

	/// <summary>試合速度（1～3倍）</summary>
	public void changeGameSpeed(int speed){
		PlayerPrefs.SetInt("gameSpeed", speed);
		PlayerPrefs.Save();
		speedText.text = "x" + speed.ToString();
	}

	public void loadScene(string nextSceneName){
		afterGameFlg = (nextSceneName == "LeagueResult");
		StartCoroutine(loadNextScene(nextSceneName));
	}

	private IEnumerator loadNextScene(string nextSceneName){
		AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneName);
		async.allowSceneActivation = false;
		// With activation held back, progress stops at 0.9, so the loop waits until loading is
		// done and then lets the scene switch.
		while(async.progress < 0.9f){
			loading.SetActive(true);
			yield return new WaitForEndOfFrame();
		}
		async.allowSceneActivation = true;
	}

	public void openInterview(){
		interviewWindow.SetActive(true);
	}

	public void closeInterview(){
		interviewWindow.SetActive(false);
	}

	public void share(){
		StartCoroutine(startShare());
	}

	private IEnumerator startShare(){
		Application.CaptureScreenshot("image.png");
		// The short wait gives the capture time to write image.png before Share reads it from
		// persistentDataPath.
		yield return new WaitForSeconds(0.1f);
		SocialConnector.Share("試合をしたよ！", "http://app.example/kusayakyu2", Application.persistentDataPath + "/image.png");
	}

	public void review(){
		reviewWindow.SetActive(false);
		Common.review();
	}

	/// <summary>低評価は不具合報告メールへ</summary>
	public void ngReview(){
		reviewWindow.SetActive(false);
		OpenMailer.openMailer();
	}

	public void closeReview(){
		reviewWindow.SetActive(false);
	}
}
