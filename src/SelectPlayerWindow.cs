/*
 * Drives a Unity list window where players, and for most event types the manager, are ticked for a
 * paid team outing, then applies random motivation, state and affinity gains and reports them
 * through talkWindow; exePractice runs a separate random-attendance practice on the same player
 * table. showWindow stores the event type, then initWindow rebuilds one prefab row per player plus
 * a trailing manager row, and dispScrollView fills those rows. Ticking rows through changeToggle
 * keeps the head count, the cost text and each player's "no" column in step, and exeDrink reads
 * those values later. The "no" column doubles as a per-player result code (0 out, 1 in, 2 and 3
 * for gains) that the talk methods read back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Data;

public class SelectPlayerWindow : MonoBehaviour
{
	[SerializeField]
	private GameObject prefab;				//プレハブ
	public GameObject window;			//ウィンドウ
	public Text DrinkText;	//打ち上げ名称
	public Text StadiumPointText;			//グラウンドポイント
	public Text numText;					//人数
	public Text needPointText;				//必要ポイント
	/// <summary>
	/// Parallel lists built by initWindow: index i is the row for player row i, and index
	/// player.Rows.Count, when present, is the manager row.
	/// </summary>
	private List<GameObject> obj;
	private List<Button> nameBtn;
	private List<Text> nameText;
	private List<Toggle> joinTgl;
	private List<Image> attendImg;
	private List<Image> arousalImg;
	private int stadiumPoint;
	/// <summary>
	/// Number of ticked rows, manager included; kept by changeToggle and reset by initWindow.
	/// </summary>
	private int num;
	private int needPoint;
	public DataTable player;	//選手データ
	private bool managerJoinFlg;
	private bool managerUpFlg;
	/// <summary>
	/// Event type 1 to 4; it selects cost, gains and messages, and type 4 drops the manager row.
	/// </summary>
	private int drinkType = 1;
	public TalkWindow talkWindow;
	private int myManager;

	// Use this for initialization
	void Start ()
	{
	}

	//打ち上げ実行
	public void exeDrink ()
	{
		if (isCheckPoint () != 0) {	//人数0・ポイント不足は実行しない
			return;
		}
		//グラウンドポイント減算
		myPrefs.SetInt ("stadiumPoint", (stadiumPoint - int.Parse (needPointText.text)));
		Manager.showMenuType = 9;
		closeWindow ();

		// Only ticked rows (no == 1) are processed; a row whose roll fails keeps 1 and is not
		// reported as raised.
		foreach (DataRow itm in player.Rows) {
			if ((int)itm ["no"] == 1) {
				switch (drinkType) {
				case 1://コンビニ打ち上げ
					// Range(0, 10) yields 0 to 9, so > 1 succeeds on 2 to 9, an 80% chance.
					if (UnityEngine.Random.Range (0, 10) > 1) {
						itm ["no"] = 2;
						DataBaseManager.updPlayerAttend (itm ["ID"].ToString (), 1);//やる気＋１
					}
					break;
				case 2://普通の打ち上げ
					if (UnityEngine.Random.Range (0, 10) > 1) {
						itm ["no"] = 2;
						DataBaseManager.updPlayerAttend (itm ["ID"].ToString (), 3);//やる気＋３
					}
					break;
				case 3://盛大！焼肉打ち上げ
					itm ["no"] = 2;
					DataBaseManager.updPlayerAttend (itm ["ID"].ToString (), 5);
					break;
				case 4://極秘プロジェクト
					itm ["no"] = 2;
					DataBaseManager.updPlayerAttend (itm ["ID"].ToString (), 5);//やる気＋5
					// Rows already at state 10 or more get the motivation gain only and stay at
					// code 2.
					if ((int)itm ["state"] < 10) {
						itm ["no"] = 3;
						DataBaseManager.updPlayerState (itm ["ID"].ToString (), 10);//味を占めた
					}
					break;
				default:
					break;
				}
			}
		}

		//監督好感度
		if (managerJoinFlg) {
			// Affinity is stored per manager under "myManager" plus the id read in initPlayer,
			// starting from 0.
			int like = myPrefs.GetInt ("myManager" + myManager, 0);
			switch (drinkType) {
			case 1://コンビニ打ち上げ
				if (UnityEngine.Random.Range (0, 10) > 1) {
					like++;
					managerUpFlg = true;
				}
				break;
			case 2://普通の打ち上げ
				if (UnityEngine.Random.Range (0, 10) > 1) {
					like += 2;
					managerUpFlg = true;
				}
				break;
			case 3://盛大！焼肉打ち上げ
				like += 3;
				managerUpFlg = true;
				break;
			// This event type gives no affinity, so managerUpFlg stays false.
			case 4://極秘プロジェクト
				break;
			default:
				break;
			}
			// Capped at 100: a stored 99 plus 3 from type 3 is saved as 100.
			if (like > 100) {
				like = 100;
			}
			myPrefs.SetInt ("myManager" + myManager, like);
			PlayerPrefs.Save();
		}

		// Runs after the loops because the message list reads the no codes and managerUpFlg set
		// above.
		showTalkWindow (drinkType);

		DataBaseManager.compMissionSimple (1, 5);
	}

	//自主練習実行
	public void exePractice ()
	{
		//選手情報を取得
		initPlayer ();
		Manager.showMenuType = 9;

		foreach (DataRow itm in player.Rows) {
			// Each player joins with chance attend/120, since Range(0, 120) gives 0 to 119; attend
			// 60 joins half the time. The player with ID 48001 always joins.
			if (UnityEngine.Random.Range (0, 120) < (int)itm ["attend"] || itm ["ID"].ToString () == "48001") {
				itm ["no"] = 1;
			} else {
				itm ["no"] = 0;
			}
		}

		int joinNum = player.Select ("no = " + 1).Length;
		// With fewer than six joiners nothing is updated and only the shortfall message is shown.
		if (joinNum < 6) {
			showPracticeTalkWindow (true, joinNum);
		} else {
			foreach (DataRow itm in player.Rows) {
				// Teamwork gain is the head count above five, capped at 10: 8 joiners give 3, 15
				// or more give 10.
				int coop = joinNum - 5 >= 10 ? 10 : joinNum - 5;

				// Each joiner gains with an 80% chance; of those, Range(0, 100) > 96 (97 to 99,
				// 3%) tries to widen the position instead of raising teamwork.
				if ((int)itm ["no"] == 1 && UnityEngine.Random.Range (0, 10) > 1) {
					if (UnityEngine.Random.Range (0, 100) > 96) {
						itm ["no"] = 3;

						int utility = (int)itm ["utility"];
						// Half the time (rolls 5 to 9) the last decimal digit is changed,
						// otherwise the tens digit.
						if (UnityEngine.Random.Range (0, 10) > 4) {//円陣に補強を選択した場合
							// When the digit is already 1 the row falls back to code 2 and gets
							// the teamwork gain instead.
							if (Common.getIntDigit (utility, 1) == 1) {//既に補強されていた場合
								itm ["no"] = 2;
							} else if (Common.getIntDigit (utility, 1) == 0) {
								utility /= 10;
								// Swaps in a new last digit of 7 to 9: 1230 becomes 1237 to 1239.
								utility = utility * 10 + UnityEngine.Random.Range (7, 10);
							} else {
								utility /= 10;
								// Any other digit is replaced by 1, so 1234 becomes 1231.
								utility = utility * 10 + 1;
							}
						} else {
							if (Common.getIntDigit (utility, 2) == 1) {//既に補強されていた場合
								itm ["no"] = 2;
							} else if (Common.getIntDigit (utility, 2) == 0) {
								int m = utility / 100;
								// Keeps hundreds and above, sets a tens digit of 3 to 6, then adds
								// back getIntDigit(utility, 1): for 1205 with a roll of 4, m is
								// 1240.
								m = m * 100 + UnityEngine.Random.Range (3, 7) * 10;
								utility = m + Common.getIntDigit (utility, 1);
							} else {
								int m = utility / 100;
								// Other tens digits become 1: m is the value from hundreds up plus
								// 10.
								m = m * 100 + 10;
								utility = m + Common.getIntDigit (utility, 1);
							}
						}
						// Only code 3 rows reach updPlayerUtility; code 2 here means the chosen
						// digit was already 1.
						if ((int)itm ["no"] == 2) {//2:覚醒
							DataBaseManager.updPlayerCoop (itm ["ID"].ToString (), coop);
						} else {//3:ポジパ
							DataBaseManager.updPlayerUtility (itm ["ID"].ToString (), utility);
						}
					} else {						
						itm ["no"] = 2;
						DataBaseManager.updPlayerCoop (itm ["ID"].ToString (), coop);
					}
				}
			}
			showPracticeTalkWindow (false, joinNum);
		}
	}

	//選手情報を取得
	public void initPlayer ()
	{
		// Replaces the whole table, dropping any no codes written earlier, and reloads the manager
		// id (default 1).
		player = DataBaseManager.selectPlayer ();
		myManager = myPrefs.GetInt ("myManager", 1);
	}

	//プレハブを表示
	public void dispScrollView ()
	{
		int rowCount = player.Rows.Count;
		// The extra row is the manager, omitted for type 4; the count must match the rows
		// initWindow built.
		if (drinkType != 4) {
			rowCount++;
		}
		for (int i = 0; i < rowCount; i++) {
			// Index Rows.Count is the manager row; it is always last, so the loop ends there.
			if (i == player.Rows.Count) {
				nameText [i].text = Common.getManagerName (myManager);
				arousalImg [i].gameObject.SetActive (false);
				break;
			} else {
				nameText [i].text = player.Rows [i] ["name"].ToString ();

				//覚醒状態
				if ((int)player.Rows [i] ["state"] >= 10) {
					arousalImg [i].gameObject.SetActive (true);
				} else {
					arousalImg [i].gameObject.SetActive (false);
				}

				//やる気
				attendImg [i].sprite = Common.getPlayerAbilitySprite (int.Parse (player.Rows [i] ["attend"].ToString ()));
			}
		}
	}

	//人数選択
	public void allSelect (bool selected)
	{
		// Also bounded by joinTgl.Count, since type 4 has no manager row to tick.
		for (int i = 0; i < player.Rows.Count + 1 && i < joinTgl.Count; i++) {
			joinTgl [i].isOn = selected;
		}
	}

	//リストボタン押した時の動作
	public void onClickScrollBtn (int row)
	{		
		if (joinTgl [row].isOn) {
			joinTgl [row].isOn = false;
		} else {
			joinTgl [row].isOn = true;
		}
	}

	//チェックが変更時
	public void changeToggle (int row)
	{
		// The manager toggle only sets managerJoinFlg; player toggles write the no column that
		// exeDrink reads.
		if (row == player.Rows.Count) {	//監督の場合
			if (joinTgl [row].isOn) {
				num++;
				managerJoinFlg = true;
			} else {
				num--;
				managerJoinFlg = false;
			}
		} else {
			if (joinTgl [row].isOn) {
				num++;
				player.Rows [row] ["no"] = 1;
			} else {
				num--;	
				player.Rows [row] ["no"] = 0;
			}
		}
		numText.text = num.ToString ();
		// Cost is head count times the per-head price: 4 ticked for type 2 gives 120.
		needPointText.text = (num * getNeedPoint (drinkType)).ToString ();
		// Red marks a cost above the stored points, the same test isCheckPoint applies.
		if (stadiumPoint < num * getNeedPoint (drinkType)) {
			numText.color = Color.red;
			needPointText.color = Color.red;
		} else {
			numText.color = Color.white;
			needPointText.color = Color.white;
		}
	}

	//ウィンドウを表示
	public void showWindow (int type)
	{
		// Must be set before initWindow and dispScrollView, which both size the list from it.
		drinkType = type;
		window.SetActive (true);	//ウィンドウを表示
		switch (drinkType) {
		case 1:
			DrinkText.text = "コンビニ打ち上げ";
			break;
		case 2:
			DrinkText.text = "ふつうに打ち上げ";
			break;
		case 3:
			DrinkText.text = "盛大！焼肉打ち上げ";
			break;
		case 4:
			DrinkText.text = "極秘プロジェクト";
			break;
		default:
			break;
		}

		//ウィンドウ初期化
		initWindow ();

		//スクロールビュー描画
		dispScrollView ();
	}

	//ウィンドウ初期化
	public void initWindow ()
	{
		//スクロールビューの配下を全て削除
		foreach (Transform child in transform) {
			// Old rows are removed so the index-named rows and parallel lists start again from
			// zero.
			Object.Destroy (child.gameObject);
		}			
		num = 0;
		managerJoinFlg = false;
		managerUpFlg = false;
		numText.text = "0";
		needPointText.text = "0";

		//選手情報を取得
		initPlayer ();

		//グラウンドポイント取得
		stadiumPoint = myPrefs.GetInt ("stadiumPoint", 0);
		StadiumPointText.text = stadiumPoint.ToString () + "P";

		obj = new List<GameObject> ();
		nameBtn = new List<Button> ();
		nameText = new List<Text> ();
		joinTgl = new List<Toggle> ();
		attendImg = new List<Image> ();
		arousalImg = new List<Image> ();
		int rowCount = player.Rows.Count;
		if (drinkType != 4) {
			rowCount++;
		}
		for (int i = 0; i < rowCount; i++) {
			obj.Add (Instantiate (prefab));
			obj [i].name = i.ToString ();
			obj [i].transform.SetParent (transform, false);
			nameBtn.Add (obj [i].GetComponent<Button> ());
			foreach (Transform child in obj [i].transform) {
				// Child names must be NameTxt, DrinkTgl and ArousalImg for the parallel lists to
				// stay aligned with the row index.
				if (child.name == "NameTxt") {
					nameText.Add (child.GetComponent<Text> ());
				} else if (child.name == "DrinkTgl") {
					joinTgl.Add (child.GetComponent<Toggle> ());
					// The toggle's Background image doubles as the motivation icon set in
					// dispScrollView.
					attendImg.Add (child.FindChild ("Background").gameObject.GetComponent<Image> ());
				} else if (child.name == "ArousalImg") {
					arousalImg.Add (child.GetComponent<Image> ());
				}
			}
		}
	}

	//打ち上げできるかどうかチェック
	public int isCheckPoint ()
	{
		// Returns 1 when nobody is ticked, 2 when points fall short, 0 when the event can run;
		// exeDrink proceeds only on 0.
		if (num == 0) {
			return 1;
		} else if (stadiumPoint < int.Parse (needPointText.text)) {
			return 2;
		} else {
			return 0;
		}
	}

	//ウィンドウを閉じる
	public void closeWindow ()
	{
		window.SetActive (false);	//ウィンドウを非表示
	}

	//打ち上げに必要なポイント
	int getNeedPoint (int type)
	{
		// Per-head cost; an unknown type costs 0.
		int needPoint = 0;
		switch (type) {
		case 1:
			needPoint = 5;
			break;
		case 2:
			needPoint = 30;
			break;
		case 3:
			needPoint = 50;
			break;
		case 4:
			needPoint = 200;
			break;
		default:
			break;
		}
		return needPoint;
	}

	//打ち上げ後は話しかけに変更
	public void showTalkWindow (int messageType)
	{
		string sentence1 = string.Empty;
		string sentence2 = string.Empty;
		string sentence3 = string.Empty;
		switch (messageType) {
		case 1://やる気上昇（少）
			sentence1 = "今回はコンビニで1杯することに。";
			sentence2 = "カンパーイ！";
			sentence3 = "ｻﾞﾜｻﾞﾜ・・・。";
			break;
		case 2://やる気上昇（中）
			sentence1 = "いつもの店で飲み明かした";
			sentence2 = "カンパーイ！";
			sentence3 = "ｻﾞﾜｻﾞﾜ・・・。";
			break;
		case 3://やる気上昇（大）
			sentence1 = "たまには焼肉だーー！";
			sentence2 = "カンパーイ！";
			sentence3 = "ｻﾞﾜｻﾞﾜ・・・。";
			break;
		case 4://味を占める
			sentence1 = "俺たちは夜の街へ身をくらませた";
			sentence2 = "・・・。";
			sentence3 = "！！！";
			break;
		default:
			break;
		}

		List<string> textList = new List<string> ();
		List<int> faceList = new List<int>();
		textList.Add (sentence1);
		textList.Add (sentence2);
		textList.Add (sentence3);
		faceList.Add (0);
		faceList.Add (0);
		faceList.Add (0);

		//やる気アップした選手情報を取得
		if (player.Select ("no >= " + 2).Length == 0 && !managerUpFlg) {
			textList.Add ("充実した時間を過ごした。");
			faceList.Add (0);
		} else {
			foreach (DataRow itm in player.Rows) {
				// Motivation lines come first, then the manager, then awakenings, so a code 3 row
				// gets both a motivation line and an awakening line.
				if ((int)itm ["no"] == 2 || (int)itm ["no"] == 3) {
					textList.Add (itm ["name"] + "のやる気が上がった。");
					faceList.Add (1);
				}
			}
			if (managerUpFlg) {
				textList.Add (Common.getManagerName (myManager) + "の好感度が上がった。");
				faceList.Add (1);
			}
			foreach (DataRow itm in player.Rows) {
				if ((int)itm ["no"] == 3) {
					textList.Add (itm ["name"] + "が何かに目醒めた！");
					faceList.Add (1);
				}
			}
		}
		// textList and faceList are built in step, one face index per line.
		talkWindow.SetText (textList, faceList);
	}

	//練習後は話しかけに変更
	public void showPracticeTalkWindow (bool errorFlg, int joinNum)
	{
		List<string> textList = new List<string> ();
		List<int> faceList = new List<int>();
		textList.Add ("さぁチームで練習するぞ!!");
		faceList.Add (0);//顔グラ：普通

		if (errorFlg) {
			textList.Add ("・・・。");
			faceList.Add (0);//顔グラ：普通
			textList.Add (joinNum + "人しか集まらなかった。");
			faceList.Add (2);//顔グラ：怒
			textList.Add ("次はもっと人が集まるといいなぁ");
			faceList.Add (0);//顔グラ：普通
		} else {
			//練習で参加した選手情報を取得
			foreach (DataRow itm in player.Rows) {
				// Every joiner is listed, followed by its gain if it got one; code 1 means joined
				// without a gain.
				if ((int)itm ["no"] == 1 || (int)itm ["no"] == 2 || (int)itm ["no"] == 3) {
					textList.Add (itm ["name"] + "が練習に参加した。");
					faceList.Add (0);//顔グラ：普通
				}
				if ((int)itm ["no"] == 2) {
					textList.Add (itm ["name"] + "の連携が上がった。");
					faceList.Add (1);//顔グラ：嬉
				} else if ((int)itm ["no"] == 3) {
					textList.Add (itm ["name"] + "の守備位置が広がった。");
					faceList.Add (1);//顔グラ：嬉
				}
			}
		}
		talkWindow.SetText (textList, faceList);
	}
}
