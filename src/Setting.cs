/*
 * Drives a settings screen: it opens and closes its panels (help, how-to, hints, review, sound,
 * tournament withdrawal and reward input) and runs a two-step reward claim against a game server.
 * getLastReward starts getUserRank, which posts the entered ID and password, parses the JSON reply
 * into rank, getFlg and nameList, and opens a confirmation window. Confirming calls updTeamName,
 * which can copy those names into the local database and, unless the reward is already recorded,
 * starts updUserRank to post again and add bonus points. The log field carries result messages
 * between these two steps. How-to and hint pages take their text by number from getHowto and
 * getHint.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine.UI;
using System.Data;
using UnityEngine.SceneManagement;

public class Setting : MonoBehaviour {
	public GoogleAnalyticsV3 googleAnalytics;
	/// <summary>
	/// Endpoint that getUserRank posts the id and pass form fields to; its reply is parsed as a
	/// JSON array of objects.
	/// </summary>
	string user_url = "https://game-server.example/kusayakyu2/get_lastAppReward.php";
	string upd_url = "https://game-server.example/kusayakyu2/upd_lastAppReward.php";
	/// <summary>
	/// Collects the result messages shown in the final information dialog; updTeamName clears it
	/// and updUserRank appends to it, so updTeamName must run first.
	/// </summary>
	string log = string.Empty;

	public GameObject helpWindow;
	public static bool HowToFlg = false;
	public GameObject howtoBg;
	public GameObject howtoWindow;
	public GameObject howtoMenu;
	public Text howtoTitleText;
	public HyphenationJpn howtoText;
	public Text backBtnText;
	public GameObject status1;
	public GameObject status2;
	public GameObject status5;
	public GameObject status3;
	public GameObject status4;
	public GameObject age;
	public GameObject kakusei;
	public GameObject position;
	public GameObject run;
	public GameObject arm;
	public GameObject attend;
	public GameObject coop;
	public GameObject type;
	public GameObject contact;
	public GameObject power;
	public GameObject defense;
	public GameObject throwing;
	public GameObject speed;
	public GameObject control;
	public GameObject breaking;
	public GameObject ptype1;
	public GameObject ptype2;
	public GameObject ptype3;
	public GameObject ptype4;
	public GameObject ptype5;
	public GameObject ptype6;
	public GameObject btype1;
	public GameObject btype2;
	public GameObject btype3;
	public GameObject btype4;
	public GameObject btype5;
	public GameObject btype6;
	public GameObject nextBtn;
	public Text nextBtnText;
	public GameObject hintWindow;
	public GameObject hintMenu;
	public Text hintTitleText;
	public HyphenationJpn hintText;
	public Text hintbackBtnText;
	/// <summary>
	/// Set true when a how-to or hint page is open and false when the topic menu is shown again.
	/// </summary>
	public static bool hintOnFlg;
	public GameObject RewardBtn;
	public GameObject abstentionBtn;
	public GameObject soundWindow;
	public Slider bgmSldr;
	public Slider seSldr;
	int month;
	int week;
	int leagueRank;
	/// <summary>
	/// Keys read in openSoundWindow; BGM_VOLUME_DEFAULT and SE_VOLUME_DEFAULT (0.8) apply when
	/// nothing is stored yet.
	/// </summary>
	private const string BGM_VOLUME_KEY = "BGM_VOLUME_KEY";
	private const string SE_VOLUME_KEY = "SE_VOLUME_KEY";
	private const float BGM_VOLUME_DEFAULT = 0.8f;
	private const float SE_VOLUME_DEFAULT = 0.8f;

	public GameObject reviewWindow;
	public GameObject abstentionWindow;
	public GameObject inputWindow;
	public InputField userIDText;
	public InputField passText;
	public GameObject errorText;
	public GameObject receiveBonusWindow;
	/// <summary>
	/// Filled by getUserRank: index 0 is the team name, 1 the team initials, and 2 to 13 the
	/// player1 to player12 names; index i pairs with row i-2 of player.
	/// </summary>
	private string[] nameList;
	private DataTable player;
	/// <summary>
	/// The server's rank plus one; it selects the label in setBonusName and the amount in
	/// getBonusPoint.
	/// </summary>
	private int rank;
	/// <summary>
	/// The server's getFlg value; 1 is handled like the locally stored lastAppReward flag, so no
	/// bonus is offered or added.
	/// </summary>
	private int getFlg;
	public Text bonusText;
	public Text nameText;
	public Toggle onlytgl;
	/// <summary>
	/// While true and the bonus has not been received, updTeamName skips renaming and only claims
	/// the bonus; changeTglValue copies the toggle state into it.
	/// </summary>
	private bool onlyFlg = true;
	public GameObject loading;
	public Image loadGirlImg;
	private AsyncOperation async;
	/// <summary>
	/// Reads the current date and league from stored values, falling back to month 4, week 1 and
	/// league 8.
	/// </summary>
	void Awake(){
		month = myPrefs.GetInt ("month", 4);
		week = myPrefs.GetInt ("week", 1);
		leagueRank = myPrefs.GetInt ("leagueRank", 8);
		// The withdrawal button is shown during an entry period, in week 3 of month 5 or 11, or
		// while a versus match is pending.
		if (Common.isEntry (month, week) ||
			((month == 5 || month == 11) && week == 3) ||
			myPrefs.GetInt ("versusFlg", 0) == 1) {
			abstentionBtn.SetActive (true);
		} else {
			abstentionBtn.SetActive (false);
		}
		loadGirlImg.sprite = Common.setManager (myPrefs.GetInt ("myManager", 1));
	}
	void Start () {
		Application.targetFrameRate = 15;
		// Reuses an existing analytics instance; only when none exists is the assigned prefab
		// cloned and the field pointed at the clone.
		if (GoogleAnalyticsV3.instance == null) {
			googleAnalytics = Instantiate(googleAnalytics);
		}
		googleAnalytics.LogScreen ("kusayakyu2:設定");
	}
	public void openInputWindow(){
		// Hides the error text left from an earlier failed lookup.
		errorText.SetActive (false);
		inputWindow.SetActive (true);
	}
	public void closeInputWindow(){
		inputWindow.SetActive (false);
	}
	public void getLastReward(){
		// The loading overlay shown here is hidden again by getUserRank on every path.
		loading.SetActive (true);
		StartCoroutine ("getUserRank");
	}
	public static bool settingFlg;
	private int openStatusNo;
	/// <summary>
	/// Expects a successful getUserRank first, because it reads nameList and player, which that
	/// coroutine sets.
	/// </summary>
	public void updTeamName(){
		log = string.Empty;
		if (!onlyFlg || myPrefs.GetInt ("lastAppReward", 0) == 1 || getFlg == 1) {
			DataBaseManager.updTeamName (nameList [0]);
			DataBaseManager.updTeamIni (nameList [1]);
			// Walks names from index 2 and stops when the table runs out of rows; with 12 names
			// and 10 player rows, only the first 10 rows are renamed.
			for (int i = 2; i < nameList.Length; i++) {
				if (player.Rows.Count <= i - 2) {
					break;
				}
				player.Rows [i - 2] ["name"] = nameList [i];
				DataBaseManager.updPlayerName (player.Rows [i - 2] ["ID"].ToString (), nameList [i]);
				// The player with ID 48001 also renames the enemy entry 01001, so both records
				// share the new name.
				if (player.Rows [i - 2] ["ID"].ToString () == "48001") {
					DataBaseManager.updEnemyName ("01001", nameList [i]);
				}
			}
			log = "チーム名・イニシャル・選手名が更新されました。";
		}
		// Until the reward is recorded locally the server must be updated, and updUserRank shows
		// the dialog; otherwise only the rename message is shown here.
		if (myPrefs.GetInt ("lastAppReward", 0) != 1) {
			loading.SetActive (true);
			StartCoroutine ("updUserRank");
		} else {
			closeReceiveBonusWindow ();
			MessageController.AddAction (() => {
				MessageController.SetText ( "＊Information＊",
					log,
					false, 0);
			});
		}
	}
	public void closeReceiveBonusWindow(){
		receiveBonusWindow.SetActive (false);
	}
	/// <summary>
	/// The first step of the claim: it validates input, posts to user_url, and on success prepares
	/// the confirmation window.
	/// </summary>
	private IEnumerator getUserRank() {
		string userID = userIDText.text;
		string pass = passText.text;
		// With either field empty it shows a prompt and sends no request.
		if (userID == string.Empty || pass == string.Empty) {
			MessageController.AddAction (() => {
				MessageController.SetText ( "＊Information＊",
					"前作にて登録したユーザーIDとパスワードを入力してください。\n" +
					"上手くデータを取得できない場合はサポートまでご連絡ください。", 
					false, 1);
			});
			loading.SetActive (false);
			yield break;
		}
		WWWForm form = new WWWForm();
		form.AddField("id", userID);
		form.AddField("pass", pass);
		WWW www = new WWW(user_url, form);
		yield return www;
		Debug.Log (www.text);
		loading.SetActive (false);
		// On a network error the input window is closed and the user has to open it again to
		// retry.
		if (www.error != null) {
			Debug.Log("getRank Error!");
			MessageController.AddAction (() => {
				MessageController.SetText ( "＊Information＊",
					"通信に失敗しました。しばらくしてから再度試してください。", 
					false, 1);
			});
			closeInputWindow ();		
		} else {
			Debug.Log("getRank Success");
			IList jsonList = (IList) Json.Deserialize (www.text);
			// A null or empty reply is read as failed credentials: the error text is shown and the
			// input window stays open for another try.
			if (jsonList == null || jsonList.Count == 0) {
				errorText.SetActive (true);
				yield break;
			}
			closeInputWindow ();
			// Reset before parsing; if the array has several entries, the values from the last one
			// are kept.
			rank = 0;
			getFlg = 0;
			nameList = null;
			foreach (IDictionary param in jsonList) {
				// Example: a server rank of "2" gives rank 3, which getBonusPoint maps to 400
				// points.
				rank = int.Parse (param ["rank"].ToString ()) + 1;
				getFlg = int.Parse(param ["getFlg"].ToString ());
				nameList = new string [] {param ["teamName"].ToString (), param ["teamIni"].ToString (), param ["player1"].ToString (), param ["player2"].ToString (), 
					param ["player3"].ToString (), param ["player4"].ToString (), param ["player5"].ToString (), param ["player6"].ToString (), 
					param ["player7"].ToString (), param ["player8"].ToString (), param ["player9"].ToString (), param ["player10"].ToString (), 
					param ["player11"].ToString (), param ["player12"].ToString ()};
			}
			player = DataBaseManager.selectPlayer ();
			DataRow myTeam = DataBaseManager.selectMyTeam ();
			string teamName = myTeam ["name"].ToString ();
			string teamIni = myTeam ["ini"].ToString ();
			// When the bonus has already been received, the bonus text and toggle are hidden, so
			// only renaming is offered.
			if (myPrefs.GetInt ("lastAppReward", 0) == 1 || getFlg == 1) {
				bonusText.gameObject.SetActive (false);
				onlytgl.gameObject.SetActive (false);
			} else {
				bonusText.text = "特典内容：" + setBonusName(rank) + "\nボーナス：全ポイントx" + 
					getBonusPoint(rank).ToString () + "P\n<color=red>※ボーナスは1度しか受け取れません。</color>\n";
			}
			// Builds the preview of old and new team name, initials and player names;
			// createNameList pairs rows the same way updTeamName writes them.
			nameText.text = "<color=blue>【チーム名】</color>\n" + 
				teamName + "\n→" + nameList [0] + "\n<color=blue>【チームイニシャル】</color>\n" + 
				teamIni + "→" + nameList [1] + "\n<color=blue>【選手名】</color>\n" + 
				createNameList (nameList, player);
			receiveBonusWindow.SetActive (true);
		}
	}
	/// <summary>
	/// The second step of the claim; it re-reads the same input fields, so it posts the credentials
	/// that getUserRank used.
	/// </summary>
	private IEnumerator updUserRank() {
		string userID = userIDText.text;
		string pass = passText.text;
		WWWForm form = new WWWForm();
		form.AddField("id", userID);
		form.AddField("pass", pass);
		WWW www = new WWW (upd_url, form);
		yield return www;
		Debug.Log (www.text);
		loading.SetActive (false);
		if (www.error != null) {
			Debug.Log("updRank Error!");
			closeReceiveBonusWindow ();
			MessageController.AddAction (() => {
				MessageController.SetText ( "＊Information＊",
					"ボーナスの受け取りに失敗しました。\nしばらくしてから再度試してください。", 
					false, 1);
			});
		} else {
			Debug.Log("updRank Success");
			// Checked again so that points are added only when neither the local flag nor the
			// server's getFlg marks the bonus as received.
			if (myPrefs.GetInt ("lastAppReward", 0) != 1 && getFlg != 1) {
				int bonusNum = getBonusPoint (rank);
				int ballBonus = myPrefs.GetInt ("ballBonus", 0);
				int batBonus = myPrefs.GetInt ("batBonus", 0);
				int globeBonus = myPrefs.GetInt ("globeBonus", 0);
				int stadiumBonus = myPrefs.GetInt ("stadiumBonus", 0);
				// The same amount goes to all four counters; rank 5 adds 600 to each.
				ballBonus += bonusNum;
				batBonus += bonusNum;
				globeBonus += bonusNum;
				stadiumBonus += bonusNum;
				myPrefs.SetInt ("ballBonus", ballBonus);
				myPrefs.SetInt ("batBonus", batBonus);
				myPrefs.SetInt ("globeBonus", globeBonus);
				myPrefs.SetInt ("stadiumBonus", stadiumBonus);
				PlayerPrefs.Save ();
				// Separates the bonus message from any rename message that updTeamName already put
				// in log.
				if (log != string.Empty) {
					log += "\n";
				}
				log += "ボーナスポイントを獲得しました。\nホームに戻ると反映されます。";
			}
			closeReceiveBonusWindow ();
			MessageController.AddAction (() => {
				MessageController.SetText ( "＊Information＊",
					log,
					false, 0);
			});
			// Recorded only after a successful reply, so after a network error the user can claim
			// again, and later calls to updTeamName skip the server.
			myPrefs.SetInt ("lastAppReward", 1);
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// Returns "old→new" lines for the preview, walking newName from index 2 and stopping when
	/// oldName has no more rows; it changes nothing.
	/// </summary>
	private string createNameList(string[] newName, DataTable oldName){
		string nameLog = string.Empty;
		for (int i = 2; i < newName.Length; i++) {
			if (oldName.Rows.Count <= i - 2) {
				break;
			}
			nameLog += oldName.Rows[i-2]["name"].ToString() + "→" + 
				newName[i] + "\n";
		}
		return nameLog;
	}
	public void changeTglValue(){
		if (onlytgl.isOn) { onlyFlg = true; } else { onlyFlg = false; }
	}
	/// <summary>
	/// Ranks 1 to 6 map to a label; any other rank returns an empty string.
	/// </summary>
	private string setBonusName(int rank){
		string returnText = string.Empty;
		switch (rank) {
		case 1:
			returnText = "前作プレイ";
			break;
		case 2:
			returnText = "地方大会突破";
			break;
		case 3:
			returnText = "県大会優勝";
			break;
		case 4:
			returnText = "地区大会優勝";
			break;
		case 5:
			returnText = "全国制覇";
			break;
		case 6:
			returnText = "伝説最強";
			break;
		default:
			break;
		}
		return returnText;
	}
	/// <summary>
	/// Ranks 1 to 6 give 100, 300, 400, 500, 600 and 1000 points; any other rank gives 0, so an
	/// unknown rank adds nothing.
	/// </summary>
	private int getBonusPoint(int rank){
		int returnPoint = 0;
		switch (rank) {
		case 1:
			returnPoint = 100;
			break;
		case 2:
			returnPoint = 300;
			break;
		case 3:
			returnPoint = 400;
			break;
		case 4:
			returnPoint = 500;
			break;
		case 5:
			returnPoint = 600;
			break;
		case 6:
			returnPoint = 1000;
			break;
		default:
			break;
		}
		return returnPoint;
	}
	public void openAbstentionWindow(){
		abstentionWindow.SetActive (true);
	}
	public void closeAbstentionWindow(){
		abstentionWindow.SetActive (false);
	}
	//棄権
	public void abstention(){
		// A pending versus match is cancelled by clearing only its saved keys; the schedule does
		// not move.
		if (myPrefs.GetInt ("versusFlg", 0) == 1) {
			myPrefs.DeleteKey ("initCalcFlg");
			myPrefs.DeleteKey ("TopBot");
			myPrefs.DeleteKey ("versusFlg");
			myPrefs.DeleteKey ("versusEnemy");
			abstentionWindow.SetActive (false);
			MessageController.AddAction (() => {
				MessageController.SetText ( "＊Information＊",
					"対人戦をキャンセルしました。", 
					false, 0);
			});
		} else {
			// Withdrawing from a tournament clears the match state, then Common.nextWeek moves the
			// schedule on from the month and week read in Awake.
			myPrefs.DeleteKey ("initCalcFlg");
			myPrefs.DeleteKey ("TopBot");
			PlayerPrefs.DeleteKey ("leagueResult");
			myPrefs.DeleteKey ("versusFlg");
			myPrefs.DeleteKey ("versusEnemy");
			Common.nextWeek (month, week, true);
			int count = 0;
			// Every league from 1 to 8 is queried, but an error is raised only for the player's
			// own league when it does not hold 5 or 6 teams.
			for (int i = 1; i <= 8; i++) {
				count = DataBaseManager.selectTeams (i).Rows.Count;
				if	(count != 6 && i == leagueRank && count != 5) {
					// A per-iteration copy, so the queued message shows this league's number and
					// not the loop variable's final value.
					int leagueNo = i;
					MessageController.AddAction (() => {
						MessageController.SetText ( "＊SystemError001＊",
							leagueNo + "部リーグに問題が発生しています。\n" + 
							"次回のリーグに影響が発生する為、サポートに連絡してください。", 
							false, 1);
					});
				}
			}
			abstentionWindow.SetActive (false);
			// Month and week are read again after Common.nextWeek, so the message shows the date
			// reached.
			MessageController.AddAction (() => {
				MessageController.SetText ( "＊Information＊",
					"大会を棄権しました。\n" +
					"日程は大会終了時点の" + myPrefs.GetInt ("month", 4) + "月" +
					myPrefs.GetInt ("week", 4) + "週目まで進みます。", 
					false, 0);
			});
		}
		//棄権済みに出来ないように
		abstentionBtn.SetActive(false);
	}
	public void notConnect(){
		MessageController.AddAction (() => {
			MessageController.SetText ( "＊Information＊",
				"ネットワークに接続できません。\n" +
				"電波の良いところでプレイしてください。", 
				false, 1);
		});
	}
	public void openHelpWindow(){
		helpWindow.SetActive (true);
	}
	public void closeHelpWindow(){
		helpWindow.SetActive (false);
	}
	public void openHowToWindow () {
		howtoWindow.SetActive (true);
	}
	/// <summary>
	/// Hides the status pages too, so the window reopens on its topic menu without a stale page.
	/// </summary>
	public void closeHowToWindow () {
		howtoWindow.SetActive (false);
		status1.SetActive (false);
		status2.SetActive (false);
		status5.SetActive (false);
		status3.SetActive (false);
		status4.SetActive (false);
	}
	/// <summary>
	/// Returns from a topic to the menu; controlStatus(-1) hides every detail item and resets
	/// openStatusNo to 0.
	/// </summary>
	public void backHowToWindow () {
		howtoTitleText.text = "＊遊び方＊";
		backBtnText.text = "閉じる";
		controlStatus (-1);
		status1.SetActive (false);
		status2.SetActive (false);
		status5.SetActive (false);
		status3.SetActive (false);
		status4.SetActive (false);
		nextBtn.SetActive (false);
		howtoText.gameObject.SetActive (false);
		howtoMenu.SetActive (true);
		hintOnFlg = false;
	}
	public void openHintWindow () {
		hintWindow.SetActive (true);
	}
	public void closeHintWindow () {
		hintWindow.SetActive (false);
	}
	/// <summary>
	/// Topic 108 has no body text, so the first status page and the next button are shown in its
	/// place.
	/// </summary>
	public void openHowTo(int no) { 
		string[] text = getHowto(no);
		howtoTitleText.text = "＊" + text[0] + "＊";
		backBtnText.text = "戻る";
		howtoMenu.SetActive (false);
		hintOnFlg = true;
		if (no == 108) {
			status1.SetActive (true);
			status2.SetActive (false);
			status5.SetActive (false);
			status3.SetActive (false);
			status4.SetActive (false);
			nextBtn.SetActive (true);
		} else {
			howtoText.GetText (text[1]);		
			howtoText.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Works as a toggle: every detail item is hidden, then the item for no is shown unless it is
	/// already open. Example: 209 shows contact, 209 again hides it and resets openStatusNo to 0,
	/// and 210 then shows power. Values below 200, such as -1, only hide.
	/// </summary>
	public void controlStatus(int no) {
		age.SetActive(false);
		kakusei.SetActive(false);
		position.SetActive(false);
		run.SetActive(false);
		arm.SetActive(false);
		attend.SetActive(false);
		coop.SetActive(false);
		type.SetActive(false);
		contact.SetActive(false);
		power.SetActive(false);
		defense.SetActive(false);
		throwing.SetActive(false);
		speed.SetActive(false);
		control.SetActive(false);
		breaking.SetActive(false);
		ptype1.SetActive(false);
		ptype2.SetActive(false);
		ptype3.SetActive(false);
		ptype4.SetActive(false);
		ptype5.SetActive(false);
		ptype6.SetActive(false);
		btype1.SetActive(false);
		btype2.SetActive(false);
		btype3.SetActive(false);
		btype4.SetActive(false);
		btype5.SetActive(false);
		btype6.SetActive(false);
		if (openStatusNo != no && no >= 200) {
			openStatusNo = no;
			if (no == 201) { age.SetActive(true); }
			if (no == 202) { kakusei.SetActive(true); }
			if (no == 203) { position.SetActive(true); }
			if (no == 204) { run.SetActive(true); }
			if (no == 205) { arm.SetActive(true); }
			if (no == 206) { attend.SetActive(true); }
			if (no == 207) { coop.SetActive(true); }
			if (no == 208) { type.SetActive(true); }
			if (no == 209) { contact.SetActive(true); }
			if (no == 210) { power.SetActive(true); }
			if (no == 211) { defense.SetActive(true); }
			if (no == 212) { throwing.SetActive(true); }
			if (no == 225) { speed.SetActive(true); }
			if (no == 226) { control.SetActive(true); }
			if (no == 227) { breaking.SetActive(true); }
			if (no == 213) { ptype1.SetActive(true); }
			if (no == 214) { ptype2.SetActive(true); }
			if (no == 215) { ptype3.SetActive(true); }
			if (no == 216) { ptype4.SetActive(true); }
			if (no == 217) { ptype5.SetActive(true); }
			if (no == 218) { ptype6.SetActive(true); }
			if (no == 219) { btype1.SetActive(true); }
			if (no == 220) { btype2.SetActive(true); }
			if (no == 221) { btype3.SetActive(true); }
			if (no == 222) { btype4.SetActive(true); }
			if (no == 223) { btype5.SetActive(true); }
			if (no == 224) { btype6.SetActive(true); }
		} else {
			openStatusNo = 0;
		}
	}
	/// <summary>
	/// Pages through status1, status2, status5, status3, status4 and back to status1, closing any
	/// open detail item first; the button label changes on the last page.
	/// </summary>
	public void changeStatus() {
		controlStatus (-1);
		if (status1.activeSelf) {
			nextBtnText.text = "<color=red><size=20>new</size></color>次へ";
			status1.SetActive (false);
			status2.SetActive (true);
			status5.SetActive (false);
			status3.SetActive (false);
			status4.SetActive (false);
		} else if (status2.activeSelf) {
			nextBtnText.text = "<color=red><size=20>new</size></color>次へ";
			status1.SetActive (false);
			status2.SetActive (false);
			status5.SetActive (true);
			status3.SetActive (false);
			status4.SetActive (false);
		} else if (status5.activeSelf) {
			nextBtnText.text = "<color=red><size=20>new</size></color>次へ";
			status1.SetActive (false);
			status2.SetActive (false);
			status5.SetActive (false);
			status3.SetActive (true);
			status4.SetActive (false);
		} else if (status3.activeSelf) {
			nextBtnText.text = "最初へ";
			status1.SetActive (false);
			status2.SetActive (false);
			status5.SetActive (false);
			status3.SetActive (false);
			status4.SetActive (true);
		} else if (status4.activeSelf) {
			nextBtnText.text = "次へ";
			status1.SetActive (true);
			status2.SetActive (false);
			status5.SetActive (false);
			status3.SetActive (false);
			status4.SetActive (false);
		}
	}
	public void backHintWindow () {
		hintTitleText.text = "＊ヒント＊";
		hintbackBtnText.text = "閉じる";
		hintText.gameObject.SetActive (false);
		hintMenu.SetActive (true);
		hintOnFlg = false;
	}
	/// <summary>
	/// Same flow as openHowTo but with no special page; an unknown number shows empty title and
	/// body.
	/// </summary>
	public void openHint(int no) { 
		string[] text = getHint(no);
		hintTitleText.text = "＊" + text[0] + "＊";
		hintbackBtnText.text = "戻る";
		hintText.GetText (text[1]);		
		hintText.gameObject.SetActive(true);
		hintMenu.SetActive (false);
		hintOnFlg = true;
	}
	public void openReviewWindow(){
		reviewWindow.SetActive (true);
	}
	public void closeReviewWindow(){
		reviewWindow.SetActive (false);
	}
	public void openReview(){
		reviewWindow.SetActive (false);
		googleAnalytics.LogEvent ("レビュー促進", "設定画面", "レビューする", 1); 
		Common.review ();
	}
	public void review2Bug(){
		googleAnalytics.LogEvent ("レビュー促進", "設定画面", "不具合報告", 1); 
		bugMail ();
	}
	/// <summary>
	/// Picks the store page for the running platform; on any other platform the URL stays empty.
	/// </summary>
	public void lastTimeApp(){
		string url = string.Empty;
		if (Application.platform == RuntimePlatform.Android) {
			url = "https://play.google.com/store/apps/details?id=com.example.kusayakyu";
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			url = "https://itunes.apple.com/jp/app/cao-ye-qiuchimuwo-zuorou!/id958471472?l=ja&ls=1&mt=8";
		}
		Application.OpenURL (url);
	}

	public void bugMail(){
		OpenMailer.openMailer ();
	}
	public void openSoundWindow(){
		// Sliders start from the stored volumes, so moving them continues from the saved level.
		bgmSldr.value = PlayerPrefs.GetFloat (BGM_VOLUME_KEY, BGM_VOLUME_DEFAULT);
		seSldr.value = PlayerPrefs.GetFloat (SE_VOLUME_KEY, SE_VOLUME_DEFAULT);
		soundWindow.SetActive (true);
	}
	/// <summary>
	/// Called on slider change; the value goes straight to AudioManager, and this class stores
	/// nothing itself.
	/// </summary>
	public void changeBgm(){
		Debug.Log (bgmSldr.value);
		AudioManager.Instance.ChangeBGMVolume (bgmSldr.value);
	}
	public void changeSe(){
		AudioManager.Instance.ChangeSEVolume (seSldr.value);
	}
	public void closeSoundWindow(){
		soundWindow.SetActive (false);
	}
	public void loadScene(string nextSceneName) {
		StartCoroutine ("loadNextScene",nextSceneName);
	}
	/// <summary>
	/// Loads without activating and waits until progress reaches 0.9, the point at which Unity
	/// pauses a load with allowSceneActivation false. The loading overlay is shown each frame until
	/// then.
	/// </summary>
	IEnumerator loadNextScene(string nextSceneName){
		AsyncOperation async = SceneManager.LoadSceneAsync (nextSceneName);
		async.allowSceneActivation = false;
		while(async.progress < 0.9f){
			loading.SetActive (true);
			yield return new WaitForEndOfFrame();
		}
		Debug.Log ("Scene Loaded");
		async.allowSceneActivation = true;
	}
	/// <summary>
	/// Returns {title, body} for topics 100 to 114; any other number returns two empty strings.
	/// Topic 108 has an empty body because openHowTo shows status pages for it.
	/// </summary>
	private string[] getHowto(int no){
		string[] returnText = new string [2]{string.Empty, string.Empty};
		switch (no) {
		case 100:
			returnText[0] = "ポイントの集め方";
			returnText[1] = "グラウンドの転がっているアイテムをスワイプすると、アイテムを回収しポイントが貯まります。\n" + 
				"一定時間が経過すると、またアイテムが出現します。";
			break;
		case 101:
			returnText[0] = "チーム方針";
			returnText[1] = "チーム方針によって、生成されるアイテムの確率の割合が変動します。";
			break;
		case 102:
			returnText[0] = "アイテムレベルアップ";
			returnText[1] = "アイテムのレベルを上げると、一度に獲得できるポイントが増加します。\n" +
				"レベルを上げるには所持ポイントと所属するリーグが条件となります。";
			break;
		case 103:
			returnText[0] = "出欠確認";
			returnText[1] = "野球の試合をするには1チーム9人必要ですが、" +
				"草野球では選手が必ず参加してくれるとは限りません。\n" +
				"試合が成立するようにCallして9人を確保しましょう。";
			break;
		case 104:
			returnText[0] = "オーダー設定";
			returnText[1] = "試合に集まったメンバーでオーダーを組みましょう。" +
				"同じ選手を2回タップすることで変更することができます。\n" +
				"守備位置が赤くなっている場合は、適切なポジションに変更してあげましょう。";
			break;
		case 105:
			returnText[0] = "スケジュール";
			returnText[1] = "1年の大会の日程は決まっています。計画的に練習したりするためにも、スケジュールの確認を！";
			break;
		case 106:
			returnText[0] = "試合";
			returnText[1] = "試合は速報形式で勝手に進みます。選手の能力が高いほど有利に！\n" +
				"草野球では7回制が採用されています。";
			break;
		case 107:
			returnText[0] = "選手育成";
			returnText[1] = "貯まったポイントで選手を強くできます。能力によって必要なポイントが違うので注意しましょう。";
			break;
		case 108:
			returnText[0] = "ステータス";
			returnText[1] = string.Empty;
			break;
		case 109:
			returnText[0] = "リーグ戦";
			returnText[1] = "所属する部で総当たり戦をして順位を決めます。\n" +
				"上位2チームと下位2チームが入れ替え戦を行い、その結果によって昇降格が決まります。";
			break;
		case 110:
			returnText[0] = "トーナメント戦";
			returnText[1] = "32チームが参加する大会で、部の枠を超えて試合を行います。\n" +
				"リーグ戦と異なり必ず参加する必要はありません。";
			break;
		case 111:
			returnText[0] = "引退";
			returnText[1] = "スカウトでチームの人数が増え過ぎた場合など、選手を引退させることができます。" +
				"一度引退してしまうと、戻すことはできませんので注意してください。";
			break;
		case 112:
			returnText[0] = "個人成績";
			returnText[1] = "リーグ戦、入れ替え戦、トーナメント戦の結果を見ることができます。";
			break;
		case 113:
			returnText[0] = "レジェンドリスト";
			returnText[1] = "レジェンドリストの条件は注目選手（初期値は自分）を参照しています。注目選手を変更してもリストはリセットされません。";
			break;
		case 114:
			returnText[0] = "ミッション";
			returnText[1] = "条件を満たすとポイントや試合が有利になるアイテムが貰えます。チーム運営の目標にしてみましょう。";
			break;
		default:
			break;
		}
		return returnText;
	}
	/// <summary>
	/// Returns {title, body} for hints 100 to 116; any other number returns two empty strings.
	/// </summary>
	private string[] getHint(int no){
		string[] returnText = new string [2]{string.Empty, string.Empty};
		switch (no) {
		case 100:
			returnText[0] = "試合に勝てない？";
			returnText[1] = "試合のログを確認してみましょう。何が原因で失点しているのかを分析して、選手の能力を上げていきましょう。\n" + 
				"例えば四球が多ければ、投手の制球。エラーが多ければ守備や送球を重点的に上げてみましょう。";
			break;
		case 101:
			returnText[0] = "ポイントが足りない？";
			returnText[1] = "動画広告を視聴するとポイントが貰えます。視聴できる時は積極的に視聴してみましょう。";
			break;
		case 102:
			returnText[0] = "試合チケットが足りない？";
			returnText[1] = "1シーズンが経過したり、ミッションをクリアすることで貰えることがあります。\nまた、ショップから購入することもできます。";
			break;
		case 103:
			returnText[0] = "新しいマネージャーが欲しい";
			returnText[1] = "新しい子にマネージャーをお願いするには、条件を満たす必要があります。詳しくはマネージャーの詳細を見てみましょう。";
			break;
		case 104:
			returnText[0] = "練習で人が集まらない？";
			returnText[1] = "出席が低いとなかなか集まりません。そんな選手はまず「打ち上げ」でモチベーションを上げてみましょう。";
			break;
		case 105:
			returnText[0] = "アイテムが欲しい";
			returnText[1] = "アイテムを使用すると試合等で選手の能力が上昇します。ミッションをクリアしていくと手に入れることができます。";
			break;
		case 106:
			returnText[0] = "大会を棄権？";
			returnText[1] = "特にメリットはありませんが、大会を棄権することが出来ます。日程も大会終了までスキップされます。不具合か何かで試合続行不可能になった場合に棄権することで改善される場合があります。";
			break;
		case 107:
			returnText[0] = "前作チーム名引き継ぎ？";
			returnText[1] = "前作にてチームを登録している場合はボーナスポイントを受け取ることが出来ます。チーム名などを引き継ぐことも出来ます。";
			break;
		case 108:
			returnText[0] = "Callしても・・・";
			returnText[1] = "出欠確認では未定の人を優先的にCallしてあげましょう。その方が参加してくれる確率は上昇します。";
			break;
		case 109:
			returnText[0] = "マネージャーが変わらない？";
			returnText[1] = "マネージャーはシーズン中に変更することが出来ますが、任期が1シーズンなので、実際に交代するのは4月1週目になります。";
			break;
		case 110:
			returnText[0] = "スカウトで良い選手が欲しい！";
			returnText[1] = "スカウトされる側も身丈にあったチームに入りたいと思っています。強い選手を望むなら、トーナメントにも積極的に参加して少しでも良い成績を残しましょう。";
			break;
		case 111:
			returnText[0] = "格下に負けた？";
			returnText[1] = "野球は余程の実力差がない限り、何が起こるか分からないスポーツです。能力が高ければ勝率は上がりますが、絶対に勝てるわけではありません。";
			break;
		case 112:
			returnText[0] = "スタメン10人以上？";
			returnText[1] = "ローカルルールで、DHなら10人以上試合に出場することができます。打順の周りが遅くなりますが、集まった選手が試合に出られる機会が増えるようになっています。";
			break;
		case 113:
			returnText[0] = "控え選手？";
			returnText[1] = "オーダー設定で、DHを2回タップすると控えに変更できます。少数精鋭で試合に臨みたい時に活用しましょう。";
			break;
		case 114:
			returnText[0] = "相手の情報が知りたい？";
			returnText[1] = "マネージャーによっては対戦相手の情報まで調べてくれます。出欠確認画面かオーダー設定画面から確認してみましょう。";
			break;
		case 115:
			returnText[0] = "連携が上がらない？";
			returnText[1] = "チーム練習に参加する人数が多ければ多いほど上昇する連携の値は大きくなります。\n" +
				"つまりチーム人数が多いチームほど有利になります。";
			break;
		case 116:
			returnText[0] = "コンバート？";
			returnText[1] = "チーム練習に参加した選手はまれに新しい守備位置を守れるようになります。\n補欠だった選手が輝く時が来るかも？";
			break;
		default:
			break;
		}
		return returnText;
	}
}
