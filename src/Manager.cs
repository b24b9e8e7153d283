/*
 * Drives the main menu scene of the baseball team game. It restores saved progress from
 * PlayerPrefs and myPrefs, lays out nine item slots whose taps add ball, bat, globe and stadium
 * points, and switches among the main, team and game submenus with iTween scale and move
 * animations. Awake handles first-run and tutorial setup, upgrade repairs and the reward-video
 * timer; Start loads month, week, points and levels and builds the visible menu; Update finishes
 * one-time setup and folds pending match bonuses into the points. Static fields such as
 * showMenuType, itemArray and the movie flags survive scene loads and are read again when the
 * scene returns. Server coroutines queue messages in MessageController, and closeMessageWindow
 * uses messageNo to choose the follow-up work.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using MiniJSON;
using System;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{
		
	/// <summary>
	/// Endpoint that getInfo posts an empty form to; the JSON list it returns supplies the notice
	/// text, the notice number and the movie bonus multiplier.
	/// </summary>
	private string info_url = "http://api.example/kusayakyu2/get_sysInfo.php";

	/// <summary>
	/// アプリバージョン（形式「●.●.●」）、バグチェック用
	/// </summary>
	const string VERSION_NO = "1.3.7";
	/// <summary>
	/// Minimum wait between reward videos, compared with Common.getSpan of the saved movieTime.
	/// openMovieMessage shows the remainder as minutes and seconds, so the full 420 reads as 7分0秒.
	/// An empty movieTime counts as the full interval, which makes the video available at once.
	/// </summary>
	const int MOVIE_INTERVAL = 20 * 21;

	/// <summary>
	/// GoogleAnalycticTrackingオブジェクト
	/// </summary>
	public GoogleAnalyticsV3 googleAnalytics;

	/// <summary>
	/// Key names for values kept through myPrefs. leagueRank and teamPolicy default to 8 when read,
	/// and the point and level keys hold the four item tracks. Some calls use the same names as
	/// literals, such as "stadiumPoint" in getTicket and the video reward, so renaming a key here
	/// alone would split the stored value.
	/// </summary>
	private string seasonKey = "season";
	private string monthKey = "month";
	private string weekKey = "week";
	private string leagueRankKey = "leagueRank";
	private string teamPolicyKey = "teamPolicy";
	private string ballPointKey = "ballPoint";
	private string batPointKey = "batPoint";
	private string globePointKey = "globePoint";
	private string stadiumPointKey = "stadiumPoint";
	private string ballLevelKey = "ballLevel";
	private string batLevelKey = "batLevel";
	private string globeLevelKey = "globeLevel";
	private string stadiumLevelKey = "stadiumLevel";
	private string itemArrayKey = "itemArray";
	/// <summary>
	/// チュートリアルオブジェクト取得
	/// </summary>
	public Tutorial tutorial;

	/// <summary>
	/// 動画報酬オブジェクトの取得
	/// </summary>
	public static AdfurikunMovieRewardUtility adfuriMovie;

	// ***************************値管理用変数**********************************

	/// <summary>
	/// Manager：アニメ管理用配列（アイテムポイントの値ごとに作成した配列を使用）
	/// </summary>
	private int[] animPoint = new int[9];

	/// <summary>
	/// Manager：動画実行イベント管理用（通常は１、イベント時は２以上のint値）
	/// </summary>
	private int movieEvent = 1;

	/// <summary>
	/// Manager：シーンの状態管理用
	/// </summary>
	private SCENE_STATE sceneState;
	/// <summary>
	/// Quit sequence. Once sceneState is set to QUIT_WAIT, Update moves it to QUIT on the next
	/// frame and calls Application.Quit one frame later. It then stays in END, so Quit runs only
	/// once.
	/// </summary>
	private enum SCENE_STATE{
		MAIN,
		QUIT_WAIT,
		QUIT,
		END
	};

	/// <summary>
	/// Manager：チュートリアル中に取得したアイテム数
	/// </summary>
	private int  itemGetCount =-1;

	/// <summary>
	/// Manager：初期化用のフラグ
	/// </summary>
	public static bool initialized;

	/// <summary>
	/// Manager：動画関連フラグ
	/// </summary>
	public static bool canMovieFlg;
	/// <summary>
	/// movieReadyFlg follows the video SDK callback (a video has loaded) and movieTimeFlg follows
	/// the wait timer. canMovieFlg is set true only when both hold; the bonus button is white in
	/// that case and gray otherwise.
	/// </summary>
	public static bool movieReadyFlg;
	public static bool movieTimeFlg;

	/// <summary>
	/// Manager：初回実行時フラグ、
	/// </summary>
	public static bool firstRun;

	/// <summary>
	/// Manager：画面遷移のフラグ、
	/// </summary>
	public static bool transitionFlg;

	/// <summary>
	/// Manager：各フィールドが持っているアイテムを格納する配列
	/// </summary>
	public static int[] itemArray;

	/// <summary>
	/// Manager：メニューの種類（9：メイン　10：チーム　11：ゲーム）
	/// </summary>
	public static int showMenuType=9;

	/// <summary>
	/// ItemManagerのオブジェクトを取得
	/// </summary>
	public ItemManager itemManager;

	/// <summary>
	/// 最後に変更した時間を記録する
	/// </summary>
	private string lastTime;


	/// <summary>
	/// チーム名表示用のText投元
	/// </summary>
	public Text teamNameText;

		// ***************************対戦チーム**********************************

		/// <summary>
		/// 投手力
		/// </summary>
		public Image pitcher;

		/// <summary>
		/// 打者力
		/// </summary>
		public Image batter;

		/// <summary>
		/// 守備力
		/// </summary>
		public Image defense;

		/// <summary>
		/// 走力
		/// </summary>
		public Image run;

		/// <summary>
		/// 連携プレー力
		/// </summary>
		public Image coop;

		/// <summary>
		/// Calendar position loaded by controlGameMenu, with month defaulting to 4 and week to 1.
		/// Start, Update and gameOpenComplete compare these values, so controlGameMenu has to run
		/// before those checks.
		/// </summary>
		private int month;
		private int week;
		/// <summary>
		/// Flags for the current week from SystemParameter.schedule. Index 0 marks a tournament
		/// week, 2 the trip, 3 practice games and 4 scouting; each counts as available only when
		/// its value is 1.
		/// </summary>
		private int []schedule;


		/// <summary>
		/// 季節表示用のText投元
		/// </summary>
		public Text SeasonText;

		/// <summary>
		/// 月表示用のText投元
		/// </summary>
		public Text MonthText;

		/// <summary>
		/// 週表示用のText投元
		/// </summary>
		public Text WeekText;

		/// <summary>
		/// チームランク表示用のText投元
		/// </summary>
		public Text LeagueRank;

		/// <summary>
		/// 現在の状況表示用のText投元
		/// </summary>
		public Text NowStatus;
		
		/// <summary>
		/// ボールイメージ
		/// </summary>
		public Image ballImg;

		/// <summary>
		/// バットイメージ
		/// </summary>
		public Image batImg;

		/// <summary>
		/// グローブイメージ
		/// </summary>
		public Image globeImg;

		/// <summary>
		/// スタジアムイメージ
		/// </summary>
		public Image stadiumImg;

		/// <summary>
		/// 監督のコメントパネル
		/// </summary>
		public GameObject managerPnl;

		/// <summary>
		/// SNSパネル
		/// </summary>
		public GameObject snsPnl;

		/// <summary>
		/// 情報パネル
		/// </summary>
		public GameObject infoWindow;

		/// <summary>
		/// チーム方針のテキスト
		/// </summary>
		public	Text teamPolicy;

		/// <summary>
		/// チーム方針のタイプ
		/// </summary>
		public	int policyType;

		/// <summary>
		/// メニューのベース（ベース・ボール・バット・グローブ・スタジアム・管理者メッセージ・運営情報）を纏めた親オブジェクト
		/// </summary>
		public	GameObject policyPnl;

		/// <summary>
		/// 監督の表示用のText投元
		/// </summary>
		public Text managerMessage;

		/// <summary>
		/// 決まった内容以外のメッセージ表示用ボタン
		/// </summary>
		public GameObject mainMessageBtn;

		/// <summary>
		/// サーバーから取得した表示インフォメーションNo
		/// </summary>
		private int infoNo;

		/// <summary>
		/// 表示インフォメーションのテキスト
		/// </summary>
		public Text managerInfo;

		/// <summary>
		/// 表示用インフォメーション
		/// </summary>
		public HyphenationJpn infoMain;

		/// <summary>
		/// 落ちたアイテムを捕捉するためのカウント、使い終わったら0へ
		/// </summary>
		private int upCount = 0;

		/// <summary>
		/// アニメーションを実行するためのカウント
		/// </summary>
		private int animCount = 0;

		/// <summary>
		/// ボールポイント表示用のText投元
		/// </summary>
		public Text ballPointTxt;

		/// <summary>
		/// バットポイント表示用のText投元
		/// </summary>
		public Text batPointTxt;

		/// <summary>
		/// グローブポイント表示用のText投元
		/// </summary>
		public Text globePointTxt;

		/// <summary>
		/// スタジアムポイント表示用のText投元
		/// </summary>
		public Text stadiumPointTxt;

		/// <summary>
		/// ボールレベル表示用のText投元
		/// </summary>
		public Text ballLevelTxt;

		/// <summary>
		/// バットレベル表示用のText投元
		/// </summary>
		public Text batLevelTxt;

		/// <summary>
		/// グローブレベル表示用のText投元
		/// </summary>
		public Text globeLevelTxt;

		/// <summary>
		/// スタジアムレベル表示用のText投元
		/// </summary>
		public Text stadiumLevelTxt;

		/// <summary>
		/// チームを構成する選手のマナーを設定
		/// </summary>
		public UnityEngine.UI.Button teamBtn;

		/// <summary>
		///ゲーム開始ボタン
		/// </summary>
		public UnityEngine.UI.Button gameBtn;

		/// <summary>
		/// 対戦ボタン
		/// </summary>
		public UnityEngine.UI.Button versusBtn;

		/// <summary>
		/// 設定ボタン
		/// </summary>
		public UnityEngine.UI.Button settingBtn;

		/// <summary>
		/// ボーナスボタン
		/// </summary>
		public UnityEngine.UI.Button bonusBtn;

		/// <summary>
		/// マネージャーの画面を完全に表示させる（案内無効化）
		/// </summary>
		public UnityEngine.UI.Button mainManagerBtn;

		//チーム方針ボタン
		public UnityEngine.UI.Button policyBtn;

		//ボールポイントボタン
		public UnityEngine.UI.Button ballBtn;

		//バットポイントボタン
		public UnityEngine.UI.Button batBtn;

		//グローブポイントボタン
		public UnityEngine.UI.Button globeBtn;

		//スタジアムポイントボタン
		public UnityEngine.UI.Button stadiumBtn;

		/// <summary>
		/// 試合日程を表示
		/// </summary>
		public UnityEngine.UI.Button scheduleBtn;

		/// <summary>
		/// ミッション画面を表示
		/// </summary>
		public UnityEngine.UI.Button missionBtn;

		/// <summary>
		/// ミッション達成時の表示
		/// </summary>
		public GameObject missionComp;

		/// <summary>
		/// ベース下ホームボタン
		/// </summary>
		public UnityEngine.UI.Button backHomeBtn;

		/// <summary>
		/// 教育ボタン
		/// </summary>
		public UnityEngine.UI.Button eduBtn;

		/// <summary>
		/// 確認を表示
		/// </summary>
		public UnityEngine.UI.Button careerBtn;

		/// <summary>
		/// 指示ボタン
		/// </summary>
		public UnityEngine.UI.Button orderBtn;

		/// <summary>
		/// アイテムボタン
		/// </summary>
		public UnityEngine.UI.Button itemBtn;

		/// <summary>
		/// マネージャー選択ボタン
		/// </summary>
		public UnityEngine.UI.Button managerBtn;

		/// <summary>
		/// 引退ボタン
		/// </summary>
		public UnityEngine.UI.Button retireBtn;

		/// <summary>
		/// エントリーボタン
		/// </summary>
		public UnityEngine.UI.Button entryBtn;

		/// <summary>
		/// エントリー画像用のImage
		/// </summary>
		public Image entryImg;

		/// <summary>
		/// 春大会イメージ
		/// </summary>
		public Sprite spring;

		/// <summary>
		/// 秋大会イメージ
		/// </summary>
		public Sprite fall;

		/// <summary>
		/// 空イメージ
		/// </summary>
		public Sprite nothing;

		/// <summary>
		/// 夏大会イメージ
		/// </summary>
		public Sprite tournament;

		/// <summary>
		/// 入れ替え戦イメージ
		/// </summary>
		public Sprite shunting;

		/// <summary>
		/// メインメニューの下に表示する説明
		/// </summary>
		public Text entrySubText;

		/// <summary>
		/// 夏のポイントUP画面
		/// </summary>
		public GameObject entryPointPnl;

		/// <summary>
		/// 夏のポイントアップ画面のText
		/// </summary>
		public Text entryPointText;

		/// <summary>
		/// 練習試合
		/// </summary>
		public UnityEngine.UI.Button practiceBtn;

		/// <summary>
		/// 練習試合イメージ
		/// </summary>
		public Image practiceImg;

		/// <summary>
		/// 練習試合_テキスト
		/// </summary>
		public Text practiceText2;

		/// <summary>
		/// 慰安旅行ボタン
		/// </summary>
		public UnityEngine.UI.Button drinkBtn;

		/// <summary>
		/// 慰安旅行イメージ
		/// </summary>
		public Image drinkImg;

		/// <summary>
		/// 慰安旅行_テキスト
		/// </summary>
		public Text drinkText2;

		/// <summary>
		/// スカウトボタン
		/// </summary>
		public UnityEngine.UI.Button scoutBtn;

		/// <summary>
		/// スカウトイメージ
		/// </summary>
		public Image scoutImg;

		/// <summary>
		/// 戻るボタン
		/// </summary>
		public GameObject backMenuBtn;

		/// <summary>
		/// 慰安旅行レベル1ボタン
		/// </summary>
		public GameObject drinkLvl1Btn;

		/// <summary>
		/// 慰安旅行レベル2ボタン
		/// </summary>
		public GameObject drinkLvl2Btn;

		/// <summary>
		/// 慰安旅行レベル3ボタン
		/// </summary>
		public GameObject drinkLvl3Btn;

		/// <summary>
		/// 慰安旅行レベル4ボタン
		/// </summary>
		public GameObject drinkLvl4Btn;

		/// <summary>
		/// メインメニューのキャンバスの背景
		/// </summary>
		public GameObject baseBackground;

		/// <summary>
		/// 選手選択ウィンドウLinkオブジェクト
		/// </summary>
		public SelectPlayerWindow selectPlayerWindow;

		/// <summary>
		/// 日程表示ウィンドウLinkオブジェクト
		/// </summary>
		public GameObject scheduleWindow;

		/// <summary>
		/// 会話Linkオブジェクト
		/// </summary>
		public TalkWindow talkWindw;

		/// <summary>
		/// ローディング
		/// </summary>
		public GameObject loadingImg;

		/// <summary>
		/// マウスドラッグ中計測用
		/// </summary>
		private bool isDrag;

		/// <summary>
		/// ボールポイント実数
		/// </summary>
		private int ballPoint;

		/// <summary>
		/// バットポイント実数
		/// </summary>
		private int batPoint;

		/// <summary>
		/// グローブポイント実数
		/// </summary>
		private int globePoint;

		/// <summary>
		/// スタジアムポイント実数
		/// </summary>
		private int stadiumPoint;

		/// <summary>
		/// ボールレベル実数
		/// </summary>
		private int ballLevel;

		/// <summary>
		/// バットレベル実数
		/// </summary>
		private int batLevel;

		/// <summary>
		/// グローブレベル実数
		/// </summary>
		private int globeLevel;

		/// <summary>
		/// スタジアムレベル実数
		/// </summary>
		private int stadiumLevel;

		/// <summary>
		/// アイテム効果値配列
		/// </summary>
		private int[] itemExe;
	
		/// <summary>
		/// 監督
		/// </summary>
		public Image girlImg;

	/// <summary>
	/// 監督
	/// </summary>
	public Image loadGirlImg;

	/// <summary>
	/// 監督
	/// </summary>
	private int myManager;
	
	/// <summary>
	/// 動画ボーナス倍率表示用のText
	/// </summary>
	public Text bonusDoubleText;

		/// <summary>
		/// スカウト終了時フラグ
		/// </summary>
		public static bool scoutEndFlg;

	/// <summary>
	/// メッセージ分岐用フラグ
	/// </summary>
	private int messageNo = 0;

		/// <summary>
		/// シーズン終了時フラグ
		/// </summary>
		public static bool seasonEndFlg;

		/// <summary>
		/// チュートリアル
		/// </summary>
		public GameObject hand;

		/// <summary>
		/// タイトルのボーナス付与済みかチェック
		/// </summary>
		private bool bonusCheckFlg = false;

		/// <summary>
		/// 試合してない場合のチェック用フラグ
		/// </summary>
		private bool noGameFlg = false;

		/// <summary>
		/// ボールをからのプレハブ
		/// </summary>
		public GameObject ballPrefab;

		/// <summary>
		/// バットのからのプレハブ
		/// </summary>
		public GameObject batPrefab;

		/// <summary>
		/// グローブのからのプレハブ
		/// </summary>
		public GameObject globePrefab;

		/// <summary>
		/// スタジアムのからのプレハブ
		/// </summary>
		public GameObject stadiumPrefab;

		/// <summary>
		/// 出現させるオブジェクトを複数登録
		/// </summary>
		public GameObject[] itemPrefabs;

	/// <summary>
	/// チュートリアル 演出用
	/// </summary>
	private IEnumerator delayTutorial()
	{
		// Runs 0.9 s after DeleteItem starts it by name, once the ninth pickup of tutorial step 2
		// is counted. The manager panel is shrunk to zero width rather than deactivated, the same
		// way Awake and tutorialController(4) hide it before they show tutorial text.
		yield return new WaitForSeconds(0.9f);
		iTween.ScaleTo(managerPnl,iTween.Hash("x",0,"y",0.5f,"time",0.01f));
		policyBtn.gameObject.SetActive(false);
		tutorial.SetText(2);
		tutorial.gameObject.SetActive(true);
	}

	/// <summary>
	/// チュートリアル用処理
	/// </summary>
	/// <param name="no">チュートリアルNO</param>
	public void tutorialController(int no)
	{
		// Applies the screen for one tutorial step. Each showing case restores or shrinks
		// managerPnl, sets which buttons can be pressed and, when the step points at something,
		// places the hand at a fixed local position and starts a looping iTween move. Step numbers
		// without a case are ignored. Steps 28 to 30 store Tutorial.tutorialNo in PlayerPrefs so a
		// restart resumes from there.
		switch (no)
		{
		case 2:
			//アニメ実行済みのアイテムをチェックしながら、８個取れた時点でチュートリアルを終了する
			itemGetCount = 0;
			policyBtn.gameObject.SetActive(true);
			policyPnl.SetActive(false);
			managerMessage.gameObject.SetActive(true);
			managerMessage.text = "アイテムをタップしてみよう！";
			iTween.ScaleTo(managerPnl,iTween.Hash("x",1,"y",1,"time",0f));
			policyBtn.interactable = false;
			ballBtn.interactable = false;
			batBtn.interactable = false;
			globeBtn.interactable = false;
			stadiumBtn.interactable = false;
			missionBtn.interactable = false;
			scheduleBtn.interactable = false;
			teamBtn.interactable = false;
			gameBtn.interactable = false;
			versusBtn.interactable = false;
			settingBtn.interactable = false;
			bonusBtn.interactable = false;
			// The hand starts at local (-200,-175) and loops a move of 180 units in x and y every
			// 3 s, after a 0.5 s delay, with sine easing.
			hand.SetActive(true);
			hand.transform.localPosition = new Vector3(-200,-175,0);
			iTween.MoveBy(hand,iTween.Hash("x",180,"y",180,"time",3.0f,"delay",0.5f,"loopType","loop","easetype",iTween.EaseType.easeOutSine));
			break;
		// Of the buttons listed, only ballBtn stays interactable in this step, and the hand is
		// placed at the top left with a small vertical bob.
		case 3:
			policyBtn.gameObject.SetActive(true);
			policyPnl.SetActive(false);
			managerMessage.gameObject.SetActive(true);
			managerMessage.text = "ボールポイントのレベルを上げてみよう！";
			iTween.ScaleTo(managerPnl,iTween.Hash("x",1,"y",1,"time",0f));
			policyBtn.interactable = false;
			ballBtn.interactable = true;
			batBtn.interactable = false;
			globeBtn.interactable = false;
			stadiumBtn.interactable = false;
			missionBtn.interactable = false;
			scheduleBtn.interactable = false;
			teamBtn.interactable = false;
			gameBtn.interactable = false;
			versusBtn.interactable = false;
			settingBtn.interactable = false;
			bonusBtn.interactable = false;
			hand.SetActive(true);
			hand.transform.localPosition = new Vector3(-200,245,0);
			iTween.MoveBy(hand,iTween.Hash("x",0,"y",5,"time",0.5f,"loopType","loop"));
			break;
		// Hides the menu the same way delayTutorial does and shows tutorial text 3.
		case 4:
			iTween.ScaleTo(managerPnl,iTween.Hash("x",0,"y",0.5f,"time",0.01f));
			policyBtn.gameObject.SetActive(false);
			tutorial.SetText(3);
			tutorial.gameObject.SetActive(true);
			break;
		// Enables the four point buttons and gameBtn and locks backHomeBtn. Rotate adds 160
		// degrees to the hand's current angle rather than setting it, so the -160 turn in
		// gameOpenComplete is what brings the hand back upright.
		case 5:
			policyBtn.gameObject.SetActive(true);
			policyPnl.SetActive(false);
			managerMessage.gameObject.SetActive(true);
			managerMessage.text= "早速試合してみましょ！";
			iTween.ScaleTo(managerPnl,iTween.Hash("x",1,"y",1,"time",0f));
			policyBtn.interactable = false;
			ballBtn.interactable = true;
			batBtn.interactable = true;
			globeBtn.interactable = true;
			stadiumBtn.interactable = true;
			missionBtn.interactable = false;
			scheduleBtn.interactable = false;
			teamBtn.interactable = false;
			gameBtn.interactable = true;
			versusBtn.interactable = false;
			settingBtn.interactable = false;
			bonusBtn.interactable = false;
			backHomeBtn.interactable = false;
			hand.SetActive(true);
			hand.transform.Rotate(0,0,160);
			hand.transform.localPosition = new Vector3(-130,-325,0);
			iTween.MoveBy(hand,iTween.Hash("x",-2,"y",5,"time",0.5f,"loopType","loop"));
			break;
		case 6:
			hand.SetActive(false);
			break;
		// Same layout as step 5, except teamBtn and eduBtn are usable and the other team submenu
		// buttons are locked. teamOpenComplete later undoes the 160-degree turn and repositions
		// the hand once the team menu has opened.
		case 19:
			policyBtn.gameObject.SetActive(true);
			policyPnl.SetActive(false);
			managerMessage.gameObject.SetActive(true);
			managerMessage.text= "選手を育成してみよう！";
			iTween.ScaleTo(managerPnl,iTween.Hash("x",1,"y",1,"time",0f));
			policyBtn.interactable = false;
			ballBtn.interactable = true;
			batBtn.interactable = true;
			globeBtn.interactable = true;
			stadiumBtn.interactable = true;
			missionBtn.interactable = false;
			scheduleBtn.interactable = false;
			teamBtn.interactable = true;
			gameBtn.interactable = false;
			versusBtn.interactable = false;
			settingBtn.interactable = false;
			bonusBtn.interactable = false;
			backHomeBtn.interactable = false;
			eduBtn.interactable = true;
			careerBtn.interactable = false;
			orderBtn.interactable = false;
			itemBtn.interactable = false;
			managerBtn.interactable = false;
			retireBtn.interactable = false;
			hand.SetActive(true);
			hand.transform.Rotate(0,0,160);
			hand.transform.localPosition = new Vector3(-258,-325,0);
			iTween.MoveBy(hand,iTween.Hash("x",-2,"y",5,"time",0.5f,"loopType","loop"));
			break;
		case 20:
			hand.SetActive(false);
			break;
		// Ends the tutorial. It shows the policy panel, unlocks the menu and team buttons listed
		// here, completes mission 1 through DataBaseManager.compMissionSimple(1,1), shows
		// missionComp and saves the firstRun pref as 1.
		case 28:
			policyBtn.gameObject.SetActive(true);
			policyPnl.SetActive(true);
			managerMessage.gameObject.SetActive(false);
			iTween.ScaleTo(managerPnl,iTween.Hash("x",1,"y",1,"time",0f));
			missionBtn.interactable = true;
			scheduleBtn.interactable = true;
			teamBtn.interactable = true;
			gameBtn.interactable = true;
			versusBtn.interactable = true;
			settingBtn.interactable = true;
			bonusBtn.interactable = true;
			eduBtn.interactable = true;
			careerBtn.interactable = true;
			orderBtn.interactable = true;
			itemBtn.interactable = true;
			managerBtn.interactable = true;
			retireBtn.interactable = true;
			DataBaseManager.compMissionSimple(1,1);
			missionComp.SetActive(true);
			PlayerPrefs.SetInt("firstRun", 1);
			PlayerPrefs.SetInt("tutorialNo",Tutorial.tutorialNo);
			PlayerPrefs.Save();//データセーブ
			break;
		case 29:
			PlayerPrefs.SetInt("tutorialNo",Tutorial.tutorialNo);
			PlayerPrefs.Save();//データセーブ
			break;
		case 30:
			PlayerPrefs.SetInt("tutorialNo",Tutorial.tutorialNo);
			PlayerPrefs.Save();//データセーブ
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// ファイル操作用のパス取得
	/// </summary>
	/// <value>The image path.</value>
	private string imagePath { get { return Application.persistentDataPath + "/image.png"; } }

	/// <summary>
	/// DB初期化
	/// </summary>
	private void initDB()
	{
		//Androidはダウンロードファイルを使用しないと動的配置ができない
		if (Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("Unity Android");
			string srcPath = Application.streamingAssetsPath + "/" + "player.db";
			WWW www = new WWW(srcPath);
			while(!www.isDone)
			{}
			string dstPath = Application.persistentDataPath + "/" + "player.db";
			System.IO.File.WriteAllBytes(dstPath, www.bytes);
			srcPath = Application.streamingAssetsPath + "/" + "enemy.db";
			www = new WWW(srcPath);
			while(!www.isDone)
			{}
			dstPath = Application.persistentDataPath + "/" + "enemy.db";
			System.IO.File.WriteAllBytes(dstPath, www.bytes);
			srcPath = Application.streamingAssetsPath + "/" + "team.db";
			www = new WWW(srcPath);
			while(!www.isDone)
			{}
			dstPath = Application.persistentDataPath + "/" + "team.db";
			System.IO.File.WriteAllBytes(dstPath, www.bytes);
			srcPath = Application.streamingAssetsPath + "/" + "league.db";
			www = new WWW(srcPath);
			while(!www.isDone)
			{}
			dstPath = Application.persistentDataPath + "/" + "league.db";
			System.IO.File.WriteAllBytes(dstPath, www.bytes);
		}

		//iOSはDLファイルを使用しない
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On iOS the same four files are copied with File.Copy after any existing copy is
			// deleted, because File.Copy without the overwrite flag throws when the target already
			// exists.
			Debug.Log("Unity iPhone");
			string srcPath = Application.streamingAssetsPath + "/" + "player.db";
			string dstPath = Application.persistentDataPath + "/" + "player.db";
			System.IO.File.Delete(dstPath);
			System.IO.File.Copy(srcPath, dstPath);
			srcPath = Application.streamingAssetsPath + "/" + "enemy.db";
			dstPath = Application.persistentDataPath + "/" + "enemy.db";
			System.IO.File.Delete(dstPath);
			System.IO.File.Copy(srcPath, dstPath);
			srcPath = Application.streamingAssetsPath + "/" + "team.db";
			dstPath = Application.persistentDataPath + "/" + "team.db";
			System.IO.File.Delete(dstPath);
			System.IO.File.Copy(srcPath, dstPath);
			srcPath = Application.streamingAssetsPath + "/" + "league.db";
			dstPath = Application.persistentDataPath + "/" + "league.db";
			System.IO.File.Delete(dstPath);
			System.IO.File.Copy(srcPath, dstPath);
		}

		// On every platform the tables are then cleared and re-seeded in pairs: players, team,
		// league, missions, legends and enemies. Calling initDB therefore resets all saved game
		// data; Awake calls it only when tutorialNo is 0.
		DataBaseManager.deleteAllPlayer ();
		DataBaseManager.initPlayerSet();
		DataBaseManager.deleteTeam ();
		DataBaseManager.initTeamSet();
		DataBaseManager.deleteLeague ();
		DataBaseManager.initLeagueSet ();
		DataBaseManager.deleteMission ();
		DataBaseManager.initMissionSet ();
		DataBaseManager.deleteLegend ();
		DataBaseManager.initLegendSet ();
		DataBaseManager.deleteEnemy ();
		DataBaseManager.initEnemySet ();
	}

	/// <summary>
	/// バグフィックスとして実行
	/// </summary>
	/// <param name="version">Version.バグ調査未実施のため省略</param>
	private void bugFix(int version){
		//１．１０１～１．１１３までのバージョンで作成されたバグ　投手・打者のタイプが-1で登録された
		//インストールしたてはOKだったけど、バージョンアップ後は-1でNGだったみたい。
		if (version > 100 && version < 114) {
			// version is the stored version string with its dots removed. For example, "1.1.0"
			// gives 110, which enters this loop and the mission branch below, while "1.2.0" gives
			// 120 and only reaches changeMissionReward. The loop uses the same index i against
			// selectPlayer and selectPlayerAbilityTotal, so both queries must return rows in the
			// same order.
			for (int i = 0; i < DataBaseManager.selectPlayer().Rows.Count; i++) {
				//投手タイプのチェック
				int tmpPType = (int)DataBaseManager.selectPlayer ().Rows [i] ["pType"];
				// A pitcher type must lie between 10 and 15 and a batter type between 20 and 25.
				// Any value outside that range is set to 10 or 20, both in the fetched row and in
				// the database.
				if (tmpPType < 10 || tmpPType >15) {
					DataBaseManager.selectPlayer().Rows[i]["pType"] = 10;
					DataBaseManager.updPlayerPtype(DataBaseManager.selectPlayer().Rows[i]["ID"].ToString(), 10);	
				}
				//打者タイプのチェック
				int batPType = (int)DataBaseManager.selectPlayer ().Rows [i] ["bType"];
				if (batPType < 20 || batPType > 25) {
					DataBaseManager.selectPlayer().Rows[i]["bType"] = 20;
					DataBaseManager.updPlayerBtype(DataBaseManager.selectPlayer().Rows[i]["ID"].ToString(), 20);	
				}
				//能力値計算異常もあったようなので、能力値を再計算させる
				int tmpSum = (int)DataBaseManager.selectPlayerAbilityTotal().Rows[i]["checkSum"];
				// The checksum is encrypted with the row's ID string as the key argument and
				// written back, so the stored ability total is rebuilt from the current checksum.
				string passStr = AES.EncryptRJ256(tmpSum.ToString(),DataBaseManager.selectPlayerAbilityTotal().Rows[i]["ID"].ToString());
				DataBaseManager.updPlayerAbilityTotal(DataBaseManager.selectPlayerAbilityTotal().Rows[i]["ID"].ToString(),passStr);	
			}
		}
		//１．１１４～１．１２１までのバージョンで作成した野球人生で大会進出時のメッセージ内容が通常のリーグ戦向けメッセージ内容になってた
		if (version > 100 && version < 121) {
			DataBaseManager.changeMissionReward(); 
		}
	}

	/// <summary>
	/// Manager：生成時実行、アイテム・ポイント、動画情報取得、、
	/// </summary>
	void Awake()
	{
		// The ad SDK is initialised and an interstitial preloaded before anything else, so this
		// also happens when the tutorial branches below return early.
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
		Debug.Log("Manager:Awake");
		// val[0]がマイナス方向アイテムの効果値
		itemExe = SystemParameter.getPointExe();

		// Tutorial handling runs only while Common.isFirstRun is true. The early returns at steps
		// 0, 1, 18 and 27 skip the rest of Awake, including the version check, the login bonus
		// request, the movie timer and the loading of items and the manager image.
		if(Common.isFirstRun()){
			//チュートリアル済みか取得する
			if(Tutorial.tutorialNo == -1){
				// -1 means the step has not been loaded yet this session; the saved step defaults
				// to 0, which is a fresh install.
				Tutorial.tutorialNo = PlayerPrefs.GetInt("tutorialNo",0);
			}
			//チュートリアル初期化
			if (Tutorial.tutorialNo == 0)
			{
				Debug.Log("チュートリアルの開始");
				// Step 0 wipes every PlayerPrefs key and rebuilds the databases. It then seeds the
				// nine slots with a fixed pattern, both in prefs and directly in itemArray,
				// because the return skips the item load further down.
				firstRun = true;
				PlayerPrefs.DeleteAll();
				initDB();
				tutorial.SetText(0);
				tutorial.gameObject.SetActive(true);
				managerPnl.SetActive(false);
				policyBtn.gameObject.SetActive(false);
				PlayerPrefsX.SetIntArray(itemArrayKey,new int[9]{1,3,2,1,3,2,1,1,4});
				PlayerPrefs.Save();
				itemArray = new int[9]{1,3,2,1,3,2,1,1,4};
				return;
			}
			if(Tutorial.tutorialNo == 1){
				//ここでtutorialNoの値を保存しないと、次回起動時にTutorial.tutorialNo初期値でーが立ち上がる可能性がある
				PlayerPrefs.SetInt("tutorialNo",Tutorial.tutorialNo);
				myPrefs.SetInt("ballLevel",1);
				PlayerPrefs.Save();
				iTween.ScaleTo(managerPnl,iTween.Hash("x",0,"y",0.5f,"time",0.01f));
				policyBtn.gameObject.SetActive(false);
				tutorial.SetText(1);
				tutorial.gameObject.SetActive(true);
				return;
			}
			// Steps 18 and 27 leave the screen to later code. At step 18, Update's bonus message
			// and closeMessageWindow show the next tutorial text; at step 27, showMainScreen and
			// mainOpenComplete do so.
			if(Tutorial.tutorialNo == 18 || Tutorial.tutorialNo == 27){
				return;
			}
			if(Tutorial.tutorialNo == 19){
				tutorialController(19);
			}
			// Any other step while the first-run flag is still set marks manager1 as 1 and clears
			// firstRun. Only the non-first-run branch makes mainManagerBtn interactable.
			myPrefs.SetInt("manager1",1);
			PlayerPrefs.Save();
			firstRun = false;
		}else{
			firstRun = false;
			mainManagerBtn.interactable = true;
		}
		//バグフィックス
		string appVer = myPrefs.GetString("appVersion", "0");
		// With no stored version, the current one is simply recorded. Otherwise the first five
		// characters are compared with their dots removed. For example, a stored 1.3.5 gives 135
		// against 137, so bugFix runs with the full stored string, and 1.3.7 is then saved.
		if (appVer == "0") {
			myPrefs.SetString("appVersion", VERSION_NO);
			PlayerPrefs.Save();//データセーブ
		} else {
			appVer = appVer.Substring (0, 5);
			//前回との差分チェック
			if (int.Parse (appVer.Replace(".",string.Empty)) != int.Parse (VERSION_NO.Replace(".",string.Empty))) {
				bugFix(int.Parse (myPrefs.GetString("appVersion", "0").Replace(".",string.Empty)));
				myPrefs.SetString("appVersion", VERSION_NO);
				PlayerPrefs.Save();//データセーブ
			}
		}

		//ネットワークには到達不可
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("ネットワークには到達不可");
		}else{
			// The login bonus check starts only when no match bonus is pending. If one is pending,
			// closeMessageWindow starts getDate after Update's bonus message has been closed.
			if(myPrefs.GetInt("ballBonus",0)==0
				&& myPrefs.GetInt("globeBonus",0)==0
				&& myPrefs.GetInt("batBonus",0)==0
				&& myPrefs.GetInt("stadiumBonus",0)==0){
				int loginDay = myPrefs.GetInt("loginDay",0);
				StartCoroutine(getDate(loginDay));
			}
		}

		//動画ボーナスの待ち時間取得処理
		string tmpStr = PlayerPrefs.GetString("movieTime");
		// An empty movieTime, whether never set or removed by getDate on a new day, counts as the
		// full interval. Once the interval has passed, the button lights only if a video is also
		// ready, and the multiplier text appears only while movieEvent is above 1.
		int movieSpan;
		if(tmpStr == null || tmpStr == string.Empty){
			movieSpan = MOVIE_INTERVAL;
		}else{
			movieSpan = Common.getSpan(tmpStr);
		}
		if(movieSpan >= MOVIE_INTERVAL){
			movieTimeFlg = true;
			if(movieReadyFlg){
				canMovieFlg = true;
				bonusBtn.image.color = Color.white;
				if(movieEvent >1){
					bonusDoubleText.gameObject.SetActive(true);
				}
			}else{
				canMovieFlg = false;
				bonusBtn.image.color = Color.gray;
				bonusDoubleText.gameObject.SetActive(false);

			}
		}else{
			canMovieFlg = false;
			movieTimeFlg = false;
			bonusBtn.image.color = Color.gray;
			bonusDoubleText.gameObject.SetActive(false);
		}
		//最後に保存していた配置アイテムを取得する
		itemArray = PlayerPrefsX.GetIntArray(itemArrayKey,0,9);
		if(itemArray.Length != 9){
			itemArray = new int[9]{1,3,2,1,3,2,1,1,4};
		}
		// The manager number defaults to 1, and the same sprite is used for both the menu portrait
		// and the loading-screen portrait.
		myManager = myPrefs.GetInt("myManager",1);
		girlImg.sprite = Common.setManager(myManager);
		loadGirlImg.sprite = Common.setManager(myManager);
	}

	/// <summary>
	/// Manager：動画実行コールバック確認、
	/// </summary>
	public void MovieRewardCallback(System.Collections.ArrayList vars)
	{
		Debug.Log("Movie Callback");
		// vars[0] carries the status as an int. The button is set to gray and movieReadyFlg
		// cleared first, so every status other than PrepareSuccess leaves the video unavailable.
		int statusInt = (int)vars[0];
		AdfurikunMovieRewardUtility.ADF_MovieStatus movieStatus = (AdfurikunMovieRewardUtility.ADF_MovieStatus)statusInt;

		bonusBtn.image.color = Color.gray;
		bonusDoubleText.gameObject.SetActive(false);
		movieReadyFlg = false;

		switch (movieStatus)
		{
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
			Debug.Log("準備完了");
			movieReadyFlg = true;
			if(movieTimeFlg){
				bonusBtn.image.color = Color.white;
				canMovieFlg = true;
				if(movieEvent>1){
					bonusDoubleText.gameObject.SetActive(true);
				}
			}else{
				bonusBtn.image.color = Color.gray;
				canMovieFlg = false;
				bonusDoubleText.gameObject.SetActive(false);
			}
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
			Debug.Log("再生開始");
			// Background music stops while the video plays. restartBgm chooses the track by
			// showMenuType after the video finishes or fails.
			AudioManager.Instance.StopBGM();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
			Debug.Log("再生完了");
			// The reward is (9 - league rank) * 50 * movieEvent stadium points, with the rank
			// defaulting to 8. Rank 8 with no event gives 50; rank 1 during a double event gives 8
			// * 50 * 2 = 800. Saving movieTime restarts the wait.
			int ranking = myPrefs.GetInt(leagueRankKey,8);
			int point = (9-ranking) * 50 * movieEvent;
			myPrefs.SetInt("stadiumPoint",myPrefs.GetInt("stadiumPoint",0)+point);
			PlayerPrefs.SetString("movieTime",System.DateTime.Now.ToString());
			PlayerPrefs.Save();
			// messageNo 4 makes closeMessageWindow animate the stadium counter up to the saved
			// total when the reward message is closed.
			messageNo =4;
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊動画ボーナス＊", "スタジアムPを" + point.ToString() +"P受け取りました。", true,0);
				}
			);
			bonusBtn.image.color = Color.gray;
			bonusDoubleText.gameObject.SetActive(false);
			canMovieFlg = false;
			movieReadyFlg = false;
			movieTimeFlg = false;
			restartBgm();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
			Debug.Log("再生失敗");
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊information＊", "動画の再生に失敗しました。\nしばらくしてから再度再生してください。", false,1);
				}
			);
			restartBgm();
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
			Debug.Log("閉じた");
			break;
		}
	}

	/// <summary>
	/// 動画実行、
	/// </summary>
	public void playMovie(){
		// adfuriMovie is static and is assigned in the first Update after launch; before that it
		// is null.
		adfuriMovie.playMovieReward();
	}

	/// <summary>
	/// 動画実行可能時間になっていない場合に表示
	/// </summary>
	public void openMovieMessage(){
		// Only the case of a ready video still waiting out the timer gets a countdown. For
		// example, a video watched 100 s ago leaves 420 - 100 = 320, shown as 5分20秒; with 45 left
		// only 45秒 appears, because the minute part is omitted below 60. A negative remainder
		// falls back to the preparing message.
		if(movieReadyFlg && !movieTimeFlg){
			string tmpStr = PlayerPrefs.GetString("movieTime");
			int movieSpan = MOVIE_INTERVAL - Common.getSpan(tmpStr);
			if(movieSpan < 0){
				MessageController.AddAction(()=>
					{
						MessageController.SetText("＊Information＊", "ただいま動画の準備中です。\nしばらくしてから再生してください。", false,1);
					}
				);
				return;
			}
			string timeString = string.Empty;
			if(movieSpan/60>0){
				timeString = (movieSpan/60).ToString() + "分";
			}
			timeString = timeString +(movieSpan%60).ToString() + "秒";
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊Information＊", timeString+"後に動画が視聴できるようになります。", false,1);
				}
			);
		}else{
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊Information＊", "ただいま動画の準備中です。\nしばらくしてから再生してください。", false,1);
				}
			);
		}
	}

	/// <summary>
	/// 動画再生後はBGM再開
	/// </summary>
	private void restartBgm(){
		// showMenuType 9 is the main menu. The team (10) and game (11) menus share the settings
		// track, matching the choices in showMainScreen, showTeamScreen and showGameScreen.
		if(showMenuType == 9){
			AudioManager.Instance.PlayBGM("mainBGM",1.5f);
		}else{
			AudioManager.Instance.PlayBGM("settingBGM",1.5f);
		}
	}

	/// <summary>
	/// Google　Analytics処理
	/// </summary>
	void Start()
	{
		Debug.Log("Manager:Start");
		// If no analytics instance exists yet, the assigned prefab is instantiated and the field
		// is pointed at the copy. The screen view is logged on every Start.
		if (GoogleAnalyticsV3.instance == null)
		{
			googleAnalytics = GameObject.Instantiate(googleAnalytics);
		}
		googleAnalytics.LogScreen("kusayakyu2:Main");
		// controlGameMenu has to run first, because it loads month and week, and both the menu
		// choice below and the status texts depend on them.
		controlGameMenu();
		Button.menuAnimationFlg = false;
		// showMenuType is static, so returning from another scene rebuilds whichever menu was
		// open. 10 reopens the team menu; 11 reopens the game menu unless Common.isEntry is true
		// for the week; 9 opens the main menu. In week 1 of month 12, the game menu reopens only
		// when Common.isCheckScouting is false.
		if(showMenuType == 10){
			mainCloseComplete();
			showBackHomeBtn(0.0f);
			showTeamScreen(0.1f);
		}else if(showMenuType == 11 && !isEntry()){
			mainCloseComplete();
			//フリックでは戻れないように対応
			if(month == 12 && week ==1){
				if(!Common.isCheckScouting()){
					showBackHomeBtn(0.0f);
					showGameScreen(0.05f);
				}
			}else{
				showBackHomeBtn(0.0f);
				showGameScreen(0.05f);
			}
		}else if(showMenuType==9){
			showMainScreen(0f);
		}
		// Points are loaded into the fields and shown directly. Later changes go through the
		// animPoint ring and changePointAnimation instead.
		ballPoint=myPrefs.GetInt(ballPointKey,0);
		batPoint=myPrefs.GetInt(batPointKey,0);
		globePoint=myPrefs.GetInt(globePointKey,0);
		stadiumPoint=myPrefs.GetInt(stadiumPointKey,0);
		ballPointTxt.text = ballPoint.ToString();
		batPointTxt.text = batPoint.ToString();
		globePointTxt.text = globePoint.ToString();
		stadiumPointTxt.text = stadiumPoint.ToString();
		setTeamAbility();
		Debug.Log("Start:Missionチェック");
		if(Common.isCheckMissionComp()){
			missionComp.SetActive(true);
		}else{
			missionComp.SetActive(false);
		}
		Debug.Log("Start:Missionチェック終了");
		//リーグランク表示
		LeagueRank.text = myPrefs.GetInt(leagueRankKey,8).ToString() +"部";
		//チーム名表示
		teamNameText.text = DataBaseManager.selectMyTeam()["name"].ToString();
		//月と週で、現在の状況を表示する
		NowStatus.text = Common.getNowStatus(month,week);
		//チームポリシー（方針）表示
		setTeamPolicy(myPrefs.GetInt(teamPolicyKey,8));
		//ポイントレベル
		ballLevel = myPrefs.GetInt(ballLevelKey,1);
		// Levels default to 1 and DeleteItem uses level - 1 as an itemExe index, so a stored level
		// must be at least 1 and no larger than the length of itemExe.
		batLevel = myPrefs.GetInt(batLevelKey,1);
		globeLevel = myPrefs.GetInt(globeLevelKey,1);
		stadiumLevel = myPrefs.GetInt(stadiumLevelKey,1);
		ballLevelTxt.text = setLevel(ballLevel);
		batLevelTxt.text = setLevel(batLevel);
		globeLevelTxt.text = setLevel(globeLevel);
		stadiumLevelTxt.text = setLevel(stadiumLevel);
		Debug.Log("Start:変数初期化完了");
		//最後に終了した時間以降に落ちるべきアイテムをランダムに決め各フィールドへ配置する
		itemManager.lastTimeCheck();
		Debug.Log("Start:終了時間チェック完了");
		// After ItemManager.lastTimeCheck has updated the slots, every slot that has a type but no
		// child object gets its item created; slots that already hold a child are left alone.
		for(int i=0;i<itemArray.Length;i++){
			if(itemArray[i]!=0 && itemPrefabs[i].transform.childCount == 0){
				prepareItems(i,itemArray[i]);
			}
		}
		Debug.Log("Start:アイテム生成完了");
		// At the start of a new season (seasonEndFlg set, month 4, week 1), one ticket is granted
		// as a team bonus. messageNo 2 makes closeMessageWindow refresh stadium points and show
		// any pending scout result, and clearing the flag makes this run once.
		if(seasonEndFlg  && month == 4 && week == 1){
				//メッセージが２回出るのでイベントで付与させ、メッセージはここでだす
			messageNo = 2;
			StartCoroutine(getTicket(myPrefs.GetInt("userNO",0),1,"チーム運営ボーナス",true));
			seasonEndFlg = false;
		}

		//動画報酬基盤のシングルトンを取得
		if(adfuriMovie!=null){
			// Re-registers this scene's object as the video callback target, since the static
			// utility outlives the scene. On the very first load adfuriMovie is still null at this
			// point, and Update does the registration instead.
			adfuriMovie.setMovieRewardSrcObject(gameObject);
		}
		//オートスクロールテキスト処理
		if(!firstRun){
			// Puts the policy button at sibling 23 and the message button at 24 (a later sibling
			// draws on top), then fetches the notice. This is skipped during the first-run
			// tutorial. changeManagerMessage swaps the two indexes.
			policyBtn.transform.SetSiblingIndex(23);
			mainMessageBtn.transform.SetSiblingIndex(24);
			StartCoroutine(getInfo());
		}
		//固まった時の処理復帰方法
		QualitySettings.vSyncCount = 1;
		Application.targetFrameRate = 60;
	}

	/// <summary>
	/// アプリ一時停止時処理（バックしたときに呼ばれる）
	/// </summary>
	/// <param name="isPause">If set to <c>true</c> is pause.</param>
	private void OnApplicationPause(bool isPause)
	{
		// When the app goes to the background, the last pickup time and the slots are saved. When
		// it returns, the slots are reloaded, ItemManager.lastPauseCheck fills them for the time
		// away, and objects are created for filled slots that have none. Slots whose parent object
		// is null are skipped.
		if (isPause)
		{
			Debug.Log("アプリ終了");
			if(lastTime != string.Empty && lastTime != null){
				PlayerPrefs.SetString("lasttime",lastTime);
				Debug.Log("中断時のラスト時間：" + lastTime);
			}
			PlayerPrefsX.SetIntArray(itemArrayKey,itemArray);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("アプリ起動!!!!");
			//最後に保存していた配置アイテムを取得する
			itemArray = PlayerPrefsX.GetIntArray(itemArrayKey,0,9);
			if(itemArray.Length != 9){
				itemArray = new int[9]{1,3,2,1,3,2,1,1,4};
			}
			//最後に終了した時間以降に落ちるべきアイテムをランダムに決め各フィールドへ配置する
			itemManager.lastPauseCheck();
			for(int i=0;i<9;i++){
				if(itemPrefabs[i] == null){//まだプレハブが表示されていない時何もしない
					continue;
				}
				if(itemArray[i] != 0 && itemPrefabs[i].transform.childCount == 0){
					prepareItems(i,itemArray[i]);
				}
			}
		}
	}

	/// <summary>
	/// メインに戻った時の表示関連
	/// </summary>
	public void redispMain(){
		// Brings the nine slot objects in line with itemArray in both directions. A filled slot
		// without an object gets one; for an empty slot that still holds objects, each child is
		// passed to the parent's moveItem handler.
		for(int i=0;i<9;i++){
			if(itemArray[i] !=0 && itemPrefabs[i].transform.childCount == 0){
				prepareItems(i,itemArray[i]);
			}
			if(itemArray[i] == 0 && itemPrefabs[i].transform.childCount > 0){
				foreach (Transform child in itemPrefabs[i].transform) {
					itemPrefabs[i].SendMessage("moveItem", child.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// アプリ終了時処理
	/// </summary>
	void OnDestroy(){
		// Stops any running iTweens, then saves the same last time and slot array as a pause does.
		if(iTween.Count() > 0){
			iTween.Stop();
		}
		if(lastTime != string.Empty && lastTime != null){
			PlayerPrefs.SetString("lasttime",lastTime);
			Debug.Log("終了時のラスト時間：" + lastTime);
		}
		//最後に起動していた状態の保存
		PlayerPrefsX.SetIntArray(itemArrayKey, itemArray);
		PlayerPrefs.Save();//データセーブ
	}

	/// <summary>
	/// Manager：初期化用フラグが立っていない場合初期化処理の実行、
	/// </summary>
	void Update()
	{
		// initialized is static, so this block runs only in the first Update after launch. It
		// finds the movie reward utility object by name and registers this object with it; later
		// scenes re-register in Start.
		if (!initialized)
		{
			initialized = true;
			Debug.Log("インスタンス化");
			GameObject objectAccessor = GameObject.Find("AdfurikunMovieRewardUtility");
			adfuriMovie = objectAccessor.transform.GetComponent<AdfurikunMovieRewardUtility>();
			movieReadyFlg = false;
			adfuriMovie.setMovieRewardSrcObject(gameObject);
			Debug.Log("初期化");
		}

		switch (sceneState)
		{
		case SCENE_STATE.MAIN:
			break;
		case SCENE_STATE.QUIT_WAIT:
			sceneState = SCENE_STATE.QUIT;
			break;
		case SCENE_STATE.QUIT:
			sceneState = SCENE_STATE.END;
			Application.Quit();//アプリケーションの終了
			break;
		case SCENE_STATE.END:
			break;
		}
		//シーズン１５以上のスカウト後処理 12/31->1/1
		if(showMenuType == 11 && month == 12 && week == 1 && scoutEndFlg){
			Debug.Log("スカウト終了時");
			Common.nextWeek(month,week,false);
			Common.nextSeason(talkWindw);
			eventAnalytics();
			scoutEndFlg = false;
		}
		//起動時のチュートリアルボーナスのメッセージを表示する処理
		if(!bonusCheckFlg){
			bonusCheckFlg = true;
			int ballBonus = myPrefs.GetInt("ballBonus",0);
			int batBonus = myPrefs.GetInt("batBonus",0);
			int globeBonus = myPrefs.GetInt("globeBonus",0);
			int stadiumBonus = myPrefs.GetInt("stadiumBonus",0);
			int resultBonus=myPrefs.GetInt("resultBonus",0);
			if(ballBonus!=0 || batBonus!=0 || globeBonus!=0 || stadiumBonus!=0 || resultBonus!=0){
				messageNo = 1;
				string bonus="試合ボーナスポイントを獲得しました。";
				if(resultBonus!=0){
					bonus="試合ボーナス・大会ボーナスを獲得しました。";
				}
				MessageController.AddAction(()=>
					{
						MessageController.SetText("＊Information＊", bonus, true,0);
					}
				);
				// Step 18 is saved as 19 here, while the in-memory step stays 18 so that
				// closeMessageWindow still shows tutorial text 9.
				if(Tutorial.tutorialNo == 18){
					PlayerPrefs.SetInt("tutorialNo",19);
					PlayerPrefs.Save();
				}
				myPrefs.SetInt(ballPointKey,ballPoint+ballBonus+resultBonus);
				myPrefs.SetInt(batPointKey,batPoint+batBonus+resultBonus);
				myPrefs.SetInt(globePointKey,globePoint+globeBonus+resultBonus);
				myPrefs.SetInt(stadiumPointKey,stadiumPoint+stadiumBonus+resultBonus);
				myPrefs.SetInt("ballBonus",0);
				myPrefs.SetInt("batBonus",0);
				myPrefs.SetInt("globeBonus",0);
				myPrefs.SetInt("stadiumBonus",0);
				myPrefs.SetInt("resultBonus",0);
				PlayerPrefs.Save();
			}
		}
		//ダブルクリックによる反応を防ぐ処理をするためのフラグの中身確認
		if (Input.GetMouseButtonDown(0) == true){
			isDrag = true;
		}else if (Input.GetMouseButtonUp(0) == true){
			isDrag = false;
		}
	}

	/// <summary>
	/// シーズンの取得
	/// </summary>
	/// <param name="season">Season.</param>
	private void setAnalytics(int season){
		googleAnalytics.LogEvent("シーズン", "到達", season.ToString() +"季",1);
	}

	/// <summary>
	/// イベントの取得
	/// </summary>
	public void eventAnalytics(){

		// Seasons up to 15 are each logged. Beyond that, only 20, 25, each multiple of 10 from 30
		// to 150 and each multiple of 50 from 200 to 500 are sent; any other season sends nothing.
		int season = myPrefs.GetInt(seasonKey,1);
		if(season <= 14){
			setAnalytics(season);
		}else if(season == 15){
			setAnalytics(season);
		}else if(season == 20){
			setAnalytics(season);
		}else if(season == 25){
			setAnalytics(season);
		}else if(season == 30){
			setAnalytics(season);
		}else if(season == 40){
			setAnalytics(season);
		}else if(season == 50){
			setAnalytics(season);
		}else if(season == 60){
			setAnalytics(season);
		}else if(season == 70){
			setAnalytics(season);
		}else if(season == 80){
			setAnalytics(season);
		}else if(season == 90){
			setAnalytics(season);
		}else if(season == 100){
			setAnalytics(season);
		}else if(season == 110){
			setAnalytics(season);
		}else if(season == 120){
			setAnalytics(season);
		}else if(season == 130){
			setAnalytics(season);
		}else if(season == 140){
			setAnalytics(season);
		}else if(season == 150){
			setAnalytics(season);
		}else if(season == 200){
			setAnalytics(season);
		}else if(season == 250){
			setAnalytics(season);
		}else if(season == 300){
			setAnalytics(season);
		}else if(season == 350){
			setAnalytics(season);
		}else if(season == 400){
			setAnalytics(season);
		}else if(season == 450){
			setAnalytics(season);
		}else if(season == 500){
			setAnalytics(season);
		}
	}

	/// <summary>
	/// シェア用メッセージ設定
	/// </summary>
	/// <param name="type">Type.</param>
	public void share(int type)
	{
		// Type 1 only queues a notice. Closing that notice (messageNo 5) runs startShare(1), which
		// copies the text to the clipboard before sharing. Any other type shares at once, without
		// copying.
		if(type==1){
			messageNo = 5;
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊information＊", "シェア用定型文をクリップボードにコピーしました。\nペーストしてお使い下さい。",true,0);
				}
			);
		}else{
			StartCoroutine(startShare(type));
		}
	}

	/// <summary>
	/// ファイル実処理用
	/// </summary>
	/// <param name="type">Type.</param>
	private IEnumerator startShare(int type){
		// snsPnl is hidden while the screenshot is taken and shown again after a 0.1 s wait, which
		// keeps the share panel out of the image that is shared from imagePath.
		snsPnl.SetActive(false);
		Application.CaptureScreenshot("image.png");
		yield return new WaitForSeconds(0.1f);
		snsPnl.SetActive(true);
		string body = "草野球チームを作ったよ。 #草野球チームを作ろうL ";
		// The saved user ID, when present, is appended to the text along with an invitation for
		// opponents.
		string userID = myPrefs.GetString("userID",string.Empty);
		if(userID!=string.Empty){
			body = body + "\n対戦相手募集中！(ID:"+ userID + ")";
		}
		// ソーシャルライブラリで呼び出す（プラグインから呼び出しております）
		if(type==1){
			//テキストを共有メモリに登録
			GUIUtility.systemCopyBuffer = body;
		}	
		SocialConnector.Share(body, "http://app.example/kusayakyu2", imagePath);
	}

	/// <summary>
	/// メインメニュー表示の処理（メインメッセージ・指南役メッセージの順番の入れ替え）
	/// </summary>
	public void changeManagerMessage(){
		// Swaps sibling indexes 23 and 24 to toggle which button is drawn on top. When the policy
		// button moves above the message button, managerInfo reports a new notice if the server's
		// infoNo is greater than the last read number, and otherwise shows the manager's message
		// 7.
		if(policyBtn.transform.GetSiblingIndex() < mainMessageBtn.transform.GetSiblingIndex()){
			policyBtn.transform.SetSiblingIndex(24);
			mainMessageBtn.transform.SetSiblingIndex(23);
			//未読チェック
			if(infoNo > PlayerPrefs.GetInt("infoNo",0)){
				managerInfo.text = "お知らせがあるよ！\nここをタップしてね！";
			}else{
				managerInfo.text = Common.setManagerMessage(myManager,7);
			}
		}else{
			policyBtn.transform.SetSiblingIndex(23);
			mainMessageBtn.transform.SetSiblingIndex(24);
		}
	}

	/// <summary>
	/// 試合日程の情報ボタン制御
	/// </summary>
	/// <param name="flg">true：表示　false：非表示</param>
	public void controlScheduleWindow(bool flg){
		scheduleWindow.SetActive(flg);
	}

	/// <summary>
	/// ゲームボタンの制御（エントの表示、練習試合などの制御）
	/// </summary>
	private void controlGameMenu(){
		//エントリー制御
		month = myPrefs.GetInt(monthKey,4);
		week = myPrefs.GetInt(weekKey,1);
		// Tournament weeks show the entry button: month 4 shows spring, 7 the summer tournament
		// with its point panel, 10 autumn, and any other tournament month the promotion and
		// relegation match. For that match, rankUpDown 1 or 2 chooses the caption; any other value
		// leaves the caption empty and sets noGameFlg, which shuntingSimulation reports and
		// loading type 2 acts on.
		schedule = SystemParameter.schedule(month,week);
		//大会日程の場合、エントリーボタンを表示
		if(schedule[0] == 1){
			//春夏秋
			if(month == 4){
				entryImg.sprite = spring;
				entrySubText.text = "エントリー";
				entryPointPnl.SetActive(false);
			}else if(month == 7){
				entryImg.sprite = tournament;
				entrySubText.text = "エントリー";
				entryPointPnl.SetActive(true);
			}else if(month == 10){
				entryImg.sprite = fall;
				entrySubText.text = "エントリー";
				entryPointPnl.SetActive(false);
			}else{
				entryImg.sprite = shunting;
				string subString = string.Empty;
				int rankUpDown = myPrefs.GetInt("rankUpDown",0);
				if(rankUpDown == 1){
					subString = "勝てば昇格";
				}else if(rankUpDown == 2){
					subString = "負けると降格";
				}else{
					noGameFlg = true;
				}
				entrySubText.text = subString;
				entryPointPnl.SetActive(false);
			}
		}else{
			//大会日程でない場合、エントリーボタンを無効化
			entryBtn.interactable = false;
			// In weeks without a tournament, entry is grayed out and disabled. The practice, trip
			// and scout buttons below are only ever disabled by this method, never re-enabled.
			entryBtn.image.color = Color.gray;
			entrySubText.color = Color.gray;
			entryImg.sprite = nothing;
			entryImg.color = Color.gray;
			entrySubText.text = string.Empty;
			entryPointPnl.SetActive(false);
		}

		//練習試合ができない場合、練習試合ボタンを無効化
		if(schedule[3] != 1){
			practiceBtn.interactable = false;
			practiceBtn.image.color = Color.gray;
			practiceImg.color = Color.gray;
			practiceText2.color = Color.gray;
		}
		//慰安旅行ができない場合、慰安旅行ボタンを無効化
		if(schedule[2] != 1){
			drinkBtn.interactable = false;
			drinkBtn.image.color = Color.gray;
			drinkImg.color = Color.gray;
			drinkText2.color = Color.gray;
		}
		//スカウトができない場合、スカウトボタンを無効化
		if(schedule[4] != 1){
			scoutBtn.interactable = false;
			scoutBtn.image.color = Color.gray;
			scoutImg.color = Color.gray;
		}
	}

	/// <summary>
	///入れ替え戦による、練習試合の強制実施
	/// </summary>
	public bool shuntingSimulation(){
		if(noGameFlg){
			return true;
		}
		return false;
	}

	/// <summary>
	/// 各情報の表示（季節、月、週、各ステータスのランク画像等）
	/// </summary>
	private void setTeamAbility(){
		// If Common.calcSummaryTeamStatus returns null, an error notice is queued and all five
		// abilities are drawn as 1.
		SeasonText.text = myPrefs.GetInt(seasonKey,1).ToString();
		int []tmpStatus = Common.calcSummaryTeamStatus(DataBaseManager.selectPlayer());
		if(tmpStatus == null){
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊information＊", "原因不明ですがチームデータの取得に失敗しました。\nサポートに連絡してください。",false,1);
				}
			);
			tmpStatus = new int[5]{1,1,1,1,1};
		}
		MonthText.text = month.ToString();
		//投手
		pitcher.sprite = Common.getTeamAbilitySprite(tmpStatus[0]);
		//打者
		batter.sprite = Common.getTeamAbilitySprite(tmpStatus[1]);
		//守備
		defense.sprite = Common.getTeamAbilitySprite(tmpStatus[2]);
		//走塁
		run.sprite = Common.getTeamAbilitySprite(tmpStatus[3]);
		//連携
		coop.sprite = Common.getTeamAbilitySprite(tmpStatus[4]);
		//平均値算出
		int valueAllAvg = Mathf.CeilToInt((tmpStatus[0]+tmpStatus[1]+tmpStatus[2]+tmpStatus[3]+tmpStatus[4])/5f);
		// Averages round up. Abilities 3,4,5,2,1 give ceil(15/5) = 3 overall and ceil(12/3) = 4
		// for pitching, batting and defense; 3,4,4 in the first three gives ceil(11/3) = 4. A new
		// high in either average is saved and sent to analytics.
		int valueAbilityAvg = Mathf.CeilToInt((tmpStatus[0]+tmpStatus[1]+tmpStatus[2])/3f);
		//最高総合記録チェック、<平均値算出のため%5>
		if(valueAllAvg > myPrefs.GetInt("teamAVGRank",0)){
			myPrefs.SetInt("teamAVGRank",valueAllAvg);
			PlayerPrefs.Save();
			googleAnalytics.LogEvent("チームステータス", "総合力", Common.getRankString(valueAllAvg), 1);
		}
		WeekText.text = week.ToString();
		//最高攻撃記録チェック、<平均値算出のため%3>
		if(valueAbilityAvg > myPrefs.GetInt("team3AbilityRank",0)){
			myPrefs.SetInt("team3AbilityRank",valueAbilityAvg);
			PlayerPrefs.Save();
			googleAnalytics.LogEvent("チームステータス", "技術力", Common.getRankString(valueAbilityAvg), 1);
		}
	}

	/// <summary>
	/// チーム方針設定
	/// </summary>
	/// <param name="type">Type.</param>
	private void setTeamPolicy(int type){
		policyType = type;
		string pol = string.Empty;
		// Types 5 to 8 have captions. Any other value is still stored in policyType but shows an
		// empty caption. Start passes the saved policy, which defaults to 8.
		switch(type){
		case 5:
			pol = "バランスを重視した野球";
			break;
		case 6:
			pol = "攻撃重視の打ち勝つ野球";
			break;
		case 7:
			pol = "守備重視の守り勝つ野球";
			break;
		case 8:
			pol = "野球を楽しもう！";
			break;
		}
		teamPolicy.text = pol;
	}

	/// <summary>
	/// 最近のゲーム状況
	/// </summary>
	public void showInfoWindow(){
		// Opening the notice marks it as read by saving the current infoNo, which getInfo and
		// changeManagerMessage compare against.
		PlayerPrefs.SetInt("infoNo",infoNo);
		PlayerPrefs.Save();
		infoWindow.SetActive(true);
	}

	/// <summary>
	/// 最近のゲーム状況
	/// </summary>
	public void closeInfoWindow(){
		infoWindow.SetActive(false);
	}

	/// <summary>
	/// インフォメーション取得
	/// </summary>
	private IEnumerator getInfo(){
		// The server list is read in order, and each entry overwrites infoMain, infoNo and
		// movieEvent, so the last entry wins. After a failed request, movieEvent stays 1 and
		// infoNo stays 0, so no new notice is reported.
		WWWForm form = new WWWForm();
		form.AddField("", "");
		WWW www = new WWW(info_url,form);
		yield return www;
		Debug.Log(www.text);
		if( www.error != null ){
			Debug.Log("getInfo Error!");
		}else{
			Debug.Log("getInfo Success");
			var jsonList = Json.Deserialize( www.text ) as IList;
			foreach( IDictionary param in jsonList ){
			
				infoMain.GetText(param["message"].ToString());
				infoNo = int.Parse(param["no"].ToString());
				movieEvent = int.Parse(param["movieEvent"].ToString());
				if(movieEvent >1){
					bonusDoubleText.text = "ボーナス"+movieEvent.ToString()+"倍";
				}
				//未読チェック
				if(infoNo > PlayerPrefs.GetInt("infoNo",0)){
					managerInfo.text = "お知らせがあるよ！\nここをタップしてね！";
				}else{
					managerInfo.text = "私をタップするとチーム方針を変更できるよ。";
				}
			}
		}
	}

	/// <summary>
	/// エントリー判定
	/// </summary>
	public bool isEntry(){
		return Common.isEntry(month,week);
	}

	/// <summary>
	/// マウスオブジェクト取得
	/// </summary>
	/// <param name="obj">Object.</param>
	public void getTapObjectWithDown(GameObject obj)
	{
		isDrag = true;
		getTapObject(obj);
	}

	/// <summary>
	/// マウスオブジェクト取得
	/// </summary>
	/// <param name="obj">Object.</param>
	public void getTapObject(GameObject obj)
	{
		// Item objects have "item" in their name and end with their 1-based slot digit, so "item3"
		// clears itemArray[2]. Only one trailing character is read, which is enough for the nine
		// slots. A slot that is already 0 is ignored, so tapping again cannot collect twice, and
		// the pickup time goes to lastTime to be saved later.
		if(!isDrag){
			return;
		}
	
		string tmpString = obj.name;
		if(tmpString.IndexOf("item")>=0){
			int itemIndex = int.Parse(Common.SubstringRight(tmpString,1));
			if(itemArray.Length >0){
				if(itemArray[itemIndex-1] != 0){
					itemArray[itemIndex-1] = 0;
					DeleteItem(obj);
					lastTime = System.DateTime.Now.ToString();
				}
			}else{
				Debug.Log("itemManager.itemArrayがないよ！");
			}
		}
	}

	/// <summary>
	/// アイテム削除、
	/// </summary>
	/// <param name="obj">Object.通常プレハブだが、チュートリアルではアニメーション追加しているため</param>
	private void DeleteItem(GameObject obj){
			// Each child's type picks the track: 1 ball, 2 bat, 3 globe, anything else stadium.
			// The gain is the itemExe entry at that track's level minus 1, so ball level 3 adds
			// itemExe[2]. The new total is saved at once and written to animPoint[upCount] for
			// changePoint to animate later.
			AudioManager.Instance.PlaySE("getPoint");

		foreach (Transform child in obj.transform) {
			GameObject childObj = child.gameObject;
			int type = Common.getItemType(childObj);
			if(type == 1){
				ballPoint = ballPoint + itemExe[ballLevel-1];
				animPoint[upCount] = ballPoint;
				Common.savePoint(type,ballPoint);
			}else if(type == 2){
				batPoint = batPoint + itemExe[batLevel-1];
				animPoint[upCount] = batPoint;
				Common.savePoint(type,batPoint);
			}else if(type == 3){
				globePoint = globePoint + itemExe[globeLevel-1];
				animPoint[upCount] = globePoint;
				Common.savePoint(type,globePoint);
			}else{
				stadiumPoint = stadiumPoint + itemExe[stadiumLevel-1];
				animPoint[upCount] = stadiumPoint;
				Common.savePoint(type,stadiumPoint);
			}

			//親オブジェクトからのメッセージで、削除処理(Destroyメソッド)実行
			obj.SendMessage("moveItem", childObj);
			//チュートリアル用
			if(itemGetCount >=0 && Tutorial.tutorialNo == 2){
				// Counting for tutorial step 2. The hand hides after the third pickup, and from
				// the ninth pickup on, with stadiumPoint at least 2, delayTutorial is started.
				itemGetCount++;
				if(itemGetCount > 2){
					hand.SetActive(false);
				}
			}
			if(itemGetCount >=9 && Tutorial.tutorialNo == 2 && stadiumPoint >=2){
				StartCoroutine("delayTutorial");
			}
		}
		// upCount advances once per call and wraps after 8, matching the nine animPoint entries.
		// If the object has several children, only the last child's total stays in the entry.
		// changePoint has to be called once per pickup, in the same order, for animCount to stay
		// in step.
		upCount++;
		if(upCount > 8){
			upCount = 0;
		}
	}

	/// <summary>
	/// 各ポイントの値変更のアニメーション準備
	/// </summary>
	/// <param name="type">Type.</param>
	public void changePoint(int type)
	{
		// Takes the next animPoint entry as the target and the number currently displayed as the
		// start, then advances animCount through the same 0 to 8 cycle that upCount uses. The
		// decision sound plays only when the value goes up.
		int fromValue;
		int toValue;
		if(type == 1){
			fromValue = int.Parse(ballPointTxt.text);
			toValue = animPoint[animCount];
		}else if(type == 2){
			fromValue = int.Parse(batPointTxt.text);
			toValue = animPoint[animCount];
		}else if(type == 3){
			fromValue = int.Parse(globePointTxt.text);
			toValue = animPoint[animCount];
		}else{
			fromValue = int.Parse(stadiumPointTxt.text);
			toValue = animPoint[animCount];
		}
		animCount++;
		if(animCount>8) animCount = 0;
		if(fromValue < toValue){
			AudioManager.Instance.PlaySE("decision");
		}
		changePointAnimation(type,fromValue,toValue);
	}

	/// <summary>
	/// アイテムのレベル変更時の値変更
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="level">Level.</param>
	public void changeItemLevel(int type,int level){
		// Updates both the label and the level that DeleteItem uses as an itemExe index; types
		// outside 1 to 4 are ignored.
		switch(type){
		case 1:
			ballLevelTxt.text = setLevel(level);
			ballLevel = level;
			break;
		case 2:
			batLevelTxt.text = setLevel(level);
			batLevel = level;
			break;
		case 3:
			globeLevelTxt.text = setLevel(level);
			globeLevel = level;
			break;
		case 4:
			stadiumLevelTxt.text = setLevel(level);
			stadiumLevel = level;
			break;
		}
	}

	/// <summary>
	/// アイテムレベル名取得
	/// </summary>
	/// <returns>The level string.</returns>
	/// <param name="level">Level.</param>
	private string setLevel(int level){
		// Level 30 is shown as MAX, so 30 gives Lv:MAX and 12 gives Lv:12.
		if(level==30){
			return "Lv:MAX";
		}
		return "Lv:"+level.ToString();
	}

	/// <summary>
	/// チュートリアル用
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="value">Value.</param>
	public void changePoint(int type,int value)
	{
		// Overwrites only the in-memory point, with no save and no redraw; closeMessageWindow
		// pairs it with changePointAnimation to update the display.
		switch(type){
		case 1:
			ballPoint = value; 
			break;
		case 2:
			batPoint = value; 
			break;
		case 3:
			globePoint = value; 
			break;
		case 4:
			stadiumPoint = value; 
			break;
		}
	}
	/// <summary>
	/// ボールポイント値変更
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="fromValue">From value.</param>
	/// <param name="toValue">To value.</param>
	public void changePointAnimation(int type,int fromValue,int toValue)
	{
		switch(type){
		case 1:
		// iTween.ValueTo moves between the two integers over 0.6 s and sends each step to the
		// named onupdate method on this object, which is how the private ValueChange methods are
		// reached. The oncomplete name is sent the same way when the tween ends.
		iTween.ValueTo(gameObject, iTween.Hash("from", fromValue, "to", toValue, "time", 0.6f, "onupdate", "ballValueChange", "oncomplete", "ballValueComp"));
			break;
		case 2:
			iTween.ValueTo(gameObject, iTween.Hash("from", fromValue, "to", toValue, "time", 0.6f, "onupdate", "batValueChange", "oncomplete", "batValueComp"));
			break;
		case 3:
			iTween.ValueTo(gameObject, iTween.Hash("from", fromValue, "to", toValue, "time", 0.6f, "onupdate", "globeValueChange", "oncomplete", "globeValueComp"));
			break;
		case 4:
			iTween.ValueTo(gameObject, iTween.Hash("from", fromValue, "to", toValue, "time", 0.6f, "onupdate", "stadiumValueChange", "oncomplete", "stadiumValueComp"));
			break;
		}
	}

	/// <summary>
	/// ボールポイント実施値変更
	/// </summary>
	/// <param name="value">Value.</param>
	private void ballValueChange(int value){
		ballPointTxt.text = value.ToString();
	}

	/// <summary>
	/// バットポイント実施値変更
	/// </summary>
	/// <param name="value">Value.</param>
	private void batValueChange(int value){
		batPointTxt.text = value.ToString();
	}

	/// <summary>
	/// グローブポイント実施値変更
	/// </summary>
	/// <param name="value">Value.</param>
	private void globeValueChange(int value){
		globePointTxt.text = value.ToString();
	}

	/// <summary>
	/// スタジアムポイント実施値変更
	/// </summary>
	/// <param name="value">Value.</param>
	private void stadiumValueChange(int value){
		stadiumPointTxt.text = value.ToString();
	}

	/// <summary>
	/// アイテム配置
	/// </summary>
	/// <param name="i">アイテムを配置する枠</param>
	/// <param name="type">表示タイプ</param>
	public void prepareItems(int i,int type){
		if(type==0){
			type = itemManager.getItemType();
		}
		itemArray[i] = type;
		GameObject tmpPrefab = ChoosePrefab(type);
		//親オブジェクトの位置を取得
		Vector3 parentCenter = itemPrefabs[i].transform.position;
		//生成時の回転率設定、アイテム配置
		GameObject newPrefab = (GameObject)Instantiate( tmpPrefab, parentCenter, tmpPrefab.transform.rotation);
		newPrefab.name = tmpPrefab.name;
	
		//親子付け
		newPrefab.transform.SetParent (itemPrefabs [i].transform, true);
		//親に対するポジション調整
		newPrefab.transform.localPosition = new Vector3(0, 0, 0);
		newPrefab.transform.localScale = new Vector3(1,1,1);
		//初回時にアイテムが出てくるアニメーションをつける
		if(showMenuType == 9){
			iTween.ScaleFrom(itemPrefabs [i], iTween.Hash("x", 0.1f,"y",0.1f, "time", 0.5f));
		}
		lastTime = System.DateTime.Now.ToString();
	}

	/// <summary>
	/// プレハブを取得
	/// </summary>
	/// <returns>The prefab.</returns>
	/// <param name="type">Type.</param>
	private GameObject ChoosePrefab(int type) {
		if(type == 1){
			return ballPrefab;
		}else if(type == 2){
			return batPrefab;
		}else if(type == 3){
			return globePrefab;
		}else if(type == 4){
			return stadiumPrefab;
		}
		return null;
	}

	/// <summary>
	/// メッセージを閉じた後に、リロード処理を必ず実行させる。（addActionのポイントより）
	/// </summary>
	public void closeMessageWindow(){

		// The follow-up depends on messageNo, which was set when the message was queued. For 1
		// (match bonus), all four counters animate to their saved values, tutorial step 18
		// continues, and then either a pending victory bonus is claimed or, when online, the login
		// bonus check starts.
		if(messageNo == 1){
			int tmpPoint = myPrefs.GetInt(ballPointKey,0);
			changePoint(1,tmpPoint);
			changePointAnimation(1,int.Parse(ballPointTxt.text),tmpPoint);
			tmpPoint = myPrefs.GetInt(batPointKey,0);
			changePoint(2,tmpPoint);
			changePointAnimation(2,int.Parse(batPointTxt.text),tmpPoint);
			tmpPoint = myPrefs.GetInt(globePointKey,0);
			changePoint(3,tmpPoint);
			changePointAnimation(3,int.Parse(globePointTxt.text),tmpPoint);
			tmpPoint = myPrefs.GetInt(stadiumPointKey,0);
			changePoint(4,tmpPoint);
			changePointAnimation(4,int.Parse(stadiumPointTxt.text),tmpPoint);
			Button.menuAnimationFlg=false;
			if(Tutorial.tutorialNo == 18){
				iTween.ScaleTo(managerPnl,iTween.Hash("x",0,"y",0.5f,"time",0.01f));
				policyBtn.gameObject.SetActive(false);
				tutorial.SetText(9);
				tutorial.gameObject.SetActive(true);
			}
			if(myPrefs.GetInt("victoryBonus",0) == 1){
				StartCoroutine(getTicket(myPrefs.GetInt("userNO",0),2,"優勝ボーナス",true));
			}else if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				Debug.Log("ネットワークには到達不可");
			}else{
				int loginDay = myPrefs.GetInt("loginDay",0);
				StartCoroutine(getDate(loginDay));
			}
		}else if(messageNo == 2){
			// For 2 (season bonus), messageNo is set to 99 first, so closing the scout report
			// queued here falls through to the empty branch. The scout result is shown once and
			// then cleared.
			messageNo = 99;
			int tmpPoint = myPrefs.GetInt(stadiumPointKey,0);
			changePoint(4,tmpPoint);
			changePointAnimation(4,int.Parse(stadiumPointTxt.text),tmpPoint);
			if(Scout.scoutResultKbn == 1){
				MessageController.AddAction(()=>
					{
						MessageController.SetText("＊スカウトレポート＊", "チームに" + Scout.scoutPlayerName + "が加わりました。", true,0);
					}
				);
			}else if(Scout.scoutResultKbn == 2){
				MessageController.AddAction(()=>
					{
						MessageController.SetText("＊スカウトレポート＊", Scout.scoutPlayerName + "のスカウトに失敗しました。", true,1);
					}
				);
			}
			Scout.scoutResultKbn = 0;
		}else if(messageNo == 3){
			// For 3 (login bonus), Update's bonus check is re-armed, so a stadiumBonus stored by
			// getTicket after a network error is added and announced.
			bonusCheckFlg = false;
			int tmpPoint = myPrefs.GetInt(stadiumPointKey,0);
			changePoint(4,tmpPoint);
			changePointAnimation(4,int.Parse(stadiumPointTxt.text),tmpPoint);
		}else if(messageNo == 4){
			// For 4 (video reward), the stadium counter animates to the saved total.
			int tmpPoint = myPrefs.GetInt(stadiumPointKey,0);
			changePoint(4,tmpPoint);
			changePointAnimation(4,int.Parse(stadiumPointTxt.text),tmpPoint);
			Button.menuAnimationFlg = false;
		}else if(messageNo == 5){
			StartCoroutine(startShare(1));
		}else{
		}
	}

	/// <summary>
	/// ログインボーナスの取得
	/// </summary>
	/// <returns>エラーチェック用のコルーチン</returns>
	/// <param name="userNO">ユーザー番号.</param>
	/// <param name="ticket">チケット枚数</param>
	/// <param name="title">Title.</param>
	/// <param name="messageEndFlg">メッセージ終了時のフラグ</param>
	private IEnumerator getTicket(int userNO,int ticket,string title,bool messageEndFlg){
		// There are three outcomes. With no user number (0), ticket*50 stadium points are added
		// directly; if the server update fails, the same amount goes to stadiumBonus for Update to
		// add later; on success, the tickets are granted on the server. Every path clears
		// victoryBonus. For example, ticket 2 with no user number adds 100 points.
		if(userNO == 0){
			yield return null;
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊" + title + "＊", "スタジアムPを" + (ticket*50).ToString() +"P受け取りました。",messageEndFlg,0);
				}
			);
			int tmpPoint = myPrefs.GetInt("stadiumPoint",0);
			myPrefs.SetInt("stadiumPoint",tmpPoint+ticket*50);
			myPrefs.SetInt("victoryBonus",0);
			PlayerPrefs.Save();
			yield break;
		}
		WWWForm form = new WWWForm();
		form.AddField("no", userNO);
		form.AddField("ticket", ticket);
		WWW www = new WWW("http://api.example/kusayakyu2/upd_userTicket.php",form);
		yield return www;
		if( www.error != null ){
			Debug.Log("upd Error!");
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊" + title + "＊", "スタジアムPを" + (ticket*50).ToString() +"P受け取りました。",messageEndFlg,0);
				}
			);
			int tmpPoint = myPrefs.GetInt("stadiumBonus",0);
			myPrefs.SetInt("stadiumBonus",tmpPoint+ticket*50);
			myPrefs.SetInt("victoryBonus",0);
			PlayerPrefs.Save();
		}else{
			Debug.Log("upd Success");
			MessageController.AddAction(()=>
				{
					MessageController.SetText("＊" + title + "＊", "試合チケットを" + ticket.ToString() +"枚受け取りました。",messageEndFlg,0);
				}
			);
			myPrefs.SetInt("victoryBonus",0);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// 日付の取得１時以降でログインした場合はボーナス付与機能
	/// </summary>
	/// <returns>エラーチェック用のコルーチン</returns>
	/// <param name="lastLoginDay">最終ログイン日</param>
	private IEnumerator getDate(int lastLoginDay){
		WWWForm form = new WWWForm();
		form.AddField("", "");
		WWW www = new WWW("http://api.example/kusayakyu2/get_date.php",form);
		yield return www;
		if( www.error != null ){
			Debug.Log("date Error!");
		}else{
			Debug.Log("date Success");
			var jsonList = Json.Deserialize( www.text ) as IList;

			foreach( IDictionary param in jsonList ){
			
				// A server day that differs from the saved loginDay (outside the first run) starts
				// a new day. versusNo and movieTime are removed, which makes the video available
				// again, the day is saved, and one ticket is granted with messageNo 3.
				// bonusCheckFlg is set so that Update does not check bonuses until that message
				// closes.
				int nowDay = int.Parse(param["nowDay"].ToString());
				//１：次の日に来たらボーナス付与＋今日の日付をセットする
				if(lastLoginDay != nowDay && !firstRun){
					myPrefs.DeleteKey("versusNo");
					//動画のタイマーキー削除
					PlayerPrefs.DeleteKey("movieTime");
					myPrefs.SetInt("loginDay",nowDay);
					PlayerPrefs.Save();
					bonusCheckFlg = true;
					messageNo = 3;
					StartCoroutine(getTicket(myPrefs.GetInt("userNO",0),1,"ログインボーナス",true));
				}
			}
		}
	}

	/// <summary>
	/// メインメニュー画面表示：指示者ボタン・ポイントボタンの表示、
	/// </summary>
	/// <param name="delay">Delay.</param>
	public void showMainScreen(float delay){
		// Tutorial step 27 locks the lower buttons. With delay 0 the objects are only activated
		// and mainOpenComplete runs at once. Otherwise each object scales to 1 after the delay and
		// snsPnl's tween calls mainOpenComplete, while the item slots always scale after a fixed
		// 0.4 s rather than the given delay.
		showMenuType = 9;
		if(Tutorial.tutorialNo == 27){
			teamBtn.interactable = false;
			gameBtn.interactable = false;
			versusBtn.interactable = false;
			settingBtn.interactable = false;
			bonusBtn.interactable = false;
		}
		AudioManager.Instance.PlayBGM("mainBGM",1.5f);
		Button.menuAnimationFlg = true;
		baseBackground.SetActive(true);
		if(Tutorial.tutorialNo != 1){
			policyBtn.gameObject.SetActive(true);
			mainMessageBtn.gameObject.SetActive(true);
		}
		ballBtn.gameObject.SetActive(true);
		batBtn.gameObject.SetActive(true);
		globeBtn.gameObject.SetActive(true);
		stadiumBtn.gameObject.SetActive(true);
		scheduleBtn.gameObject.SetActive(true);
		missionBtn.gameObject.SetActive(true);
		if(Tutorial.tutorialNo != 1){
			managerPnl.SetActive(true);
		}
		snsPnl.SetActive(true);
		for(int i=0;i<9;i++){
			itemPrefabs[i].SetActive(true);
			//アイテムのスケールを1に戻す
			foreach (Transform child in itemPrefabs[i].transform) {
				child.localScale = new Vector3(1,1,1);
			}
		}
		if(delay==0f){
			Button.menuAnimationFlg = false;
			mainOpenComplete();
		}else{
			iTween.ScaleTo(baseBackground,iTween.Hash("x",1,"y",1,"time",0.3f,"delay",delay));

			iTween.ScaleTo(policyBtn.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
			iTween.ScaleTo(mainMessageBtn.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
		

			iTween.ScaleTo(ballBtn.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
			iTween.ScaleTo(batBtn.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
			iTween.ScaleTo(globeBtn.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
			iTween.ScaleTo(stadiumBtn.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
			iTween.ScaleTo(scheduleBtn.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
			iTween.ScaleTo(missionBtn.gameObject,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
			iTween.ScaleTo(managerPnl,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay));
			iTween.ScaleTo(snsPnl,iTween.Hash("x",1,"y",1,"time",0.5f,"delay",delay,"oncomplete","mainOpenComplete","oncompletetarget",gameObject));
			for(int i=0;i<9;i++){
				iTween.ScaleTo(itemPrefabs[i],iTween.Hash("x",1,"y",1,"time",0.5f,"delay",0.4f));
			}
		}
	}

	/// <summary>
	/// メインメニュー画面オープン完了時の処理（初回対策画面のチュートリアル実行）
	/// </summary>
	private void mainOpenComplete(){
		// At step 27, hides the menu and shows tutorial text 13.
		if(Tutorial.tutorialNo == 27){
			iTween.ScaleTo(managerPnl,iTween.Hash("x",0,"y",0.5f,"time",0.01f));
			policyBtn.gameObject.SetActive(false);
			tutorial.SetText(13);
			tutorial.gameObject.SetActive(true);
			hand.SetActive(false);
		}
	}

	/// <summary>
	/// メインメニュー表示（管理者・ポイントボタンの非表示）
	/// </summary>
	public void hiddenMainScreen(){
		// Every menu object scales to zero. The completion hook is on stadiumBtn's 0.5 s tween,
		// which is among the longest, so mainCloseComplete deactivates the objects once they have
		// shrunk.
		if(Tutorial.tutorialNo == 5 || Tutorial.tutorialNo == 19){
			hand.SetActive(false);
		}
		iTween.ScaleTo(baseBackground,iTween.Hash("x",0,"y",0,"time",0.3f));
		for(int i=0;i<9;i++){
			iTween.ScaleTo(itemPrefabs[i],iTween.Hash("x",0,"y",0,"time",0.3f));
		}
		iTween.ScaleTo(policyBtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f));
		iTween.ScaleTo(mainMessageBtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f));
		iTween.ScaleTo(ballBtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f));
		iTween.ScaleTo(batBtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f));
		iTween.ScaleTo(globeBtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f));
		iTween.ScaleTo(stadiumBtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"oncomplete","mainCloseComplete","oncompletetarget",gameObject));
		iTween.ScaleTo(scheduleBtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f));
		iTween.ScaleTo(missionBtn.gameObject,iTween.Hash("x",0,"y",0,"time",0.5f));
		iTween.ScaleTo(managerPnl,iTween.Hash("x",0,"y",0.5f,"time",0.3f));
		iTween.ScaleTo(snsPnl,iTween.Hash("x",0,"y",0.5f,"time",0.3f));
	}

	/// <summary>
	/// メインメニュー閉じる
	/// </summary>
	public void mainCloseComplete(){
		// Start also calls this directly. If the background is not already at zero scale, every
		// menu object is forced to zero so that a later showMainScreen grows them from nothing;
		// all of them are then deactivated.
		Button.menuAnimationFlg = false;
		//メインメニュー出現のアニメーションが残っている場合は初期化（ゲーム開始・対戦で引っかかるため）
		if(baseBackground.transform.localScale.y!= 0){
			baseBackground.transform.localScale = new Vector3(0,0,1);
			for(int i=0;i<9;i++){
				itemPrefabs[i].transform.localScale = new Vector3(0,0,1);
			}
			policyBtn.gameObject.transform.localScale = new Vector3(0,0,1);
			mainMessageBtn.gameObject.transform.localScale = new Vector3(0,0,1);
			ballBtn.gameObject.transform.localScale = new Vector3(0,0,1);
			batBtn.gameObject.transform.localScale = new Vector3(0,0,1);
			globeBtn.gameObject.transform.localScale = new Vector3(0,0,1);
			stadiumBtn.gameObject.transform.localScale = new Vector3(0,0,1);
			scheduleBtn.gameObject.transform.localScale = new Vector3(0,0,1);
			missionBtn.gameObject.transform.localScale = new Vector3(0,0,1);
			managerPnl.transform.localScale = new Vector3(0,0,1);
			snsPnl.transform.localScale = new Vector3(0,0,1);
		}
		baseBackground.SetActive(false);
		policyBtn.gameObject.SetActive(false);
		mainMessageBtn.gameObject.SetActive(false);
		ballBtn.gameObject.SetActive(false);
		batBtn.gameObject.SetActive(false);
		globeBtn.gameObject.SetActive(false);
		stadiumBtn.gameObject.SetActive(false);
		scheduleBtn.gameObject.SetActive(false);
		missionBtn.gameObject.SetActive(false);
		managerPnl.SetActive(false);
		snsPnl.SetActive(false);
		for(int i=0;i<9;i++){
			itemPrefabs[i].SetActive(false);
		}
	}

	/// <summary>
	/// ホーム画面表示（ホーム画面を開く、カチャカチャ）
	/// </summary>
	/// <param name="delayTime">Delay time.</param>
	public void showBackHomeBtn(float delayTime){
		// Slides the button to local x 155. hiddenBackHomeBtn slides it to 600 and deactivates it
		// when done, and its argument is used as the duration, not as a delay.
		backHomeBtn.gameObject.SetActive(true);
		iTween.MoveTo(backHomeBtn.gameObject,iTween.Hash("x",155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));
	}

	/// <summary>
	/// ホーム画面非表示（ホーム画面を閉じる、カチャカチャ）
	/// </summary>
	/// <param name="delayTime">Delay time.</param>
	public void hiddenBackHomeBtn(float delayTime){
		iTween.MoveTo(backHomeBtn.gameObject,iTween.Hash("x",600,"easeType","easeOutExpo","time",delayTime,"isLocal",true,"oncomplete","backHomeCloseComplete","oncompletetarget",gameObject));
	}

	/// <summary>
	/// ホーム画面完全非表示
	/// </summary>
	private void backHomeCloseComplete(){
		backHomeBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// チーム表示（教育・キャリア・指示・道具・銅鑼・管理者変更・引退ボタンを表示）
	/// </summary>
	/// <param name="delayTime">Delay time.</param>
	public void showTeamScreen(float delayTime){
		// At step 27, only backHomeBtn is left usable. The buttons slide in pairs to local x of
		// plus or minus 155, each pair 0.05 s after the one before, and the last tween calls
		// teamOpenComplete.
		showMenuType = 10;
		if(Tutorial.tutorialNo == 27){
			backHomeBtn.interactable = true;
			eduBtn.interactable = false;
			careerBtn.interactable = false;
			orderBtn.interactable = false;
			itemBtn.interactable = false;
			managerBtn.interactable = false;
			retireBtn.interactable =false;
			teamBtn.interactable = false;
			gameBtn.interactable = false;
			versusBtn.interactable = false;
			settingBtn.interactable = false;
			bonusBtn.interactable = false;
		}
		AudioManager.Instance.PlayBGM("settingBGM",1.5f);
		eduBtn.gameObject.SetActive(true);
		careerBtn.gameObject.SetActive(true);
		orderBtn.gameObject.SetActive(true);
		itemBtn.gameObject.SetActive(true);
		managerBtn.gameObject.SetActive(true);
		retireBtn.gameObject.SetActive(true);
		iTween.MoveTo(careerBtn.gameObject,iTween.Hash("x",155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));
		iTween.MoveTo(eduBtn.gameObject,iTween.Hash("x",-155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));

		delayTime = delayTime + 0.05f;
		iTween.MoveTo(itemBtn.gameObject,iTween.Hash("x",155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));
		iTween.MoveTo(orderBtn.gameObject,iTween.Hash("x",-155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));

		delayTime = delayTime + 0.05f;
		iTween.MoveTo(retireBtn.gameObject,iTween.Hash("x",155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));
		iTween.MoveTo(managerBtn.gameObject,iTween.Hash("x",-155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true,"oncomplete","teamOpenComplete","oncompletetarget",gameObject));
	}

	/// <summary>
	/// チーム表示完了時のtutorial処理
	/// </summary>
	private void teamOpenComplete(){
		// Rotate(-160) reverses the +160 turn made in tutorialController(19) before the hand is
		// placed.
		if(Tutorial.tutorialNo == 19){
			hand.SetActive(true);
			hand.transform.Rotate(0,0,-160);
			hand.transform.localPosition = new Vector3(-132,70,0);
			iTween.MoveBy(hand,iTween.Hash("x",0,"y",5,"time",0.5f,"loopType","loop"));
		}else if(Tutorial.tutorialNo == 27){
			hand.SetActive(true);
			hand.transform.localPosition = new Vector3(190,210,0);
			iTween.MoveBy(hand,iTween.Hash("x",0,"y",5,"time",0.5f,"loopType","loop"));
		}
	}

	/// <summary>
	/// チームメニュー非表示（教育・キャリア・指示・道具・銅鑼・管理者変更・引退ボタンを非表示に）
	/// </summary>
	public void hiddenTeamScreen(){
		if(Tutorial.tutorialNo == 27){
			hand.SetActive(false);
		}
		// The pairs slide out to plus or minus 600 in 0.05 s steps. teamCloseComplete, attached to
		// the last one, deactivates the buttons and clears Button.menuAnimationFlg.
		iTween.MoveTo(careerBtn.gameObject,iTween.Hash("x",600,"easeType","easeOutExpo","time",0.3f,"delay",0.05f,"isLocal",true));
		iTween.MoveTo(itemBtn.gameObject,iTween.Hash("x",600,"easeType","easeOutExpo","time",0.3f,"delay",0.1f,"isLocal",true));
		iTween.MoveTo(retireBtn.gameObject,iTween.Hash("x",600,"easeType","easeOutExpo","time",0.3f,"delay",0.15f,"isLocal",true));

		iTween.MoveTo(eduBtn.gameObject,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.05f,"isLocal",true));
		iTween.MoveTo(orderBtn.gameObject,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.1f,"isLocal",true));
		iTween.MoveTo(managerBtn.gameObject,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.15f,"isLocal",true,"oncomplete","teamCloseComplete","oncompletetarget",gameObject));
	}

	/// <summary>
	/// ゲーム表示（エントリー・練習試合・慰安・スカウト・銅鑼を表示）
	/// </summary>
	/// <param name="delayTime">Delay time.</param>
	public void showGameScreen(float delayTime){
		// Works like showTeamScreen with two pairs. gameOpenComplete runs when the drink button's
		// tween ends.
		showMenuType = 11;
		AudioManager.Instance.PlayBGM("settingBGM",1.5f);
		entryBtn.gameObject.SetActive(true);
		practiceBtn.gameObject.SetActive(true);
		drinkBtn.gameObject.SetActive(true);
		scoutBtn.gameObject.SetActive(true);

		iTween.MoveTo(practiceBtn.gameObject,iTween.Hash("x",155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));
		iTween.MoveTo(entryBtn.gameObject,iTween.Hash("x",-155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));

		delayTime = delayTime + 0.05f;
		iTween.MoveTo(scoutBtn.gameObject,iTween.Hash("x",155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));
		iTween.MoveTo(drinkBtn.gameObject,iTween.Hash("x",-155,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true,"oncomplete","gameOpenComplete","oncompletetarget",gameObject));
	}

	/// <summary>
	/// ゲーム表示完了時のtutorial処理
	/// </summary>
	private void   gameOpenComplete(){
		// At step 5 in month 4 week 1, the hand is pointed after reversing the +160 turn from
		// tutorialController(5). In season 1, June week 1 shows text 14 when the saved step is 28,
		// and December week 1 shows text 15 when it is 29; both reload the step from prefs, with
		// -1 as the default.
		if(month == 4 && week == 1){
			if(Tutorial.tutorialNo == 5){
				hand.SetActive(true);
				hand.transform.Rotate(0,0,-160);
				hand.transform.localPosition = new Vector3(-76,-19,0);
				iTween.MoveBy(hand,iTween.Hash("x",0,"y",5,"time",0.5f,"loopType","loop"));
			}
		}else if(month == 6 && week == 1 && myPrefs.GetInt(seasonKey,1) == 1){
			Tutorial.tutorialNo = PlayerPrefs.GetInt("tutorialNo",-1);
			if(Tutorial.tutorialNo == 28){
				tutorial.SetText(14);
				tutorial.gameObject.SetActive(true);
			}
		}else if(month == 12 && week == 1 && myPrefs.GetInt(seasonKey,1) == 1){
			Tutorial.tutorialNo = PlayerPrefs.GetInt("tutorialNo",-1);
			if(Tutorial.tutorialNo == 29){
				tutorial.SetText(15);
				tutorial.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// ゲーム非表示（エントリー・練習試合・慰安・スカウト・銅鑼を非表示に）
	/// </summary>
	public void hiddenGameScreen(){
		iTween.MoveTo(practiceBtn.gameObject,iTween.Hash("x",600,"easeType","easeOutExpo","time",0.3f,"delay",0.05f,"isLocal",true));
		iTween.MoveTo(scoutBtn.gameObject,iTween.Hash("x",600,"easeType","easeOutExpo","time",0.3f,"delay",0.1f,"isLocal",true));

		iTween.MoveTo(entryBtn.gameObject,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.05f,"isLocal",true));
		iTween.MoveTo(drinkBtn.gameObject,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.1f,"isLocal",true,"oncomplete","gameCloseComplete","oncompletetarget",gameObject));
	}

	/// <summary>
	/// バー表示（レベル１～４ボタン表示）
	/// </summary>
	/// <param name="delayTime">Delay time.</param>
	public void showDrinkScreen(float delayTime){
		// The back button moves to x 185 and the four level buttons to x 0, each starting 0.05 s
		// after the one before.
		backMenuBtn.SetActive(true);
		drinkLvl1Btn.SetActive(true);
		drinkLvl2Btn.SetActive(true);
		drinkLvl3Btn.SetActive(true);
		drinkLvl4Btn.SetActive(true);
		iTween.MoveTo(backMenuBtn,iTween.Hash("x",185,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));

		delayTime = delayTime + 0.05f;
		iTween.MoveTo(drinkLvl1Btn,iTween.Hash("x",0,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));

		delayTime = delayTime + 0.05f;
		iTween.MoveTo(drinkLvl2Btn,iTween.Hash("x",0,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));
		delayTime = delayTime + 0.05f;
		iTween.MoveTo(drinkLvl3Btn,iTween.Hash("x",0,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));

		delayTime = delayTime + 0.05f;
		iTween.MoveTo(drinkLvl4Btn,iTween.Hash("x",0,"easeType","easeInOutExpo","delay",delayTime,"isLocal",true));
	}

	/// <summary>
	/// バー非表示（レベル１～４ボタン非表示）
	/// </summary>
	public void hiddenDrinkScreen(){
		// drinkCloseComplete is attached to the level 4 tween, which has one of the two longest
		// delays.
		iTween.MoveTo(backMenuBtn,iTween.Hash("x",600,"easeType","easeOutExpo","time",0.3f,"delay",0f,"isLocal",true));

		iTween.MoveTo(drinkLvl1Btn,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.05f,"isLocal",true));
		iTween.MoveTo(drinkLvl2Btn,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.1f,"isLocal",true));
		iTween.MoveTo(drinkLvl3Btn,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.05f,"isLocal",true));
		iTween.MoveTo(drinkLvl4Btn,iTween.Hash("x",-600,"easeType","easeOutExpo","time",0.3f,"delay",0.1f,"isLocal",true,"oncomplete","drinkCloseComplete","oncompletetarget",gameObject));
	}

	/// <summary>
	/// ゲーム非表示完了時
	/// </summary>
	private void gameCloseComplete(){
		// Runs when the drink button's slide-out ends. It clears the animation flag and
		// deactivates the four game buttons.
		Button.menuAnimationFlg = false;
		entryBtn.gameObject.SetActive(false);
		practiceBtn.gameObject.SetActive(false);
		drinkBtn.gameObject.SetActive(false);
		scoutBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// チーム非表示完了時
	/// </summary>
	private void teamCloseComplete(){
		Button.menuAnimationFlg = false;
		eduBtn.gameObject.SetActive(false);
		careerBtn.gameObject.SetActive(false);
		orderBtn.gameObject.SetActive(false);
		itemBtn.gameObject.SetActive(false);
		managerBtn.gameObject.SetActive(false);
		retireBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// バー非表示完了時
	/// </summary>
	private void drinkCloseComplete(){
		Button.menuAnimationFlg = false;
		backMenuBtn.SetActive(false);
		drinkLvl1Btn.SetActive(false);
		drinkLvl2Btn.SetActive(false);
		drinkLvl3Btn.SetActive(false);
		drinkLvl4Btn.SetActive(false);
	}

	/// <summary>
	/// 呼び出す、画面遷移ローディング開始
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="nextSceneName">Next scene name.</param>
	public void openLoadingWindow(int type,string nextSceneName){
		StartCoroutine(loading(type,nextSceneName));
	}

	/// <summary>
	/// 画面遷移ローディング（type:0→何もしない/1→基本、野球人生のバー/2→野球人生メインメニュー醸造画面表示/3→基本大会日程）
	/// </summary>
	/// <returns>The loading.</returns>
	private IEnumerator loading(int type,string nextSceneName){
		// Yielding once after loadingImg is activated lets it render before the blocking work
		// starts. Types 1 and 3 set the next menu to main (showMenuType 9). Type 2 advances the
		// week, first updating team results and calling Common.changeOtherShunting twice for each
		// i from 1 to 7 when noGameFlg is set. Type 3 also re-initialises tournament teams and
		// completes mission 5, yielding a frame between steps.
		loadingImg.SetActive(true);
		yield return null;
		switch(type){
		case 0:
			break;
		case 1:
			Common.resetLastGame();
			showMenuType = 9;
			break;
		case 2:
			if(noGameFlg){
				DataBaseManager.updTeamLastResult();
				for(int i=1;i<8;++i){
					Common.changeOtherShunting(false,i,5,i+1,2);
					Common.changeOtherShunting(false,i,6,i+1,1);
				}
			}
			Common.nextWeek(myPrefs.GetInt("month",4),myPrefs.GetInt("week",1),false);
			Shunting.messageType = 0;
			break;
		case 3:
			showMenuType = 9;
			Common.resetLastGame();
			yield return null;
			DataBaseManager.initTournamentTeam();
			yield return null;
			DataBaseManager.compMissionSimple(5,1);
			break;
		}
		yield return null;
		// transitionFlg is static and stays set until loadNextScene activates the next scene. A
		// second request during a load still does its type work but does not start another load.
		if(transitionFlg){
			yield break;
		}
		transitionFlg = true;
		StartCoroutine("loadNextScene",nextSceneName);
	}
	/// <summary>
	/// ロード完了後处理
	/// </summary>
	/// <returns>The next scene.</returns>
	/// <param name="nextSceneName">Next scene name.</param>
	private IEnumerator loadNextScene(string nextSceneName){
		// While allowSceneActivation is false, the async load pauses at progress 0.9. The loop
		// waits for that point, clears transitionFlg and then lets the scene switch.
		AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneName);
		async.allowSceneActivation = false;
		while(async.progress < 0.9f){
			yield return new WaitForEndOfFrame();
		}
		Debug.Log("Scene Loaded");
		transitionFlg =false;
		async.allowSceneActivation = true;
	}
}
