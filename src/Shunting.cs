/*
 * Builds a scrolling list of promotion and relegation results from
 * DataBaseManager.selectRankUpDownTeam, then shows a one-time notice and preloads the Main scene.
 * Awake turns each row into a league header or a team entry under this object. Start scrolls the
 * list after the entries exist and loads Main with activation held back; loadScene later releases
 * it. Update queues the notice picked by the static messageType once, and for types 1 to 4 it arms
 * firstTouchFlg so the next touch on a device tries to show an AppLovin interstitial, unless
 * itemTime is 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Shunting : MonoBehaviour {
		public static int messageType = 0;
		public GoogleAnalyticsV3 googleAnalytics;
		[SerializeField] GameObject LeaguePrefab;
		[SerializeField] GameObject TeamPrefab;
		public Sprite rank1;
		public Sprite rank2;
		public Sprite rank3;
		public Sprite rank4;
		public Sprite rank5;
		public Sprite rank6;
		public Sprite rank7;
		public Sprite rank8;
		private List<GameObject> shuntingObj;			//入れ替え結果の表示オブジェクト
		private List<Image> leagueRankImg;
		private List<Text> teamRankTxt;
		private List<Text> teamNameTxt;	
		private List<Image> resultImage;
		public Sprite upImg;
		public Sprite downImg;
		private AsyncOperation async;
		public GameObject loadingImg;
		public Image loadGirlImg;

		/// <summary>
		/// Set on the first Update so the notice is queued only once per scene.
		/// </summary>
		private bool messageFlg = false;		//WhatsNew Message
		/// <summary>
		/// Armed by message types 1 to 4 and cleared only when an interstitial is actually shown.
		/// </summary>
		private bool firstTouchFlg = false;		//１回でもタッチがされたか

	void Awake () {
			
			loadGirlImg.sprite = Common.setManager(myPrefs.GetInt("myManager",1));

			DataTable dt = DataBaseManager.selectRankUpDownTeam();
			//初期化
			shuntingObj = new List<GameObject>();
			leagueRankImg = new List<Image>();
			teamRankTxt = new List<Text>();
			teamNameTxt = new List<Text>();
			resultImage = new List<Image>();

			int division = 0;
			int countTeam = 0;

			// With no rows, a single team entry carries a fixed notice and its Result image is
			// hidden.
			if (dt.Rows.Count == 0 ) {
				//リーグ結果なし（入れ替え戦なし）
				shuntingObj.Add(Instantiate(TeamPrefab));
				shuntingObj[0].transform.name = "No:" + shuntingObj.Count;
				shuntingObj[0].transform.SetParent (this.gameObject.transform,false);
				foreach (Transform child in shuntingObj[0].transform) {
					if(child.name == "TeamName"){
						teamNameTxt.Add(child.GetComponent<Text>());
						teamNameTxt[0].text = "入れ替えはありませんでした";
					}else if(child.name == "Result"){
						resultImage.Add(child.GetComponent<Image>());
						resultImage[resultImage.Count-1].gameObject.SetActive(false);
					}
				}

			}else{
				//入れ替え結果あり
				while(division <= 8 && countTeam < dt.Rows.Count ){
					#region 生成
					// division starts at 0, so the first row always adds a header.
					if(division != (int)dt.Rows[countTeam]["last_division"]){
					// A change in last_division inserts a league header filled from the same row.
					// countTeam advances only in the Result branch below, so which row is read
					// next depends on the children the prefab holds. The loop ends once rows run
					// out or division passes 8.
					shuntingObj.Add (Instantiate(LeaguePrefab));
						division = (int)dt.Rows[countTeam]["last_division"];
					}else{
						shuntingObj.Add (Instantiate(TeamPrefab));	
						// Entries whose no column equals 48 get a tinted background.
						if((int)dt.Rows[countTeam]["no"]==48){
							shuntingObj[shuntingObj.Count - 1].gameObject.transform.GetComponent<Image> ().color = new Color(0.94f,0.7f, 0.29f,0.29f);
						}
					}
					#endregion
					// Names count from 1, so the first object is No:1.
					shuntingObj[shuntingObj.Count - 1].transform.name = "No:" + shuntingObj.Count;
					shuntingObj[shuntingObj.Count - 1].transform.SetParent (this.gameObject.transform,false);
					foreach (Transform child in shuntingObj[shuntingObj.Count - 1].transform) {
						if(child.name == "Rank"){
							leagueRankImg.Add(child.GetComponent<Image>());
							leagueRankImg[leagueRankImg.Count - 1].sprite = getLeagueRank((int)dt.Rows[countTeam]["last_division"]);
						}else if(child.name == "TeamRank"){
							teamRankTxt.Add(child.GetComponent<Text>());
							teamRankTxt[teamRankTxt.Count - 1].text = dt.Rows[countTeam]["last_rank"].ToString()+"位";
						}else if(child.name == "TeamName"){
							teamNameTxt.Add(child.GetComponent<Text>());
							teamNameTxt[teamNameTxt.Count - 1].text = dt.Rows[countTeam]["name"].ToString();
						}else if(child.name == "Result"){
							resultImage.Add(child.GetComponent<Image>());
							//部の数字が小さくなると↑
							if((int)dt.Rows[countTeam]["division"] < (int)dt.Rows[countTeam]["last_division"]){
								resultImage[resultImage.Count - 1].sprite = upImg;
							}else{
								resultImage[resultImage.Count - 1].sprite = downImg;
							}
							countTeam++;
						}
					}
				}
			}
		}
		// Use this for initialization
		IEnumerator Start () {
			PlayerPrefs.DeleteKey("leagueResult");
			Application.targetFrameRate = 15;
			// Creates the analytics object from the prefab only when no instance exists yet.
			if(GoogleAnalyticsV3.instance == null){
				googleAnalytics = Instantiate(googleAnalytics);
			}
			googleAnalytics.LogScreen("kusayakyu2:入れ替え戦成績");
			//*************************
			//初期位置
			//*************************
			CoroutineCommon.CallWaitForOneFrame(()=>{
				// Passes shuntingObj.Count as the cell index. The call is deferred so that it runs
				// after the entries have been created.
				SetCenterItem(shuntingObj.Count);
			});
			//ロード処理
			async = SceneManager.LoadSceneAsync("Main");
			// With activation held back, Unity stops the load at 0.9 progress. The loop polls each
			// frame until then, and the scene stays inactive until loadScene is called.
			async.allowSceneActivation = false;
			while(async.progress < 0.9f){
				Debug.Log(async.progress*100f + "%");
				yield return new WaitForSeconds(0f);
			}
			yield return async;
		}
		//読み込み完了
		public void loadScene(){
			// Depends on async having been set by Start. Allowing activation lets the pending Main
			// load finish.
			loadingImg.SetActive (true);
			StartCoroutine ("changeSecne");
		}
		//シーン転換
		IEnumerator changeSecne(){
			async.allowSceneActivation = true;
			yield return null;
		}
		private void showInst(){
				//読み込み済み Show the interstitial
				if (AppLovin.HasPreloadedInterstitial ()) {
					// The flag is cleared only when an ad is ready, so later touches keep retrying
					// until one has been preloaded.
					firstTouchFlg = false;
					AppLovin.ShowInterstitial ();
				} else {
					//未読込み（エラー）
				}
		}
		void Update () {
			//エディタ上はログのみ
			//ビルドしたものは１回タッチ
			if(Application.isEditor){
				// In the editor a click only logs instead of showing an ad.
				if(firstTouchFlg && Input.GetMouseButtonDown(0) && myPrefs.GetInt("itemTime",0) != 1){
					
					Debug.Log("インタースティシャル表示");
				}
			}else{
				if(firstTouchFlg && (Input.touchCount > 0) && myPrefs.GetInt("itemTime" , 0 ) != 1){
					//アプリ版
					showInst();
				}
			}
		//**********************
		//WhatsNewメッセージ
		//**********************
		if(messageFlg == false){
			messageFlg = true;
			//アイテムで広告除去してる人には案内しない
			string instMessage = string.Empty;
			// Users with itemTime 1 get no ad warning appended.
			if (myPrefs.GetInt ("itemTime", 0) != 1) {
				instMessage = "\n\n※一旦広告が表示されます。";
			}
			// Types 0 to 4 each queue one message, and any other value queues nothing. The text
			// reads leagueRank with a default of 8.
			if(messageType == 0){
				MessageController.AddAction (() => {
					MessageController.SetText("＊Information＊","今回は入替戦はありませんでした。\n対象となるチームはリーグの上位2チームと下位2チームです。");
				});
			}else if(messageType == 1){
				//昇格
				firstTouchFlg = true;
				MessageController.AddAction (() => {
					MessageController.SetText("＊Information＊","昇格おめでとうございます！\n"+"次のリーグ戦は"+myPrefs.GetInt("leagueRank",8)+"部で試合を行います。"+instMessage);
				});
			}else if(messageType == 2){
				//降格
				firstTouchFlg = true;
				MessageController.AddAction (() => {
					MessageController.SetText("＊Information＊","お疲れ様でした。\n"+"次のリーグ戦は"+myPrefs.GetInt("leagueRank",8)+"部で試合を行います。"+instMessage);
				});
			}else if(messageType == 3){
				//同じ部に留まる
				firstTouchFlg = true;
				MessageController.AddAction (() => {
					MessageController.SetText("＊Information＊","お疲れ様でした。\n"+"次のリーグ戦も"+myPrefs.GetInt("leagueRank",8)+"部で試合を行います。"+instMessage);
				});
			}else if(messageType == 4){
				//残留
				firstTouchFlg = true;
				MessageController.AddAction (() => {
					MessageController.SetText("＊Information＊","残留が決定しました。\n"+"次のリーグ戦も"+myPrefs.GetInt("leagueRank",8)+"部で試合を行います。"+instMessage);
				});
			}
		}
	}
	//リーグランク画像を返す
	private Sprite getLeagueRank(int rank){
		// Maps divisions 1 to 8 to their sprites; any other value gives null and leaves the Rank
		// image empty.
		switch (rank) {
			case 1:
			return rank1;
			case 2:
			return rank2;
			case 3:
			return rank3;
			case 4:
			return rank4;
			case 5:
			return rank5;
			case 6:
			return rank6;
			case 7:
			return rank7;
			case 8:
			return rank8;
			default:
			return null;
		}
	}
		/// <summary>
		/// Scrolls so the cell at index sits in the middle of the viewport, and does nothing if the
		/// content fits. For example, a viewport of 400, content of 1000, index 4 and 10 children
		/// give cellH 0.45, adjustmentH 0.25 and normalize 0.4167. That sets the position to 0.583,
		/// clamped to the range 0 to 1.
		/// </summary>
		public void SetCenterItem(int index) {   
			var middlePadding = (RectTransform)transform.parent; // -規定サイズに収まるようにするため- //
			float middlePaddingH = middlePadding.sizeDelta.y;                    // -規定サイズ取得- //
			float contentH = ((RectTransform)transform).sizeDelta.y;             // -現サイズ取得- //

			if (contentH <= middlePaddingH) return;                              // -規定サイズ以下ならば処理をしない- //
			
			int count = this.transform.childCount;                               // -表示個数- //
			float cellH = (index + 0.5f) / count;                                // -指定セルの位置をのパーセント表記- //
			float adjustmentH = cellH - 0.5f * middlePaddingH / contentH;        // -指定セル位置を規定サイズに収まるように調整- //
	
			float normalize = adjustmentH / (1 - middlePaddingH / contentH);     // -指定セル位置を規定サイズ範囲内でのパーセントに変換して指定- //
			scrollRect.verticalNormalizedPosition = Mathf.Clamp(1 - normalize, 0f, 1f);  // -規定以下にならないように調整- //
			}
	    public ScrollRect scrollRect;  // -ScrollRect- //
}
