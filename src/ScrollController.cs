/*
 * Builds one prefab row per player in a DataTable under this object and drives a scrollable roster
 * whose behavior depends on the integer mode. Rows can show names, order, positions, attendance or
 * retire markers, and row clicks are forwarded to the education, order, individual or ready
 * screens. initPlayer loads the table for the current mode, Start instantiates rows and caches
 * their child components in per-row lists, then dispScrollView fills them in and setDefaultNumber
 * sets the participant count. In the order-editing modes, a two-click protocol swaps order values
 * on name buttons and positions on position buttons, tracked by selectedRow, nameSelected and
 * posSelected. The class also charges stadium points for an optional present at game start,
 * animates the shown total with iTween, and stores retirements before rebuilding its rows by
 * calling Start again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using UnityEngine.UI;

public class ScrollController : MonoBehaviour {
	/// <summary>
	/// Key under which the stadium point total is kept in myPrefs; initPresent reads it and
	/// startGame writes the reduced total back.
	/// </summary>
	private string stadiumPointKey = "stadiumPoint";

	[SerializeField] GameObject prefab;
	/// <summary>
	/// Selects which branch every method takes; the code tests the values 0 to 7.
	/// </summary>
	public int mode;
	public Education education;
	public Order order;
	public Individual individual;
	public GameOrder gameOrder;
	public Ready ready;
	public Retire retire;
	/// <summary>
	/// Set by a second click on the already selected name button; the next name click then swaps
	/// order values with selectedRow.
	/// </summary>
	bool nameSelected;
	/// <summary>
	/// Set by the first click on a position button; the next position click toggles or swaps
	/// positions.
	/// </summary>
	bool posSelected;
	/// <summary>
	/// Index into both the row lists and player.Rows of the row picked by the last click; the swap
	/// handlers read it as the first row of a pair.
	/// </summary>
	public int selectedRow;
	public Button callBtn; 
	public Button orderChangeBtn;
	public Button orderCancelBtn;
	public GameObject orderRefWindow;
	/// <summary>
	/// Copied from myPrefs in initPresent and used as the base for every cost check and point
	/// animation; startGame does not update this copy after subtracting.
	/// </summary>
	int stadiumPoint;
	public Text StadiumPointText;
	public Toggle presentTgl;
	public DataTable player;
	/// <summary>
	/// obj, nameBtn and outline get one entry per row, so index i means row i; the child-based
	/// lists below stay aligned with rows only while every prefab has exactly one child of each
	/// kind.
	/// </summary>
	List<GameObject> obj;
	List<Button> nameBtn;
	List<Outline> outline;
	List<Text> orderText;
	List<Text> nameText;
	List<Text> posText;
	List<Button> posBtn;
	List<Outline> posOutline;
	public static int nowRow = 0;
	List<Button> readyBtn;
	public Text numberText;
	/// <summary>
	/// Count of participating players, shown with the 人 suffix and multiplied by presentType to
	/// price the present.
	/// </summary>
	public int joinNum;
	public Sprite joinImg;
	public Sprite undecideImg;
	public Sprite DeclineImg;
	public Sprite activeImg;
	public Sprite retireImg;


	void Awake() {
	}

	/// <summary>
	/// Also called again by saveRetire after the old rows are destroyed, so each list is recreated
	/// here instead of being appended to.
	/// </summary>
	void Start () {
		Debug.Log("ScrollController:Start");
		// Must run first because the row loop below is sized by player.Rows.Count.
		initPlayer();
		obj = new List<GameObject>();
		nameBtn = new List<Button>();
		outline = new List<Outline>();
		nameText = new List<Text>();
		orderText = new List<Text>();
		posText = new List<Text>();
		posBtn = new List<Button>();
		posOutline = new List<Outline>();
		readyBtn = new List<Button>();
		for(int i = 0 ; i < player.Rows.Count; i++){
			// One prefab instance per player row, named by its row index.
			obj.Add(Instantiate(prefab));
			obj[i].name = i.ToString();
			// Passing false keeps the prefab's local layout values under this parent instead of
			// preserving its world position.
			obj[i].transform.SetParent(this.transform, false);
			nameBtn.Add(obj[i].GetComponent<Button>());
			outline.Add(nameBtn[i].gameObject.GetComponent<Outline>());

			foreach(Transform child in obj[i].transform)
			{
				if(child.name == "OrderTxt") {
					orderText.Add(child.GetComponent<Text>());
				} else if(child.name == "NameTxt") {
					nameText.Add(child.GetComponent<Text>());
				} else if(child.name == "PosBtn" ) {
					// Both renamed forms contain "pos", which is how dispScrollView later
					// recognizes the position child with IndexOf.
					if(mode == 2 || mode == 7 || mode == 0) {
						child.name = i.ToString() + "posReady" ;
					} else {
						child.name = i.ToString() + "position" ;
					}
					posText.Add(child.GetComponentInChildren<Text>());
					posBtn.Add(child.GetComponentInChildren<Button>());
					// Reads posBtn[i], so it relies on each earlier prefab having added exactly
					// one position button.
					posOutline.Add(posBtn[i].gameObject.GetComponent<Outline>());
				} else {
					// Any child not matched above is treated as the ready button and renamed so it
					// no longer contains "pos".
					child.name = i.ToString() + "ready" ;
					readyBtn.Add(child.GetComponentInChildren<Button>());
				}
			}
		}
		// Highlights row 0, so at least one row is assumed; with an empty table the index into
		// nameBtn fails.
		dispScrollView(0);
		setDefaultNumber();
	}

	/// <summary>
	/// Only acts in mode 3. The order is saved first, then the count excludes rows whose game_pos
	/// was toggled to -1. initPresent runs last because the present cost depends on joinNum.
	/// </summary>
	public void setDefaultNumber() {
		if(mode == 3) {
			saveGameOrder();
			joinNum = player.Select("ready = 1 and game_pos <> -1").Length;
			numberText.text = joinNum.ToString() + "人";
			initPresent();
		}
	}


	/*
	* プレイヤースクロール表示
	*/
	public void initPlayer() {
		// The full roster is always loaded first; modes 3, 4, 5 and 6 then replace it with their
		// own table.
		player = DataBaseManager.selectPlayer();

		if(mode == 1) {

			controlBtn(false);

		} else if(mode == 2) {

			// Attendance correction and the initial attendance calculation run only while
			// initCalcFlg is 0; storing 1 makes later visits keep the already computed state.
			if(myPrefs.GetInt("initCalcFlg", 0) == 0) { //初回実行判定
				player = Common.attendCorrection(player); //出場調整
				player = ready.initAttendCalc(player); //初期出席状況決定
				myPrefs.SetInt("initCalcFlg", 1); //初回実行判定
				PlayerPrefs.Save ();
			}

		} else if(mode == 7){
			// Every player starts counted as active; marking a row for retirement in
			// onClickScrollBtn lowers this count.
			joinNum = DataBaseManager.selectPlayer().Rows.Count;
			numberText.text = joinNum.ToString() + "人";

		} else if(mode == 3) {

			player = DataBaseManager.selectJoinPlayer();

		} else if(mode == 4) {

			// Defaults of month 4, week 1 and league rank 8 apply when the keys are absent.
			int month = myPrefs.GetInt("month", 4);
			int weekno = myPrefs.GetInt("week", 1);
			int leagueRank = myPrefs.GetInt("leagueRank", 8);
			DataRow schedule = Common.getEnemyTeam(month, weekno, leagueRank); //敵チームの情報を取得
			player = Common.getEnemyPlayer((int)schedule["no"]); //学年調整

		} else if(mode == 6 || mode == 5) {
			// The sort type is reset to 0 before changeSortRecord reads the TeamBtn static fields.
			TeamBtn.sortType = 0;
			changeSortRecord();
		}
	}

	/// <summary>
	/// When presentType is 0 the toggle is hidden; otherwise it is on only if presentFlg is 1 and
	/// the points cover the cost, so a saved choice is dropped when points have run short.
	/// </summary>
	private void initPresent() {
		stadiumPoint = myPrefs.GetInt(stadiumPointKey, 0);
		if(PlayerPrefs.GetInt("presentType", 0) == 0) {
			presentTgl.gameObject.SetActive(false);
		} else if(PlayerPrefs.GetInt("presentFlg", 0) == 1) {
			if(!isCheckStadiumPoint()) {
				presentTgl.isOn = false;
			} else {
				presentTgl.isOn = true;
			}
		} else {
			presentTgl.isOn = false;
		}
		//セレクタとほぼ同じ処理
		initSetStadiumPoint();
	}

	/*
	* オーダー参照ボタン押下時
	*/ 
	public bool openOrderRefWindow () {
		//注意：ボタンの活性非活性でboolを制御できない
		if(orderChangeBtn.image.color == Color.white) {
			// controlBtn always sets the color together with interactable, so white here means the
			// order buttons are enabled.
			orderRefWindow.SetActive(true);
			return true;
		}
		return false;
	}
	public void closeOrderRefWindow () {
		orderRefWindow.SetActive(false);
	}

	/*
	* オーダー保存実行処理（入れ替え・視線）
	*/ 
	public bool saveOrder() {
		//オーダー埋まってないと更新できない
		for(int i = 0; i < 9; i++) {
			if((int)player.Rows[i]["pos"] == 0) {
				return true;
			}
		}

		// Reaching here means each of the first nine rows has a nonzero pos (-1 counts as filled).
		// A false return means saved, and true means the order was incomplete and nothing was
		// written.
		DataBaseManager.updOrderPlayer(player);
		controlBtn(false);
		return false;
	}
	public void checkGameOrder() {
		// With fewer than nine players, the scene loads at once, skipping the count and position
		// checks, the saveGameOrder call and the present charge.
		if(player.Rows.Count < 9) {
			gameOrder.loadScene("Game");
		} else if(joinNum < 9) {
			MessageController.AddAction(() => { MessageController.SetText("＊Information＊", "スタメンの人数が足りません。", false, 1);});
		} else if(!isCheckPos()) {
			// A position that fails isCheckPosition asks the player to confirm; startGame is not
			// called from this branch.
			gameOrder.showConfirmWindow();
		} else {
			startGame();
		}
	}

	/*
	* 試合開始（差し入れ分のスタジアムPを引く）
	*/
	public void startGame() {
		// The order is saved before the charge so the stored order matches what the game scene
		// loads.
		saveGameOrder();
		if(presentTgl.isOn) {
			// Cost is joinNum times presentType, as shown and checked by changePresent.
			int reduceStadiumPoint = joinNum * PlayerPrefs.GetInt("presentType", 0);
			// Example: 100 points, joinNum 9 and presentType 5 store 55.
			myPrefs.SetInt(stadiumPointKey, stadiumPoint - reduceStadiumPoint);
			PlayerPrefs.Save ();
		}
		gameOrder.loadScene("Game");
	}

	/*
	* ゲームオーダー保存（シーン切り替わるタイミングで動かす）
	*/ 
	public void saveGameOrder() {
		//更新
		DataBaseManager.updGameOrder(player);
	}


	/*
	* 差し入れセレクターに対する処理
	*/
	public void initSetStadiumPoint() {
		// With the toggle off or the points short, from and to are equal, so the text is just set
		// to the current total. Example: 60 points, joinNum 9 and presentType 5 animate from 60 to
		// 15.
		int presentCost = 0;
		if(presentTgl.isOn && isCheckStadiumPoint()) {
			presentCost = joinNum * PlayerPrefs.GetInt("presentType", 0);
		}
		changePointAnimation(stadiumPoint, stadiumPoint - presentCost);
	}
	/// <summary>
	/// Called when the toggle changes and when joinNum changes in mode 3. It turns the toggle back
	/// off if the points are short, and otherwise stores presentFlg and animates between the total
	/// with and without the cost.
	/// </summary>
	public void changePresent () {
		//差し入れするときに持っているポイントでしなかったかを確認
		int prePoint = 0;
		if(isCheckStadiumPoint()) {
			// prePoint is filled whenever the points suffice, regardless of the toggle; if they do
			// not, it stays 0 and switching off animates no change.
			prePoint = joinNum * PlayerPrefs.GetInt("presentType", 0);
		}
		
		//スタジアムポイントの不足がないかいなかの判定
		if(presentTgl.isOn && isCheckStadiumPoint()) {
			PlayerPrefs.SetInt("presentFlg", 1);
			changePointAnimation(stadiumPoint, stadiumPoint - prePoint);
		} else if(presentTgl.isOn && !isCheckStadiumPoint()){
			presentTgl.isOn = false;
			MessageController.AddAction(() => { MessageController.SetText("＊Information＊", "差入れするだけのスタジアムPがありません。", false, 1);});
		} else {
			PlayerPrefs.SetInt("presentFlg", 0);
			changePointAnimation(stadiumPoint - prePoint, stadiumPoint);
		}
	}
	private bool isCheckStadiumPoint () {
		// An exact match passes: 45 points with joinNum 9 and presentType 5 returns true.
		if(stadiumPoint < joinNum * PlayerPrefs.GetInt("presentType", 0)) {
			return false;
		}
		return true;
	}

	/*
	* 退部保存
	*/
	public void saveRetire() {
		// Rows marked with ready 3 in mode 7 are written as retired, then deleted, then the table
		// is reloaded. Any positions the retired players held are handed to the remaining rows,
		// and the order is renumbered, stored and the rows rebuilt.
		retire.hideConfirmWindow();

		List<string> retirePlayer = new List<string>();
		List<int> posPlayerNo = new List<int>();
		foreach(DataRow tmpData in player.Rows) {
			if((int)tmpData["ready"] == 3) {
				retirePlayer.Add((string)tmpData["name"]);
				if((int)tmpData["pos"] > 0) {
					// Only positive positions are kept for refilling; 0 and -1 are not passed on.
					posPlayerNo.Add((int)tmpData["pos"]);
				}
				DataBaseManager.updPlayerReady(tmpData["ID"].ToString(), 3);
			}
		}

		DataBaseManager.deleteRetirePlayer();
		// Reloads by mode; in mode 7 this also resets joinNum to the new row count.
		initPlayer();

		//退部選手がポジション選手だった場合、そこを補充する処理
		for(int i = 0; i < player.Rows.Count; i++){
			DataRow tmpData = player.Rows[i];
			// Freed positions go to the remaining rows with pos of 0 or less, in row order.
			// Example: if the retirees held 2 and 6, the first such row gets 2 and the next gets
			// 6.
			if((int)tmpData["pos"] <= 0 && posPlayerNo.Count > 0) {
				tmpData["pos"] = posPlayerNo[0];
				posPlayerNo.RemoveAt(0);
			}
			// Makes seq run 1 to n with no gaps left by the deleted rows.
			tmpData["seq"] = i+1;
		}
		DataBaseManager.updOrderPlayer(player);

		//表示
		string retireMessage = string.Empty;
		for(int i = 0; i < retirePlayer.Count; i++) {
			if(i != 0) {
				retireMessage += "\n";
			}
			retireMessage += retirePlayer[i].ToString() + "がチームを離れました。";
		}
		// The lambda captures the finished message string, so it is complete whenever the message
		// queue runs it.
		MessageController.AddAction(() => { MessageController.SetText("＊Information＊", retireMessage, false, 0);});

		//復元
		foreach (Transform child in this.gameObject.transform) {
			// Destroy is deferred to the end of the frame, but Start walks only the children of
			// the new instances, so the old rows never enter the rebuilt lists.
			Destroy(child.gameObject);
		}
		Start();
	}
	/*
	* 退部完了ウィンドウの表示（onclick専用メソッド）
	*/
	public void confirmWindow() {
		// Equal counts mean no one is marked (error 1), fewer than nine left is error 0, and an
		// attention player among those marked is error 2.
		if(joinNum == player.Rows.Count) {
			retire.showErrorWindow(1);
		} else if(joinNum < 9) {
			retire.showErrorWindow(0);
		} else if(isCheckAttention()) {
			retire.showErrorWindow(2);
		} else {
			retire.showConfirmWindow();
		}
	}
	private bool isCheckAttention() {
		foreach(DataRow tmpData in player.Rows) {
			// True as soon as any row has attention 1 and ready 3.
			if((int)tmpData["attention"] == 1 && (int)tmpData["ready"] == 3) {
				return true;
			}
		}
		return false;
	}

	/*
	* デフォルトオーダーで更新
	*/
	public void resetGameOrder() {
		// Stores the default order; the rows shown here are not reloaded.
		DataBaseManager.updDefaultOrder();
	}


	/*
	* 試合選手
	*/
	public void changeSortRecord() {
		// Replaces the table with one sorted by the TeamBtn static settings; the caller has to
		// redraw the rows.
		player = Common.getSortPlayerWithKey(TeamBtn.pithcerIndividual, TeamBtn.careerFlg, TeamBtn.sortType);
	}

	/*
	* スクロール初期表示部分
	*/
	public void dispScrollView(int initRow) {
		if(mode == 4 || mode == 6 || mode == 5) {
			for(int i = 0; i < player.Rows.Count; i++) {
				nameText[i].text = player.Rows[i]["name"].ToString();
			}
		} else if(mode == 0) {
			for(int i = 0; i < player.Rows.Count; i++) {
				// Rows are matched to display slots by index, so the table order must match the
				// order the prefabs were created in.
				foreach(Transform child in obj[i].transform) {
					if(child.name == "NameTxt") {
						nameText[i].text = player.Rows[i]["name"].ToString();
					} else if(child.name.IndexOf("pos") >= 0) {
						posText[i].text = Common.getPositionString(int.Parse(player.Rows[i]["pos"].ToString()));
					} 
				}
			}
		} else if(mode == 1 || mode == 2) {
			for(int i = 0; i < player.Rows.Count; i++) {
				foreach(Transform child in obj[i].transform) {
					if(child.name == "OrderTxt") {
						orderText[i].text = " " + player.Rows[i]["seq"].ToString();
					} else if(child.name == "NameTxt") {
						nameText[i].text = player.Rows[i]["name"].ToString();
					} else if(child.name.IndexOf("pos") >= 0) {
						posText[i].text = Common.getPositionString(int.Parse(player.Rows[i]["pos"].ToString()));
					} else {
						readyBtn[i].image.sprite  = getReadyImg(int.Parse(player.Rows[i]["ready"].ToString()));
					}
				}
			}
		} else if(mode == 7) {
			for(int i = 0; i < player.Rows.Count; i++) {
				foreach(Transform child in obj[i].transform) {
					if(child.name == "OrderTxt") {
						orderText[i].text = " " + player.Rows[i]["seq"].ToString();
					} else if(child.name == "NameTxt") {
						nameText[i].text = player.Rows[i]["name"].ToString();
					} else if(child.name.IndexOf("pos") >= 0) {
						posText[i].text = Common.getPositionString(int.Parse(player.Rows[i]["pos"].ToString()));
					} else {
						readyBtn[i].image.sprite  = getRetireImg(int.Parse(player.Rows[i]["ready"].ToString()));
					}
				}
			}
		} else if(mode == 3) {

			// nameCount and posCount point at the next row not yet placed. A slot shows that row
			// only if its game_seq equals the slot number; otherwise the slot stays blank and is
			// remembered for a second pass.
			int nameCount = 0;
			int posCount = 0;
			List<int> tmpNameReserveList = new List<int>();
			List<int> tmpPosReserveList = new List<int>();

			//オーダー通りに表示
			for(int i = 0; i < player.Rows.Count; i++) {
				foreach(Transform child in obj[i].transform) {
					if(child.name == "OrderTxt") {
						orderText[i].text = " " + (i+1).ToString();
					} else if(child.name == "NameTxt") {
						// Example: game_seq 1, 0, 0 shows row 0 in slot 0; slots 1 and 2 stay
						// blank and are later filled by rows 1 and 2 with game_seq 2 and 3.
						if( i+1 == (int)player.Rows[nameCount]["game_seq"] ) {
							nameText[i].text = player.Rows[nameCount]["name"].ToString();
							player.Rows[nameCount]["game_seq"] = i+1;
							nameCount++;
						} else {
							nameText[i].text = string.Empty;
							tmpNameReserveList.Add(i);
						}
					} else {
						if( i+1 == (int)player.Rows[posCount]["game_seq"] ) {
							posText[i].text = Common.getPositionString(int.Parse(player.Rows[posCount]["game_pos"].ToString()));
							posCount++;
						} else {
							posText[i].text = string.Empty;
							tmpPosReserveList.Add(i);
						}
					}
				}
			}

			//ここに守備位置の再ソート呼び出し
			List<int> tmpPosList = Common.selectFittestPos(player);

			// Remaining rows fill the blank slots in row order, and each row's game_seq is
			// rewritten to its slot number.
			foreach (int dispRow in tmpNameReserveList) {
				nameText[dispRow].text = player.Rows[nameCount]["name"].ToString();
				player.Rows[nameCount]["game_seq"] = dispRow+1;
				nameCount++;
				if(nameCount >= player.Rows.Count) {
					break;
				}
			}

			foreach (int dispRow in tmpPosReserveList) {
				// Falls back to each row's normal pos when the fitted list is empty or there are
				// fewer than nine players; otherwise fitted positions are handed out in list
				// order.
				if(tmpPosList.Count == 0 || player.Rows.Count < 9) {
					posText[dispRow].text = Common.getPositionString((int)player.Rows[posCount]["pos"]);
					player.Rows[posCount]["game_pos"] = player.Rows[posCount]["pos"];
				} else {
					posText[dispRow].text = Common.getPositionString(tmpPosList[0]);
					player.Rows[posCount]["game_pos"] = tmpPosList[0];
					tmpPosList.RemoveAt(0);
				}
				posCount++;
				if(posCount >= player.Rows.Count) {
					break;
				}
			}
			// Sorting by the rewritten game_seq makes row index match display slot for the click
			// handlers.
			player = Common.sortDataTableWithKey(player, "game_seq", false);
		}

		selectedRow = initRow;
		nameSelected = false;
		posSelected = false;
		// ColorBlock is a struct, so it is edited as a copy and assigned back to the button.
		ColorBlock buttonColorBlock = nameBtn[initRow].colors;
		buttonColorBlock.normalColor = Color.white;
		buttonColorBlock.highlightedColor = Color.white;
		nameBtn[initRow].colors = buttonColorBlock;
		// Only modes 1, 2 and 3 have position buttons with outlines and colors to reset.
		if(mode == 1 || mode == 2 || mode == 3) {
			posOutline[initRow].enabled = false;
			posBtn[initRow].colors = buttonColorBlock;
		}
		for(int i = 1; i < player.Rows.Count; i++){
			outline[i].enabled = false;
			nameBtn[i].colors = buttonColorBlock;
			if(mode == 1 || mode == 2 || mode == 3) {
				posOutline[i].enabled = false;
				posBtn[i].colors = buttonColorBlock;
			}

		}
		outline[initRow].enabled = true;

		// Redoes the red tinting so it matches the freshly loaded positions.
		if(mode == 1) {
			//初期表示の際の光らせ
			checkPosBtn("pos");
		} else if(mode == 3) {
			checkPosBtn("game_pos");
		}

		//読むボタン制御
		if(mode == 2) {
			// Enables or disables the call button for the row that is now selected.
			controlCallBtn();
		}
	}

	/*
	* 守備位置ボタンを光らせる部分
	*/
	private void checkPosBtn(string columnName) {
		for(int i = 0; i < player.Rows.Count; i++) {
			ColorBlock buttonColorBlock = posBtn[i].colors;
			// A position that does not pass isCheckPosition against the row's utility value is
			// tinted light red; a passing one is tinted white.
			if(Common.isCheckPosition((int)player.Rows[i][columnName], (int)player.Rows[i]["utility"])) {
				buttonColorBlock.normalColor = Color.white;
				buttonColorBlock.highlightedColor = Color.white;
			} else {
				buttonColorBlock.normalColor = new Color(1, 0.35f, 0.35f, 1f);
				buttonColorBlock.highlightedColor = new Color(1, 0.35f, 0.35f, 1f);
			}
			posBtn[i].colors = buttonColorBlock;
		}
	}
	private bool isCheckPos() {
		for(int i = 0; i < player.Rows.Count; i++) {
			// Returns false at the first row that fails; an empty table returns true.
			if(!Common.isCheckPosition((int)player.Rows[i]["game_pos"], (int)player.Rows[i]["utility"])) {
				return false;
			}
		}
		return true;
	}

	public static ColorBlock getButtonColor (Button btn, int type) {
		ColorBlock buttonColorBlock = btn.colors;
		// Type 0 gives dark green, 1 gives blue and 2 gives red; any other type returns the
		// button's colors unchanged.
		if(type == 0) {
			buttonColorBlock.normalColor = new Color(0, 0.42f, 0.09f, 1f);
			buttonColorBlock.highlightedColor = new Color(0, 0.42f, 0.09f, 1f);
		} else if(type == 1){
			buttonColorBlock.normalColor = new Color(0.27f, 0.21f, 0.97f, 1f);
			buttonColorBlock.highlightedColor = new Color(0.27f, 0.21f, 0.97f, 1f);
		} else if(type == 2){
			buttonColorBlock.normalColor = new Color(1, 0, 0.09f, 1f);
			buttonColorBlock.highlightedColor = new Color(1, 0, 0.09f, 1f);
		}
		return buttonColorBlock;
	}
	public static ColorBlock getRetireButtonColor (Button btn, int type) {
		ColorBlock buttonColorBlock = btn.colors;
		// Type 3 gives red and anything else blue, matching getRetireImg's retired and active
		// split.
		if(type == 3) {
			buttonColorBlock.normalColor = new Color(1, 0, 0.09f, 1f);
			buttonColorBlock.highlightedColor = new Color(1, 0, 0.09f, 1f);
		} else {
			buttonColorBlock.normalColor = new Color(0.27f, 0.21f, 0.97f, 1f);
			buttonColorBlock.highlightedColor = new Color(0.27f, 0.21f, 0.97f, 1f);
		}
		return buttonColorBlock;
	}

	/// <summary>
	/// Sets interactable and color together because openOrderRefWindow tests the color, not
	/// interactable.
	/// </summary>
	private void controlBtn(bool canFlg) {
		if(canFlg) {
			orderChangeBtn.interactable = true;
			orderChangeBtn.image.color = Color.white;
			orderCancelBtn.interactable = true;
			orderCancelBtn.image.color = Color.white;
		} else {
			orderChangeBtn.interactable = false;
			orderChangeBtn.image.color = Color.gray;
			orderCancelBtn.interactable = false;
			orderCancelBtn.image.color = Color.gray;
		}
	}
	public void onClickScrollBtn(int row){
		// Row clicks are ignored during tutorial step 14.
		if(Tutorial.tutorialNo == 14) {
			return;
		}
		for(int i = 0; i < outline.Count; i++){
			if(mode == 1 || mode == 2 || mode == 3) {
				posOutline[i].enabled = false;
			}
			if(i == row) {
				outline[i].enabled = true;
			} else {
				outline[i].enabled = false;
			}
			if(mode == 1 || mode == 2 || mode == 3) {
				// Clears the pending position highlight on the previously selected row.
				ColorBlock buttonColorBlock = posBtn[selectedRow].colors;
				buttonColorBlock.normalColor = Color.white;
				buttonColorBlock.highlightedColor = Color.white;
				posBtn[selectedRow].colors = buttonColorBlock;
			}
		}

		if(mode == 0) {
			if(Tutorial.tutorialNo == 21) {
				Tutorial.tutorialNo++;
				education.tutorialController(Tutorial.tutorialNo);
			}
			education.setPlayerStatus(row);
		} else if(mode == 4) {
			order.setPlayerStatus(player, row);
		} else if(mode == 2) {
			selectedRow = row;//選択行記録処理
			order.setPlayerStatus(player, row);
			//ボタンの制御
			controlCallBtn();
		} else if(mode == 7) {
			
			//状態変更処理
			if((int)player.Rows[row]["ready"] != 3) {
				// Toggles only between 3 and 0, so switching a row back sets ready to 0 whatever
				// value it held before.
				player.Rows[row]["ready"] = 3;
				readyBtn[row].image.sprite = retireImg;
				joinNum--;
			} else {
				player.Rows[row]["ready"] = 0;
				readyBtn[row].image.sprite = activeImg;
				joinNum++;
			}
			numberText.text = joinNum.ToString() + "人";

			order.setPlayerStatus(player, row);
			
		} else if(mode == 6 || mode == 5) {
			individual.setPlayerRecord(row);
		} else if( mode == 1 || mode == 3) {
			if(posSelected) {
				posSelected = false;
				ColorBlock buttonColorBlock = nameBtn[selectedRow].colors;
				buttonColorBlock.normalColor = Color.white;
				buttonColorBlock.highlightedColor = Color.white;
				posBtn[selectedRow].colors = buttonColorBlock;
			}

			// A first click on a new row only selects it. A click on the row already selected arms
			// the swap and tints it, and the next click on any row performs the swap.
			if(!nameSelected) {
				order.setPlayerStatus(player, row);
				if(row == selectedRow) {
					if(Tutorial.tutorialNo == 13) {
						Tutorial.tutorialNo++;
						gameOrder.tutorialController(Tutorial.tutorialNo);
					}
					nameSelected = true;
					ColorBlock buttonColorBlock = nameBtn[row].colors;
					buttonColorBlock.normalColor = new Color(0.94f, 0.81f, 0.58f, 1f);
					buttonColorBlock.highlightedColor = new Color(0.94f, 0.81f, 0.58f, 1f);
					nameBtn[row].colors = buttonColorBlock;
				}
				selectedRow = row;//選択行記録処理
			} else {
				// During tutorial step 15 the swap must involve a different row; clicking the same
				// row returns and leaves the swap armed.
				if(Tutorial.tutorialNo == 15 && (int)player.Rows[row]["seq"] != (int)player.Rows[selectedRow]["seq"] ) {
					Tutorial.tutorialNo++;
					gameOrder.tutorialController(Tutorial.tutorialNo);
				} else if(Tutorial.tutorialNo == 15) {
					return;
				}
				nameSelected = false;
				//入れ替え部分
				int clickNumber = row;
				string colName;
				string colPos;
				if(mode == 3) {
					colName = "game_seq";
					colPos = "game_pos";
				} else {
					colName = "seq";
					colPos = "pos";
				}

				//活性判定
				if(mode == 1) {
					// In mode 1 the save and cancel buttons are enabled only when the two rows
					// differ.
					if((int)player.Rows[clickNumber][colName] != (int)player.Rows[selectedRow][colName]) {
						orderChangeBtn.interactable = true;
						orderChangeBtn.image.color = Color.white;
						orderCancelBtn.interactable = true;
						orderCancelBtn.image.color = Color.white;
					}
				}

				//順序入れ替え処理
				player.Rows[clickNumber][colName] = (selectedRow+1);
				player.Rows[selectedRow][colName] = (clickNumber+1);
				player = Common.sortDataTableWithKey(player, colName, false);

				//順番入れ替え表示処理
				orderText[selectedRow].text = " " + player.Rows[selectedRow][colName].ToString();
				nameText[selectedRow].text = player.Rows[selectedRow]["name"].ToString();
				posText[selectedRow].text = Common.getPositionString(int.Parse(player.Rows[selectedRow][colPos].ToString()));

				orderText[clickNumber].text = " " + player.Rows[clickNumber][colName].ToString();
				nameText[clickNumber].text = player.Rows[clickNumber]["name"].ToString();
				posText[clickNumber].text = Common.getPositionString(int.Parse(player.Rows[clickNumber][colPos].ToString()));


				//色を白に戻す
				ColorBlock buttonColorBlock = nameBtn[selectedRow].colors;
				buttonColorBlock.normalColor = Color.white;
				buttonColorBlock.highlightedColor = Color.white;
				nameBtn[selectedRow].colors = buttonColorBlock;
				// The clicked row becomes the selection for the next click.
				selectedRow = clickNumber;
			}
			if(mode == 1) {
				//初期表示の際の光らせ
				checkPosBtn("pos");
			} else if(mode == 3) {
				checkPosBtn("game_pos");
			}
		}
	}

	/*
	* 反転ボタンを押下したとき用メソッド
	*/
	public void onClickPositionBtn(int row) {
		// Position clicks are ignored during tutorial steps 13 to 15.
		if(Tutorial.tutorialNo == 13 || Tutorial.tutorialNo == 14 || Tutorial.tutorialNo == 15) {
			return;
		}

		//アウトライン処理（)
		for(int i = 0; i < posOutline.Count; i++){
			outline[i].enabled = false;
			if(i == row) {
				posOutline[i].enabled = true;
			} else {
				posOutline[i].enabled = false;
			}
		}

		// Cancels an armed name swap so that only one kind of selection is pending at a time.
		if(nameSelected) {
			nameSelected = false;
			ColorBlock buttonColorBlock = nameBtn[selectedRow].colors;
			buttonColorBlock.normalColor = Color.white;
			buttonColorBlock.highlightedColor = Color.white;
			nameBtn[selectedRow].colors = buttonColorBlock;
		}

		if(!posSelected) {
			posSelected = true;
			order.setPlayerStatus(player, row);
			selectedRow = row;
			ColorBlock buttonColorBlock = posBtn[row].colors;
			buttonColorBlock.normalColor = new Color(0.94f, 0.81f, 0.58f, 1f);
			buttonColorBlock.highlightedColor = new Color(0.94f, 0.81f, 0.58f, 1f);
			posBtn[row].colors = buttonColorBlock;
		} else {
			posSelected = false;
			order.setPlayerStatus(player, row);
			// In mode 3, a second click on the same position button switches game_pos between 0
			// and -1 to move the player in or out of the lineup. joinNum changes with it, and
			// other position values are left as they are.
			if(selectedRow == row && mode == 3) {
				if((int)player.Rows[row]["game_pos"] == 0) {
					player.Rows[row]["game_pos"] = -1;
					joinNum--;
				} else if((int)player.Rows[row]["game_pos"] == -1) {
					player.Rows[row]["game_pos"] = 0;
					joinNum++;
				}
				posText[row].text = Common.getPositionString (int.Parse(player.Rows[row]["game_pos"].ToString()));
				numberText.text = joinNum.ToString() + "人";

				// The new joinNum changes the cost, so the present is checked again and may be
				// switched off.
				if(presentTgl.isOn) {
					changePresent();
				}
			} else {
				// In mode 1 a second click on the same row switches pos between 0 and -1; the swap
				// that follows then exchanges the row with itself and changes nothing.
				if(selectedRow == row && mode == 1) {
					if((int)player.Rows[row]["pos"] == 0) {
						player.Rows[row]["pos"] = -1;
						controlBtn(true);
					} else if((int)player.Rows[row]["pos"] == -1) {
						player.Rows[row]["pos"] = 0;
						controlBtn(true);
					}
					posText[row].text = Common.getPositionString (int.Parse(player.Rows[row]["pos"].ToString()));
				}

				int clickNumber = row;
				string colPos;
				if(mode == 3) {
					colPos = "game_pos";
				} else {
					colPos = "pos";
				}
	
				//活性判定
				if(mode == 1) {
					if((int)player.Rows[clickNumber][colPos] != (int)player.Rows[selectedRow][colPos]) {
						controlBtn(true);
					}
				}

				// Exchanges the position values of the two rows; the order values stay the same.
				int posBox = (int)player.Rows[clickNumber][colPos];
				player.Rows[clickNumber][colPos] = player.Rows[selectedRow][colPos];
				player.Rows[selectedRow][colPos] = posBox;

				posText[selectedRow].text = Common.getPositionString (int.Parse(player.Rows[selectedRow][colPos].ToString()));
				posText[clickNumber].text = Common.getPositionString (int.Parse(player.Rows[clickNumber][colPos].ToString()));
			}
			if(mode == 1) {
				//初期表示の際の光らせ
				checkPosBtn("pos");
			} else if(mode == 3) {
				checkPosBtn("game_pos");
			}
		}
	}
		
	/*
	* 呼び込み結果表示
	*/
	public void dispCallResult(int row, int ready) {
		// A ready value of 2 shakes the button; any other value pulses it larger and back.
		readyBtn[row].image.sprite  = getReadyImg(ready);
		if(ready == 2) {
			iTween.ShakePosition(readyBtn[row].gameObject, iTween.Hash("x", 5f, "time", 0.5f));
		} else {
			if(Tutorial.tutorialNo == 9) {
				iTween.ScaleTo(readyBtn[row].gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.5f));
				// During tutorial step 9, the end of the second tween calls readyComplete by name
				// to move the tutorial on.
				iTween.ScaleTo(readyBtn[row].gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 0.2f, "time", 1f, "oncomplete", "readyComplete", "oncompletetarget", this.gameObject));
			} else {
				iTween.ScaleTo(readyBtn[row].gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.5f));
				iTween.ScaleTo(readyBtn[row].gameObject, iTween.Hash("x", 1f, "y", 1f, "delay", 0.2f, "time", 1f));
			}
		}
		controlCallBtn();
	}

	public Sprite getReadyImg(int ready) {
		// 0 maps to undecided and 1 to join; 2 and any other value map to decline.
		switch (ready) {
			case 0:
				return undecideImg;
			case 1:
				return joinImg;
			case 2:
				return DeclineImg;
		}
		return DeclineImg;
	}

	public Sprite getRetireImg(int retire) {
		if(retire == 3) {
			return retireImg;
		}
		return activeImg;
	}

	private void readyComplete() {
		// Called by iTween by method name, so renaming it stops the tutorial from advancing.
		Tutorial.tutorialNo++;
		ready.tutorialController(Tutorial.tutorialNo);
	}

	private void controlCallBtn() {
		// Calling is disabled when the selected row already has ready 1. Tutorial step 8 then goes
		// back to 7, and step 7 moves to 8 once a row that can be called is selected.
		if(int.Parse(player.Rows[selectedRow]["ready"].ToString()) == 1) {
			callBtn.interactable = false;
			callBtn.image.color = Color.gray;

			if(Tutorial.tutorialNo == 8) {
				Tutorial.tutorialNo--;
				ready.tutorialController(Tutorial.tutorialNo);
			}
		} else {
			if(Tutorial.tutorialNo == 7) {
				Tutorial.tutorialNo++;
				ready.tutorialController(Tutorial.tutorialNo);
			}
			callBtn.interactable = true;
			callBtn.image.color = Color.white;
		}
	}

	/*
	* 差し入れポイント表示
	*/
	public void changePointAnimation (int fromValue, int toValue) {
		// iTween interpolates from fromValue to toValue over 0.4 seconds, and calls the two
		// handlers below by name with the current and final values. Only the text changes;
		// stadiumPoint stays the same.
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", fromValue,
			"to", toValue,
			"time", 0.4f,
			"onupdate", "stadiumValueChange",
			"oncomplete", "stadiumValueComp",
			"oncompletetarget", this.gameObject,
			"oncompleteparams", toValue
			)); 
	}
	private void stadiumValueChange (int value) {
		// Runs on each tween update, so the text counts toward the target value.
		StadiumPointText.text = value.ToString() + "P";
	}
	private void stadiumValueComp (int value) {
		// Sets the exact final value once the tween ends.
		StadiumPointText.text = value.ToString() + "P";
	}
}
