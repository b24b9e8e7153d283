/*
 * Runs a scouting screen. Awake reads league rank, tournament count, manager and point balances
 * from preferences, builds one card per candidate from a prefab, and fills the cards from the
 * candidate rows in the database plus per-slot costs saved in preferences. Excavation spends
 * stadium points, equal to a base cost plus position, age and hand surcharges multiplied by
 * scoutKbn. It then replaces the candidates with three new random players and prices each one
 * against the ball, bat and globe balances. Scouting deducts the chosen card's costs, clears the
 * saved per-slot data and rolls whether the player joins. Start preloads the Main scene and holds
 * it until sceneLoad releases it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scout : MonoBehaviour
{
    /// <summary>
    /// Start replaces this reference with a fresh instance when the static
    /// GoogleAnalyticsV3.instance is null, then logs the screen through it.
    /// </summary>
    public GoogleAnalyticsV3 googleAnalytics;
    public Tutorial	tutorial;
    public GameObject messagePnl;
    
    /// <summary>
    /// Read in Awake with defaults of 8 and 0. They are used only to derive scoutKbn and scoutRank.
    /// </summary>
    private int leagueRank,
        thisTournament;

    public Image	girlImg;
    public HyphenationJpn managerMessage;

    /// <summary>
    /// Set in Awake to 9 - leagueRank, so a leagueRank of 8 gives 1 and a leagueRank of 5 gives 4.
    /// It multiplies both the excavation price and every need point from getNeedPoint.
    /// </summary>
    private int scoutKbn;
    /// <summary>
    /// Set to scoutKbn + thisTournament + the manager bonus val. For example, leagueRank 8,
    /// thisTournament 0 and manager 1 give 1 + 0 + 1 = 2. It selects the tables in getStatusRank,
    /// getPotentialRank, getPType and getBType.
    /// </summary>
    private int scoutRank;

    /// <summary>
    /// Balances loaded from preferences. Ball, bat and globe points pay for a scout; stadium points
    /// pay for an excavation. Each spend writes the new value back.
    /// </summary>
    private int ballPoint,
        batPoint,
        globePoint,
        stadiumPoint;

    public Text ballPointTxt,
        batPointTxt,
        globePointTxt,
        stadiumPointTxt;

    /// <summary>
    /// Parts of the excavation price. excavationPoint is fixed at 10 in Awake; the other three are
    /// surcharges set by selectPosition, selectAge and selectHand. Their sum times scoutKbn is the
    /// price everywhere it is computed.
    /// </summary>
    private int excavationPoint,
        posPoint,
        agePoint,
		handPoint;

	/// <summary>
	/// Scratch values for one slot's costs. They are overwritten on each loop pass and persisted
	/// under keys ending in the slot index.
	/// </summary>
	private int needBallPoint,
        needBatPoint,
        needGlobePoint;
    public Button type1Btn,
        type2Btn,
        type3Btn,
        excavationBtn;

    public Text Type1Txt,
        Type2Txt,
        Type3Txt,
        excavationPointTxt,
        sub2Txt;

    /// <summary>
    /// Candidate rows from DataBaseManager.selectScoutPlayer. The ability and age columns are
    /// stored as encrypted strings and are read through getAbility.
    /// </summary>
    public DataTable scoutPlayer = new DataTable();

    /// <summary>
    /// Set by openConfirmWindow and used by exeScout as the index into needPoint.
    /// </summary>
    public int selectedPlayerNo;

    [SerializeField]
    private GameObject prefab;													//Instantiate objectを関連付け

    /// <summary>
    /// obj, scoutPlayerBtn, the six text lists and canFlg are parallel: index i in each refers to
    /// card i. Awake fills them together in one loop.
    /// </summary>
    private List<GameObject> obj = new List<GameObject>();
    private List<Button> scoutPlayerBtn = new List<Button>();

    /// <summary>
    /// Filled by matching child names inside each card's "Panel" child. Every child of a card that
    /// is not named "Panel" is added to appealTxt. Indexes stay aligned only when each card yields
    /// exactly one entry per list.
    /// </summary>
    private List<Text>
        nameTxt = new List<Text>(),
        handTxt = new List<Text>(),
        ballTxt = new List<Text>(),
        batTxt = new List<Text>(),
        globeTxt = new List<Text>(),
        appealTxt = new List<Text>();
    
    /// <summary>
    /// canFlg[i] is true only when all three balances cover card i's costs. openConfirmWindow
    /// refuses to scout a card whose flag is false.
    /// </summary>
    private List<bool> canFlg = new List<bool>();
    /// <summary>
    /// needPoint[i] holds {ball, bat, globe} costs for card i, and exeScout subtracts them from the
    /// balances.
    /// </summary>
    private List<int[]> needPoint = new List<int[]>();
    /// <summary>
    /// ageType, positionType and handType use 0 to mean random in getAge, getPosition and getHand.
    /// positionType also steers which phrases getAppeal can produce.
    /// </summary>
    private int ageType;
    private int positionType;
    private int handType;

    public GameObject
        ConfirmWindow,
        yesBtn,
        exeBtn,
        PositionWindow,
        AgeWindow,
        HandWindow,
        loadingImg;

    public Text confirmText;

    /// <summary>
    /// Loaded with default 1. It picks the sprite and message, the roll bonus in getHitRank and the
    /// join chance in exeScout.
    /// </summary>
    private int myManager;

    /// <summary>
    /// exeScout sets this to 1 when the candidate joins and to 2 when the roll fails.
    /// </summary>
    public static int scoutResultKbn;

    /// <summary>
    /// Holds the chosen candidate's name, which exeScout sets before the join roll.
    /// </summary>
    public static string scoutPlayerName = string.Empty;

    /// <summary>
    /// Only steps 31 and 32 do anything; both show the manager image and message panel and persist
    /// the step number. Any other value is ignored.
    /// </summary>
    public void tutorialController(int no) {					//チュートリアルを操作する
        switch(no) {
            case 31:			//スカウトするボタンのチュートリアル開始
				girlImg.gameObject.SetActive(true);
				messagePnl.SetActive(true);
                PlayerPrefs.SetInt("tutorialNo", no);
                PlayerPrefs.Save();
                break;
            case 32:			//スカウトする選手を表示させた後のチュートリアル開始
				girlImg.gameObject.SetActive(true);
				messagePnl.SetActive(true);
                PlayerPrefs.SetInt("tutorialNo", no);
                PlayerPrefs.Save();
                break;
            default:
                break;
        }
    }

    void Awake() {
        // A missing key gives -1. At step 30 the manager art is hidden and tutorial hint 16 is
        // shown instead.
        Tutorial.tutorialNo = PlayerPrefs.GetInt("tutorialNo", -1);
        if(Tutorial.tutorialNo == 30) {
			girlImg.gameObject.SetActive(false);
			messagePnl.SetActive(false);
			tutorial.SetText(16);					//Sub6を表示するヒントを出す
			tutorial.gameObject.SetActive(true);
		}
        leagueRank = myPrefs.GetInt("leagueRank", 8);
        thisTournament = myPrefs.GetInt("thisTournament", 0);

        myManager = myPrefs.GetInt("myManager", 1);
        // val is the manager's contribution to scoutRank; manager 4 is counted as 1, so managers 1
        // and 4 give the same rank.
        int val = myManager;
        if(myManager == 4) val = 1;

        girlImg.sprite = Common.setManager(myManager);
        managerMessage.GetText(Common.setManagerMessage(myManager, 6));

        scoutKbn = 9 - leagueRank;
        scoutRank = 9 - leagueRank + thisTournament + val;
                
        ballPoint = myPrefs.GetInt("ballPoint", 0);
        batPoint = myPrefs.GetInt("batPoint", 0);
        globePoint = myPrefs.GetInt("globePoint", 0);
        stadiumPoint = myPrefs.GetInt("stadiumPoint", 0);

        ballPointTxt.text = ballPoint.ToString() + "P";
        batPointTxt.text = batPoint.ToString() + "P";
        globePointTxt.text = globePoint.ToString() + "P";
        stadiumPointTxt.text = stadiumPoint.ToString() + "P";

        excavationPoint = 10;
        posPoint = 0;
        agePoint = 0;
        handPoint = 0;

        // The surcharges are all zero here, so the first price shown is 10 × scoutKbn; for
        // example, scoutKbn 3 shows "30P".
        excavationPointTxt.text = ((excavationPoint + posPoint + agePoint + handPoint) * scoutKbn).ToString() + "P";

		// Grey only signals a shortfall and the button stays clickable; openConfirmWindow repeats
		// the same comparison and blocks the excavation.
		if(stadiumPoint < ((excavationPoint + posPoint + agePoint + handPoint) * scoutKbn))
            excavationBtn.image.color = Color.gray;
        else
			excavationBtn.image.color = Color.white;

        scoutPlayer = DataBaseManager.selectScoutPlayer();			//登録されているスカウト候補選手を取得

        
        // Three cards are built even when the table is empty, so a later excavation has three
        // cards to fill. Otherwise one card is built per stored row.
        int count = 3;													//候補選手の件数

        if(scoutPlayer.Rows.Count > 0)									//データがあれば
            count = scoutPlayer.Rows.Count;

		for(int i=0; i<count; i++) {
			obj.Add(Instantiate(prefab));								//選手一人分のコンポーネント群(prefab)をList(obj)に取り込む
            // The card's GameObject is named after its index.
            obj[i].name = i.ToString();
			obj[i].transform.SetParent(transform, false);				//Listに取り込んだ要素を一人ずつ画面に表示させる

			scoutPlayerBtn.Add(obj[i].transform.GetComponent<Button>());
			// Cards stay hidden until they have data; the final loop below or exeExcavation shows
			// them.
			scoutPlayerBtn[i].gameObject.SetActive(false);

			foreach(Transform trans in obj[i].transform) {				//Obj以下の子コンポーネントを一つずつ取り込み
				if(trans.name == "Panel") {								//ネストさせているためパネル内からコンポーネントを取得
					foreach(Transform t in trans) {						//パネル内のコンポーネントも子コンポーネントから取り込む
						if(t.name == "NameTxt") {						//Textの名前で判定
							nameTxt.Add(t.GetComponent<Text>());		//Text.Addで直接要素追加
						}else if(t.name == "HandTxt") {
							handTxt.Add(t.GetComponent<Text>());
						}else if(t.name == "BallPointTxt") {
							ballTxt.Add(t.GetComponent<Text>());
						}else if(t.name == "BatPointTxt") {
							batTxt.Add(t.GetComponent<Text>());
						}else if(t.name == "GlobePointTxt") {
							globeTxt.Add(t.GetComponent<Text>());
						}
					}
				}else {
					appealTxt.Add(trans.GetComponent<Text>());
				}
			}
			// Every card starts unaffordable; only the checks below can turn the flag on.
			canFlg.Add(false);											//スカウト可否フラグのList要素追加
		}

        // Restores candidates saved from an earlier visit.
        if(scoutPlayer.Rows.Count > 0) {							//スカウト選手がDBに存在していれば(起動2回目以降であれば)

			// A single stored row triggers nowScouting, which locks the three type buttons and the
			// excavation button. The loop below still fills that one card.
			if(scoutPlayer.Rows.Count == 1) {						//DBのデータが1件の場合
				nowScouting();
			}

            needPoint = new List<int[]>();
            for(int i=0; i<scoutPlayer.Rows.Count; i++) {
                // Costs come from keys ending in the slot index. A missing key reads as 0, which
                // makes that cost always affordable.
                needBallPoint = myPrefs.GetInt("needBallPoint" + i.ToString(), 0);
                needBatPoint = myPrefs.GetInt("needBatPoint" + i.ToString(), 0);
                needGlobePoint = myPrefs.GetInt("needGlobePoint" + i.ToString(), 0);
                needPoint.Add(new int[] { needBallPoint, needBatPoint, needGlobePoint });

                // The card shows the name followed by the decrypted age in parentheses.
                nameTxt[i].text = scoutPlayer.Rows[i]["name"].ToString() + "(" + getAbility(scoutPlayer.Rows[i]["age"].ToString(), "age").ToString() + ")";
                // The hand and bat codes are each decrypted and turned into text by
                // Common.getHandBat, then joined.
                handTxt[i].text = Common.getHandBat(getAbility(scoutPlayer.Rows[i]["hand"].ToString(), "hand")) + Common.getHandBat(getAbility(scoutPlayer.Rows[i]["bat"].ToString(), "bat"));
                ballTxt[i].text = needBallPoint.ToString() + "P";
                // Red marks a cost above the current balance, and the same rule is used for bat
                // and globe.
                ballTxt[i].color = ballPoint < needBallPoint ? Color.red : Color.white;
                batTxt[i].text = needBatPoint.ToString() + "P";
                batTxt[i].color = batPoint < needBatPoint ? Color.red : Color.white;
                globeTxt[i].text = needGlobePoint.ToString() + "P";
                globeTxt[i].color = globePoint < needGlobePoint ? Color.red : Color.white;

                // Reuses the appeal strings saved at excavation time so re-entering the scene does
                // not reroll them. The saved array must have an entry for every row index. Without
                // the key, a new random appeal is generated.
                if(PlayerPrefs.HasKey("appealPoint"))										// スカウト一覧を更新せずにシーン移動していた場合(選手の取り直しはここにはいる)
                    appealTxt[i].text = PlayerPrefsX.GetStringArray("appealPoint")[i];
                else
                    appealTxt[i].text = getAppeal(scoutPlayer.Rows[i]);

                // This only sets the flag to true; an unaffordable card keeps the false it started
                // with.
                if (ballPoint >= needBallPoint && batPoint >= needBatPoint && globePoint >= needGlobePoint)
                    canFlg[i] = true;
            }

			foreach(Button btn in scoutPlayerBtn)
				btn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the name from row 0, so it relies on the table having at least one row.
    /// </summary>
    private void nowScouting() {
        type1Btn.interactable = false;
        type2Btn.interactable = false;
        type3Btn.interactable = false;
        excavationBtn.interactable = false;
        sub2Txt.text = scoutPlayer.Rows[0]["name"].ToString() + "選手をスカウト中です。\n結果は来季に分かります。";
    }

    /// <summary>
    /// Caps the frame rate at 15 and logs the screen, then starts loading Main in the background
    /// with activation held back. With activation off, Unity stops reporting progress at 0.9, so
    /// the loop ends there. Yielding the operation then waits until sceneLoad allows activation.
    /// </summary>
    IEnumerator Start() {
        Application.targetFrameRate = 15;
		if(GoogleAnalyticsV3.instance == null) {
			googleAnalytics = Instantiate(googleAnalytics);
		}
		googleAnalytics.LogScreen("kusayakyu2:スカウト");

		//ガチャやスカウトは重いためシーン遷移先の情報を先読みさせる
		async = SceneManager.LoadSceneAsync("Main");
		async.allowSceneActivation = false;
		while(async.progress < 0.9f) {
			Debug.Log(async.progress * 100f + "%");
			// A zero-second wait yields about one frame per loop.
			yield return new WaitForSeconds(0f);
		}		
		yield return async;
    }

    /// <summary>
    /// Shared between Start, which creates it, and sceneLoad, which releases it.
    /// </summary>
    private AsyncOperation async;

    /// <summary>
    /// Returns early while Manager.transitionFlg is set. Otherwise it lets the preloaded Main scene
    /// activate.
    /// </summary>
    public void sceneLoad() {
		if(Manager.transitionFlg) return;
		Manager.transitionFlg = true;
		Manager.transitionFlg = false;
        async.allowSceneActivation = true;
    }

    /// <summary>
    /// The coroutine runs across frames, so the loading image stays up until exeExcavation turns it
    /// off.
    /// </summary>
    public void excavation() {                      //発掘(Roll, DB作成)
        loadingImg.SetActive(true);
        StartCoroutine("exeExcavation");
        ConfirmWindow.SetActive(false);
    }

    IEnumerator exeExcavation() {
        DataBaseManager.deleteScoutPlayer(-1);          //スカウト選手を全件削除

        // Charges the price with the current surcharges. For example, 10 + position 20 + age 15 +
        // hand 5 = 50, and at scoutKbn 2 that is 100 stadium points.
        stadiumPoint -= (excavationPoint + posPoint + agePoint + handPoint) * scoutKbn;
        myPrefs.SetInt("stadiumPoint", stadiumPoint);
		PlayerPrefs.Save();

        stadiumPointTxt.text = stadiumPoint.ToString() + "P";
        changeBtnColor();

        sub2Txt.text = "スカウトする選手を選択してください。\nただし必ず成功するとは限りません。";

        // createScoutPlayer reads the current ageType, positionType and handType, so the user's
        // choices shape all three players.
        for(int i=0; i<3; i++) {                        //3人のスカウト選手を生成(条件=ポジション, エージ)
            createScoutPlayer(i);
        }

        needPoint = new List<int[]>();
        // Re-reads the table so rows 0–2 are the new players; the loop below indexes them by slot.
        scoutPlayer = DataBaseManager.selectScoutPlayer();          //選択クエリで取ってきたスカウト選手のByType値を保持しておくObj(APPの中での保持)

        // Collects the three appeal strings so they can be saved together.
        string[] appealPoint = { string.Empty, string.Empty, string.Empty };

		yield return new WaitForSeconds(1.5f);

        for(int i=0; i<3; i++) {
            // Each base rank comes from the decrypted speed column through Common.getAbilityRank
            // with type 0.
            int ballKbn = Common.getAbilityRank(0, getAbility(scoutPlayer.Rows[i]["speed"].ToString(), "speed"));
            int batKbn = Common.getAbilityRank(0, getAbility(scoutPlayer.Rows[i]["speed"].ToString(), "speed"));
            int globeKbn = Common.getAbilityRank(0, getAbility(scoutPlayer.Rows[i]["speed"].ToString(), "speed"));

            // Random.Range on ints excludes the upper bound, so the rank is kbn-2, kbn-1 or kbn.
            // getNeedPoint then clamps it to at least 1 and multiplies by 15 × scoutKbn. For
            // example, kbn 3 and scoutKbn 2 give 30, 60 or 90.
            needBallPoint = getNeedPoint(Random.Range(ballKbn - 2, ballKbn + 1));
            needBatPoint = getNeedPoint(Random.Range(batKbn - 2, batKbn + 1));
            needGlobePoint = getNeedPoint(Random.Range(globeKbn - 2, globeKbn + 1));

            // Persisted per slot so that Awake can restore the same costs on the next visit.
            myPrefs.SetInt("needBallPoint" + i.ToString(), needBallPoint);
            myPrefs.SetInt("needBatPoint" + i.ToString(), needBatPoint);
            myPrefs.SetInt("needGlobePoint" + i.ToString(), needGlobePoint);
            PlayerPrefs.Save();
            
            needPoint.Add(new int[] { needBallPoint, needBatPoint, needGlobePoint });
            nameTxt[i].text = scoutPlayer.Rows[i]["name"].ToString() + "(" + getAbility(scoutPlayer.Rows[i]["age"].ToString(), "age").ToString() + ")";
            handTxt[i].text = Common.getHandBat(getAbility(scoutPlayer.Rows[i]["hand"].ToString(), "hand")) + Common.getHandBat(getAbility(scoutPlayer.Rows[i]["bat"].ToString(), "bat"));
            ballTxt[i].text = needBallPoint.ToString() + "P";
            ballTxt[i].color = ballPoint < needBallPoint ? Color.red : Color.white;
            batTxt[i].text = needBatPoint.ToString() + "P";
            batTxt[i].color = batPoint < needBatPoint ? Color.red : Color.white;
            globeTxt[i].text = needGlobePoint.ToString() + "P";
            globeTxt[i].color = globePoint < needGlobePoint ? Color.red : Color.white;
            appealPoint[i] = getAppeal(scoutPlayer.Rows[i]);
            appealTxt[i].text = appealPoint[i];

            // The whole array is saved on each pass; after the third pass it holds all three
            // strings.
            PlayerPrefsX.SetStringArray("appealPoint", appealPoint);            // appealテキストはDBに処理しない一時情報なのでPLAYERPREFに保存(PlayerPrefsX.SetStringArray()は、複数ポケットからなる配列を一時的に保存させるときにつかう)
            PlayerPrefs.Save();

            // Unlike Awake, this assigns both true and false, so the flags from an earlier
            // excavation are overwritten.
            canFlg[i] = ballPoint >= needBallPoint && batPoint >= needBatPoint && globePoint >= needGlobePoint;
        }

        foreach(Button btn in scoutPlayerBtn)
            btn.gameObject.SetActive(true);

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("decision", 0);
		loadingImg.SetActive(false);

		// A second delay comes before the step-31 tutorial hint is shown.
		yield return new WaitForSeconds(1.5f);
        if(Tutorial.tutorialNo == 31) {			//発掘後のチュートリアル
			girlImg.gameObject.SetActive(false);
			messagePnl.SetActive(false);
			tutorial.SetText(17);					//スカウトボタンを押すヒントを出す
			tutorial.gameObject.SetActive(true);
		}
    }



    /// <summary>
    /// Decrypts the stored string with AES.DecryptRJ256 using the given key string and parses the
    /// result; int.Parse throws if the decrypted text is not a whole number.
    /// </summary>
    private int getAbility(string value, string key) {          //PlayerのByType値を復号化して返す

        return int.Parse(AES.DecryptRJ256(value, key));
    }

    /// <summary>
    /// Rolls 0–99 and adds a manager bonus, whose size grows with the preference "myManager" plus
    /// the manager number. Manager 2 adds 1, 2 or 3; manager 3 adds 3, 4, 5 or 6. With no bonus,
    /// the ranks fall out as 99 → 4 (1%), 95–98 → 3 (4%), 86–94 → 2 (9%) and the rest → 1. Manager
    /// 3 at +6 reaches rank 4 on any base roll of 93 or more.
    /// </summary>
    private int getHitRank() {										//Rollをする
        int manageHit = myPrefs.GetInt("myManager" + myManager.ToString(), 0);
        int rand = Random.Range(0, 100);
        if(myManager == 2) {										//ヘルガならRoll補正+1~3
			int add = 0;
            if(manageHit >= 90) add = 2;
            else if(manageHit >= 60) add = 1;
            rand += 1 + add;
        }else if(myManager == 3) {									//アマデウスならRoll補正+3~6
            int add = 0;
            if(manageHit >= 90) add = 3;
            else if(manageHit >= 60) add = 2;
            else if(manageHit >= 30) add = 1;
            rand += 3 + add;
        }

        int rank = 1;												//rand値によってレバレッジを決める
        if(rand > 98) {
            rank = 4;
        }else if(rand > 94) {
            rank = 3;
        }else if(rand > 85) {
            rank = 2;
        }else {
            rank = 1;
        }

        return rank;
    }

    /// <summary>
    /// Rolls five independent hit ranks for position, potential, pitching type, batting type and
    /// level. It derives every attribute from those ranks, scoutRank and the user's type choices,
    /// then writes the player to the candidate table under slot id.
    /// </summary>
    private void createScoutPlayer(int id) {						//指定したIDのスカウト選手を生成
        int posHit = getHitRank();
        int potentialHit = getHitRank();
        int pTypeHit = getHitRank();
        int bTypeHit = getHitRank();
        int levelHit = getHitRank();

        DataTable player = DataBaseManager.selectPlayer();
        // The new ID is one above the highest existing player ID. This expects at least one row in
        // the player table, because indexing [0] on an empty Select result throws.
        int playerId = int.Parse(player.Select("ID = MAX(ID)")[0]["ID"].ToString());
        
        string ID = (playerId + 1).ToString();

        // The name is looked up by a random index from 1 to 662.
        string name =  DataBaseManager.getNewName(Random.Range(1, 663));
        int age = getAge(ageType);
		if(age < 20) age += 5;
		int state = getState(age);
        int hand = getHand(handType);
        int bat = getBat(hand, handType);
        int position = getPosition(posHit);
        int coop =  getCoop(age);
        int attend = getAttend(age);
        // teamID is the player row count plus one.
        int teamID = player.Rows.Count + 1;
        int[] statusRank = getStatusRank(scoutRank, levelHit);           //Scoutrank, levelHitからレバレッジ
        int[] potentialRank = getPotentialRank(scoutRank, potentialHit);
        // potentialRank is a [min, max) pair, so {4, 6} yields 4 or 5; when the two are equal,
        // Random.Range returns that value.
        int speed = Common.getStatusWithRank(1, Random.Range(potentialRank[0], potentialRank[1]));
        int utility = Common.getStatusWithRank(1, Random.Range(potentialRank[0], potentialRank[1]));
        int pType = getPType(scoutRank, pTypeHit, position);
        int control, breaks, origin;
		// Type 10 comes from getPType when the position value has no pitching flag, and it fixes
		// the three pitching stats instead of rolling them.
		if(pType == 10) {
			control = 80;
			breaks = 15;
			origin = 15;
		}else {
			// Each stat draws a rank from statusRank, converts it with Common.getStatusWithRank
			// and is then limited by the player's type through Common.setPlayerLimit.
			control = Common.setPlayerLimit(pType, 0, Common.getStatusWithRank(0, Random.Range(statusRank[0], statusRank[1])));
			breaks = Common.setPlayerLimit(pType, 1, Common.getStatusWithRank(1, Random.Range(statusRank[0], statusRank[1])));
			origin = Common.setPlayerLimit(pType, 2, Common.getStatusWithRank(1, Random.Range(statusRank[0], statusRank[1])));
		}
        int bType = getBType(scoutRank, bTypeHit);
        int contact = Common.setPlayerLimit(bType, 3, Common.getStatusWithRank(1, Random.Range(statusRank[0], statusRank[1])));
        int power = Common.setPlayerLimit(bType, 4, Common.getStatusWithRank(1, Random.Range(statusRank[0], statusRank[1])));
        int run = Common.setPlayerLimit(bType, 5, Common.getStatusWithRank(1, Random.Range(statusRank[0], statusRank[1])));
        int arm = Common.setPlayerLimit(bType, 6, Common.getStatusWithRank(1, Random.Range(statusRank[0], statusRank[1])));

        DataBaseManager.createScoutPlayer(
                ID, id, name, age, state, hand, bat, position, speed, utility, 
                coop, attend, teamID, pType,
                control, breaks, origin, bType, contact,power, run, arm
        );
    }

    /// <summary>
    /// Uses the same comparison as Awake and openConfirmWindow; only the colour changes.
    /// </summary>
    private void changeBtnColor() {							//Excavationの色を変化させる
		if(stadiumPoint < ((excavationPoint + posPoint + agePoint + handPoint) * scoutKbn))
            excavationBtn.image.color = Color.gray;
        else
			excavationBtn.image.color = Color.white;
    }

	/// <summary>
	/// Types 0–4 set the surcharge: 0, 5, 15, 20 and 10. Another value keeps the previous surcharge
	/// and type but still changes the label and reprices.
	/// </summary>
	public void selectHand(int type, string handName) {		//小項目での選択が遷移するように記述
		HandWindow.SetActive(false);
		Type3Txt.text = handName;
        if(type == 0) {
            handPoint = 0;
            handType = 0;
        }else if(type == 1) {
            handPoint = 5;
            handType = 1;
        }else if(type == 2) {
            handPoint = 15;
            handType = 2;
        }else if(type == 3) {
            handPoint = 20;
            handType = 3;
        }else if(type == 4) {
            handPoint = 10;
            handType = 4;
        }
        
        excavationPointTxt.text = ((excavationPoint + posPoint + agePoint + handPoint) * scoutKbn).ToString() + "P";
        changeBtnColor();
    }

    /// <summary>
    /// Type 0 picks a random type from 1 to 4. Types 1–3 return 0 and anything else returns 1, so a
    /// random pick gives 0 three times in four.
    /// </summary>
    private int getHand(int type) {								//スカウト選手の利きを決定する
        if(type == 0) type = Random.Range(1, 5);
        if(type == 1) {
            return 0;
        }else if(type == 2) {
            return 0;
        }else if(type == 3) {
            return 0;
        }else {
            return 1;
        }
    }

    /// <summary>
    /// In random mode, hand 1 always returns 1. Otherwise a 0–9 roll chooses: 9 → type 3 (10%), 3–8
    /// → type 1 (60%), 0–2 → type 2 (30%). Types then map 1 → 0, 2 → 1, 3 → 2, and any other type,
    /// such as 4, → 1.
    /// </summary>
    private int getBat(int hand, int type) {					//スカウト選手の打席を決定する
        if(type == 0) {
            if(hand == 1) return 1;
            int rand = Random.Range(0, 10);
            if(rand > 8) {
                type = 3;
            }else if(rand > 2) {
                type = 1;
            }else {
                type = 2;
            }
        }
        if(type == 1) {
            return 0;
        }else if(type == 2) {
            return 1;
        }else if(type == 3) {
            return 2;
        }else {
            return 1;
        }
    }

    /// <summary>
    /// Types 0–4 set surcharges of 0, 15, 10, 5 and 5. An unmatched type keeps the previous
    /// surcharge and ageType but still updates the label and price.
    /// </summary>
    public void selectAge(int type, string ageName) {		//小項目が遷移するように記述
        AgeWindow.SetActive(false);
        Type2Txt.text = ageName;
        if(type == 0) {
            agePoint = 0;
            ageType = 0;
        }else if(type == 1) {
            agePoint = 15;
            ageType = 1;
        }else if(type == 2) {
            agePoint = 10;
            ageType = 2;
        }else if(type == 3) {
            agePoint = 5;
            ageType = 3;
        }else if(type == 4) {
            agePoint = 5;
            ageType = 4;
        }
        
        excavationPointTxt.text = ((excavationPoint + posPoint + agePoint + handPoint) * scoutKbn).ToString() + "P";
        changeBtnColor();
    }

    /// <summary>
    /// Upper bounds are exclusive, so the ranges are 20–25, 25–30, 31–45 and 46–55. Type 0 picks a
    /// random type from 1 to 4.
    /// </summary>
    private int getAge(int type) {                          //スカウト選手の年齢を決める
        if(type == 0) type = Random.Range(1, 5);
        if(type == 1) return Random.Range(20, 26);
        else if(type == 2) return Random.Range(25, 31);
        else if(type == 3) return Random.Range(31, 46);
         else return Random.Range(46, 56);
    }

    /// <summary>
    /// Ages up to 30 always give 0. Ages 31–40 give 0 with a 30% chance and 1 otherwise. Older ages
    /// give 1 with a 30% chance and 2 otherwise.
    /// </summary>
    private int getState(int age) {
		if(age <= 30) {
			return 0;
		}else if(age <= 40) {
			if(Random.Range(0, 10) < 3) {
				return 0;
			}else {
				return 1;
			}
		}else {
			if(Random.Range(0, 10) < 3) {
				return 1;
			}else {
				return 2;
			}
		}
    }

    /// <summary>
    /// positionType is stored even for an unmatched type, which then keeps the previous surcharge.
    /// Types 10 and 11 cost 30, type 1 costs 20, type 2 costs 15 and types 3–9 cost 10.
    /// </summary>
    public void selectPosition(int type, string positionName) {
        PositionWindow.SetActive(false);
        Type1Txt.text = positionName;
        positionType = type;

        if(type == 0) {
            posPoint = 0;
        }else if(type == 1) {
            posPoint = 20;
        }else if(type == 2) {
            posPoint = 15;
        }else if(type >= 3 && type <= 6) {
            posPoint = 10;
        }else if(type >= 7 && type <= 9) {
            posPoint = 10;
        }else if(type == 10) {
            posPoint = 30;
        }else if(type == 11) {
            posPoint = 30;
        }
        
        excavationPointTxt.text = ((excavationPoint + posPoint + agePoint + handPoint) * scoutKbn).ToString() + "P";
        changeBtnColor();
    }

    /// <summary>
    /// Builds a decimal number on a base of 10000 by adding 1s in lower digits. Hit 4 gives 11111.
    /// Hit 3 with pos 5 gives 10011. Hit 2 with pos 2 gives 10110 or 10101, chosen evenly.
    /// </summary>
    private int setPosition(int hit, int pos) {                 //ポジションをByteにより作成
        int retValue = 10000;                                    //キャッチャーのみBase

        if(hit == 4) {                                  //オールポジション              
            retValue = 11111;
        }else if(hit == 3) {                            //適正ポジ+1, OF守れる or 投手経験ありポジ

            if(pos >= 10) retValue = 11111;    //OF
            else if(pos >= 3) retValue += 11;    //IF
            else if(pos == 2) retValue += 111; //キャッチャー経験あり
            else retValue += 1011;              //キャッチャー or 内野

        }else if(hit == 2 || Random.Range(0, 3) > 0) {     //hitが1であっても66%でどこか一つ
            
            if(pos >= 10) retValue += 11;      //OF
            else if(pos >= 7) retValue += 1;   //左
            else if(pos >= 3) retValue += 10;  //右
            else if(pos == 2) {                 //キャッチャー
                retValue += 100;
                retValue += Random.Range(0, 2) == 0 ? 10 : 1;
            }else {                             //キャッチャー or 内野
                retValue += 1000;
                retValue += Random.Range(0, 2) == 0 ? 10 : 1;
            }
        }else {                                         //残りはランダムにどこか一つ
            if(pos == 11) retValue += 1;       //中
            else if(pos == 10) retValue += 10; //右
            else if(pos >= 7) retValue += pos; //左二遊三
            else if(pos >= 3) retValue += pos * 10;    //二遊三
            else if(pos == 2) retValue += 100; //キャッチャー
            else retValue += 1000;              //内野
        }
        return retValue;
    }

    /// <summary>
    /// Random mode picks 1–9, so positions 10 and 11 appear only when the user chose them.
    /// </summary>
    private int getPosition(int hit) {              //ポジションを決める
        int pos = positionType;
		if(pos == 0) pos = Random.Range(1, 10);        //選択ポジション
        return setPosition(hit, pos);
    }

    /// <summary>
    /// Bands widen with age: ≤25 → 10–15, ≤35 → 16–25, ≤45 → 26–35, older → 36–50.
    /// </summary>
    private int getCoop(int age) {                  //協調性を決める
        if(age <= 25)
            return Random.Range(10, 16);
        else if(age <= 35)
            return Random.Range(16, 26);
        else if(age <= 45)
            return Random.Range(26, 36);
        else
            return Random.Range(36, 51);
    }

    /// <summary>
    /// Bands by age: ≤25 → 15–29, ≤35 → 31–39, ≤45 → 41–69, older → 70–90.
    /// </summary>
    private int getAttend(int age) {                //練習態度を決める
        if(age <= 25)
            return Random.Range(15, 30);
        else if(age <= 35)
            return Random.Range(31, 40);
        else if(age <= 45)
            return Random.Range(41, 70);
        else
            return Random.Range(70, 91);
    }

    /// <summary>
    /// Returns a [min, max) rank pair for Random.Range. For example, scoutRank 2 with hit 1 gives
    /// {3, 5}, so the rank is 3 or 4. A higher rank bracket or a higher hit raises the pair.
    /// </summary>
    private int[] getPotentialRank(int rank, int hit) {             //ランクとHITによるレバレッジを決定する
        if(rank >= 16) {
            if(hit >= 3) return new int[]{ 7, 8 };
            else if(hit >= 2) return new int[]{ 5, 7 };
            else return new int[]{ 4, 6 };
        }else if(rank >= 14) {
            if(hit >= 4) return new int[]{ 7, 8 };
            else if(hit >= 3) return new int[]{ 5, 7 };
            else if(hit >= 2) return new int[]{ 4, 7 };
            else return new int[]{ 4, 6 };
        }else if(rank >= 10) {
            if(hit >= 3) return new int[]{ 4, 7 };
            else if(hit >= 2) return new int[]{ 4, 6 };
            else return new int[]{ 4, 5 };
        }else if(rank >= 4) {
            if(hit >= 3) return new int[]{ 4, 5 };
            else return new int[]{ 3, 5 };
        }else {
            if(hit >= 3) return new int[]{ 4, 5 };
            else return new int[]{ 3, 5 };
        }
    }

    /// <summary>
    /// Returns a [min, max) pair per scoutRank from 2 to 17; any other rank, including values above
    /// 17, gets {1, 4}. For example, scoutRank 10 with hit 3 gives {4, 5}, so every status rank is
    /// 4. Equal pairs such as {2, 2} also always yield that value.
    /// </summary>
    private int[] getStatusRank(int rank, int hit) {            //4ターゲットと3ランクからレバレッジを決定する
        switch(rank) {
            case 2:{
                if(hit >= 4) return new int[]{ 2, 3 };
                else if(hit >= 3) return new int[]{ 2, 2 };         //3F
                else if(hit >= 2) return new int[]{ 1, 2 };         //3X
                else return new int[]{ 1, 2 };                      //3X
            }case 3:{
                if(hit >= 4) return new int[]{ 2, 4 };
                else if(hit >= 3) return new int[]{ 2, 3 };         //4A
                else if(hit >= 2) return new int[]{ 2, 2 };         //4X
                else return new int[]{ 1, 2 };                      //4X
            }case 4:{
                if(hit >= 4) return new int[]{ 3, 3 };
                else if(hit >= 3) return new int[]{ 2, 3 };         //5G
                else if(hit >= 2) return new int[]{ 2, 3 };         //5B
                else return new int[]{ 1, 3 };                      //5D
            }case 5:{
                if(hit >= 4) return new int[]{ 3, 4 };
                else if(hit >= 3) return new int[]{ 3, 3 };         //6G
                else if(hit >= 2) return new int[]{ 2, 3 };         //6B
                else return new int[]{ 2, 3 };                      //6D
            }case 6:{
                if(hit >= 4) return new int[]{ 3, 4 };
                else if(hit >= 3) return new int[]{ 3, 3 };         //7C
                else if(hit >= 2) return new int[]{ 3, 3 };         //7G
                else return new int[]{ 2, 3 };                      //7A
            }case 7:{
                if(hit >= 4) return new int[]{ 3, 4 };
                else if(hit >= 3) return new int[]{ 3, 4 };         //7F
                else if(hit >= 2) return new int[]{ 2, 4 };         //7X
                else return new int[]{ 2, 4 };                      //7X
            }case 8:{
                if(hit >= 4) return new int[]{ 4, 4 };
                else if(hit >= 3) return new int[]{ 3, 4 };         //7F
                else if(hit >= 2) return new int[]{ 3, 4 };         //8G
                else return new int[]{ 2, 4 };                      //8B
            }case 9:{
                if(hit >= 4) return new int[]{ 3, 5 };
                else if(hit >= 3) return new int[]{ 4, 4 };         //8C
                else if(hit >= 2) return new int[]{ 3, 4 };         //8F
                else return new int[]{ 3, 4 };                      //8G
            }case 10:{
                if(hit >= 4) return new int[]{ 4, 6 };
                else if(hit >= 3) return new int[]{ 4, 5 };         //9D
                else if(hit >= 2) return new int[]{ 4, 5 };         //9E
                else return new int[]{ 3, 5 };                      //9C
            }case 11:{
                if(hit >= 4) return new int[]{ 4, 7 };
                else if(hit >= 3) return new int[]{ 4, 6 };         //10B
                else if(hit >= 2) return new int[]{ 4, 6 };         //10S
                else return new int[]{ 3, 6 };                      //10D
            }case 12:{
                if(hit >= 4) return new int[]{ 5, 7 };
                else if(hit >= 3) return new int[]{ 4, 7 };         //10A
                else if(hit >= 2) return new int[]{ 4, 6 };         //10B
                else return new int[]{ 3, 6 };                      //10C
            }case 13:{
                if(hit >= 4) return new int[]{ 5, 7 };
                else if(hit >= 3) return new int[]{ 4, 7 };         //10E
                else if(hit >= 2) return new int[]{ 4, 7 };         //10F
                else return new int[]{ 3, 6 };                      //10D
            }case 14:{
                if(hit >= 4) return new int[]{ 5, 7 };
                else if(hit >= 3) return new int[]{ 4, 7 };         //10B
                else if(hit >= 2) return new int[]{ 4, 7 };         //10S
                else return new int[]{ 4, 7 };                      //10G
            }case 15:{
                if(hit >= 4) return new int[]{ 6, 7 };
                else if(hit >= 3) return new int[]{ 5, 7 };         //10D
                else if(hit >= 2) return new int[]{ 4, 7 };         //10E
                else return new int[]{ 4, 7 };                      //10C
            }case 16:{
                if(hit >= 4) return new int[]{ 5, 7 };
                else if(hit >= 3) return new int[]{ 5, 7 };         //10B
                else if(hit >= 2) return new int[]{ 4, 7 };         //10C
                else return new int[]{ 4, 7 };                      //10G
            }case 17:{
                if(hit >= 4) return new int[]{ 6, 7 };
                else if(hit >= 3) return new int[]{ 5, 7 };         //10S
                else if(hit >= 2) return new int[]{ 5, 7 };         //10A
                else return new int[]{ 5, 7 };                      //10F
            }default:
                return new int[]{ 1, 4 };
        }
    }

    /// <summary>
    /// Returns 10 when Common.getIntDigit(position, 4) is not 1, which leads createScoutPlayer to
    /// fix the pitching stats. Otherwise the rank bracket and hit decide: high hits give 15 or 12,
    /// and the fallback picks 11, 13 or 14 evenly. For example, scoutRank 12 with hit 3 gives 12.
    /// </summary>
    private int getPType(int rank, int hit, int position) {     //ByTypeを決定する
        
        if(Common.getIntDigit(position, 4) != 1) return 10;     //ピッチャー不適正
            
        if(rank >= 16) {
            if(hit >= 3) return 15;
            else if(hit >= 2) return 12;
            else{
                int[] obj = new int[] { 11, 13, 14 };
                return obj[Random.Range(0, 3)];
            }
        }else if(rank >= 14) {
            if(hit >= 4) return 15;
            else if(hit >= 2) return 12;
            else{
                int[] obj = new int[] { 11, 13, 14 };
                return obj[Random.Range(0, 3)];
            }
        }else if(rank >= 10) {
            if(hit >= 3) return 12;
            else{
                int[] obj = new int[] { 11, 13, 14 };
                return obj[Random.Range(0, 3)];
            }
        }else {
            if(hit >= 4) return 12;
            else{
                int[] obj = new int[] { 11, 13, 14 };
                return obj[Random.Range(0, 3)];
            }
        }
    }

    /// <summary>
    /// Higher brackets need lower hits for 25, 21 or 22. The fallback picks 20, 22, 23 or 24
    /// evenly, for example at scoutRank 5 with any hit below 4.
    /// </summary>
    private int getBType(int rank, int hit) {               //ByTypeを決定する
        
        if(rank >= 16) {
            if(hit >= 3) return 25;
            else if(hit >= 2) return 21;
            else{
                int[] obj = new int[] { 20, 22, 23, 24 };
                return obj[Random.Range(0, 4)];
            }
        }else if(rank >= 14) {
            if(hit >= 4) return 25;
            else if(hit >= 3) return 22;
            else{
                int[] obj = new int[] { 20, 22, 23, 24 };
                return obj[Random.Range(0, 4)];
            }
        }else if(rank >= 10) {
            if(hit >= 3) return 21;
            else{
                int[] obj = new int[] { 20, 22, 23, 24 };
                return obj[Random.Range(0, 4)];
            }
        }else {
            if(hit >= 4) return 21;
            else{
                int[] obj = new int[] { 20, 22, 23, 24 };
                return obj[Random.Range(0, 4)];
            }
        }
    }

    /// <summary>
    /// Ranks below 1 count as 1, so the smallest cost is 15 × scoutKbn. For example, rank 2 at
    /// scoutKbn 3 costs 90.
    /// </summary>
    private int getNeedPoint(int rank) {
		if(rank < 1) rank = 1;
        return rank * 15 * scoutKbn;
    }

    /// <summary>
    /// Collects phrases from the decrypted abilities and positionType, most behind a random gate. A
    /// test of &gt; 2 on a 0–9 roll passes 70% of the time, &gt; 3 passes 60% and &gt; 4 passes
    /// 50%. Only the first three phrases are returned, each followed by a space.
    /// </summary>
    private string getAppeal(DataRow player) {					//選手渡り文句を作成する
        string retValue = string.Empty;
        List<string> appealList = new List<string>();

        int utility = getAbility(player["utility"].ToString(), "utility");
        int pType = getAbility(player["pType"].ToString(), "ptype");
        int speed = getAbility(player["speed"].ToString(), "speed");
        int control = getAbility(player["control"].ToString(), "control");
        int breaks = getAbility(player["break"].ToString(), "break");
        int run = getAbility(player["run"].ToString(), "run");
        int arm = getAbility(player["arm"].ToString(), "arm");
        int attend = getAbility(player["attend"].ToString(), "attend");
        int coop = getAbility(player["coop"].ToString(), "coop");
        int bType = getAbility(player["bType"].ToString(), "btype");
        int contact = getAbility(player["contact"].ToString(), "contact");
        int power = getAbility(player["power"].ToString(), "power");
        int defense = getAbility(player["defense"].ToString(), "defense");
        int throws = getAbility(player["throw"].ToString(), "throw");

        // A utility of 11111 takes this phrase and skips every position-based phrase below.
        if (Random.Range(0, 10) > 2 && utility == 11111) 
            appealList.Add("どこでも守れる");

        else if (positionType == 0) {       //ポジション指定なしの場合

            if (Random.Range(0, 10) > 2 && Common.getIntDigit(utility, 4) == 1)
                appealList.Add("投手経験あり");

            bool isInfield = false;

            if (Random.Range(0, 10) > 2 && Common.getIntDigit(utility, 2) >= 1) {
                appealList.Add("内野希望");
                isInfield = true;
            }
            if (Random.Range(0, 10) > 2 && Common.getIntDigit(utility, 1) >= 1) {
                if (isInfield) {
                    if (Common.getIntDigit(utility, 3) == 1)
                        appealList.Add("捕手経験あり");
                    else
                        appealList.Add("内外野守れる");
                } else {
                    appealList.Add("外野希望");
                }
            }
        }else if (positionType == 1) {    //投手指定の場合

            if (Random.Range(0, 10) > 2 )
                appealList.Add("ピッチャー希望");

        }else if (positionType == 2) {    //捕手指定の場合

            if (Random.Range(0, 10) > 3)
                appealList.Add("キャッチャー希望");

        }else if ((positionType >= 7 && positionType <= 9) || positionType == 11) {    //外野指定の場合

            if (Random.Range(0, 10) > 2)
                appealList.Add("外野希望");

            if (Random.Range(0, 10) > 2 && Common.getIntDigit(utility, 2) >= 1)
                appealList.Add("内外野守れる");

        } else {                            //内野指定の場合

            if (Random.Range(0, 10) > 2)
                appealList.Add("内野希望");

            if (Random.Range(0, 10) > 2 && Common.getIntDigit(utility, 1) >= 1)
                appealList.Add("内外野守れる");

        }

        // pType 15 or bType 25 can take this phrase, which then skips the pitching and batting
        // type phrases.
        if (Random.Range(0, 10) > 4 && (pType == 15 || bType == 25))
            appealList.Add("10年に1人の逸材");

        else if (positionType == 1) {
        
            if (Random.Range(0, 10) > 4 && pType == 12)
                appealList.Add("エース級");
            else if (Random.Range(0, 10) > 3 && pType == 11)
                appealList.Add("強気の投球");
            else if (Random.Range(0, 10) > 3 && pType == 13)
                appealList.Add("光る投球術");
            else if (Random.Range(0, 10) > 3 && pType == 14)
                appealList.Add("器用な投球");

        } else {

            if (Random.Range(0, 10) > 4 && bType == 20)
                appealList.Add("オールラウンダー");
            else if (Random.Range(0, 10) > 3 && bType == 21)
                appealList.Add("成長株");
            else if (Random.Range(0, 10) > 3 && bType == 22)
                appealList.Add("巧打者タイプ");
            else if (Random.Range(0, 10) > 3 && bType == 23)
                appealList.Add("強打者タイプ");
        }

        if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, attend) >= 5)
            appealList.Add("野球好き");

        if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, coop) >= 5)
            appealList.Add("楽しく野球したい");

        // Runs on a 60% roll and always runs when nothing has been added yet. Once entered it
        // always adds exactly one phrase. If no rank is at most 2, all four are at least 3, so
        // their sum is at least 12 and a later branch matches. The result is therefore never
        // empty.
        if (Random.Range(0, 10) > 3 || appealList.Count == 0) {

            if (Common.getAbilityRank(1, contact) <= 2 && Common.getAbilityRank(1, power) <= 2 && Common.getAbilityRank(1, defense) <= 2 && Common.getAbilityRank(1, throws) <= 2) {
                if (Random.Range(0, 2) == 1)
                    appealList.Add("素人");
                else
                    appealList.Add("初心者");
            } else if (Common.getAbilityRank(1, contact) <= 2 || Common.getAbilityRank(1, power) <= 2 || Common.getAbilityRank(1, defense) <= 2 || Common.getAbilityRank(1, throws) <= 2) {
                appealList.Add("ブランクあり");
            } else if (Common.getAbilityRank(1, contact) >= 6 && Common.getAbilityRank(1, power) >= 6 && Common.getAbilityRank(1, defense) >= 6 && Common.getAbilityRank(1, throws) >= 6) {
                appealList.Add("甲子園出場経験");
            } else if (Common.getAbilityRank(1, contact) + Common.getAbilityRank(1, power) + Common.getAbilityRank(1, defense) + Common.getAbilityRank(1, throws) >= 20) {
                appealList.Add("大学野球経験者");
            } else if (Common.getAbilityRank(1, contact) + Common.getAbilityRank(1, power) + Common.getAbilityRank(1, defense) + Common.getAbilityRank(1, throws) >= 16) {
                appealList.Add("高校野球経験者");
            } else if (Common.getAbilityRank(1, contact) + Common.getAbilityRank(1, power) + Common.getAbilityRank(1, defense) + Common.getAbilityRank(1, throws) >= 12) {
                appealList.Add("中学野球経験者");
            } else if (Common.getAbilityRank(1, contact) >= 2 && Common.getAbilityRank(1, power) >= 2 && Common.getAbilityRank(1, defense) >= 2 && Common.getAbilityRank(1, throws) >= 2) {
                appealList.Add("経験者");
            }
        }

        if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, run) >= 6 && Common.getAbilityRank(1, arm) >= 6) {
            appealList.Add("フィジカルエリート");
        }

        if (positionType == 1) {
            if (Random.Range(0, 10) > 3 && Common.getAbilityRank(0, speed) >= 4)
                appealList.Add("球速に自信あり");

            if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, control) >= 4)
                appealList.Add("制球に自信あり");

            if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, breaks) >= 4)
                appealList.Add("変化球に自信あり");
        }

        // The catcher phrase has no random gate; it depends only on the arm and throw ranks.
        if (positionType == 2) {
			if (Common.getAbilityRank(1, arm) >= 6 && Common.getAbilityRank(1, throws) >= 4)
				appealList.Add("強肩");
		}

        if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, throws) >= 4)
            appealList.Add("送球に自信あり");

        if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, defense) >= 4)
            appealList.Add("守備に自信あり");

        if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, contact) >= 4)
            appealList.Add("打撃に自信あり");

        if (Random.Range(0, 10) > 3 && Common.getAbilityRank(1, power) >= 4)
            appealList.Add("長打力に自信あり");

        // Later phrases beyond the third are dropped, so the order of the checks above sets their
        // priority.
        for(int i=0; i<appealList.Count && i<3; i++) {
            retValue += appealList[i] + " ";
        }

        return retValue;
    }

    /// <summary>
    /// Row -1 asks about an excavation; any other value is a card index into canFlg. Each path
    /// shows exeBtn or yesBtn and hides the other, so the same window serves both actions.
    /// </summary>
    public void openConfirmWindow(int row) {                        //スカウトか発掘する確認ウィンドウを出力する

		//-1は発掘の確認
		if(row == -1) {
			// Stops before the window opens when stadium points are short; the message is queued
			// through MessageController.AddAction.
			if(stadiumPoint < ((excavationPoint + posPoint + agePoint + handPoint) * scoutKbn)) {
                MessageController.AddAction(() => {
                    MessageController.SetText("＊Information＊", "選手を発掘するためのスタジアムPが不足しています。", false, 1);
                });
                return;
			}
			exeBtn.SetActive(true);
			yesBtn.SetActive(false);
			// The wording warns that existing candidates will be replaced when any are stored.
			if(scoutPlayer.Rows.Count > 0)
				confirmText.text = "再度スタジアムPを消費して選手を発掘できます。\n現在表示されている候補選手はリセットされてしまいますが、よろしいですか？";
			else
				confirmText.text = "スタジアムPを消費してスカウトする選手の候補をリストアップできます。\n発掘しますか？";

			ConfirmWindow.SetActive(true);
		}else {
			// row must be below the card count, or the list index throws.
			if(!canFlg[row]) {
                MessageController.AddAction(() => {
                    MessageController.SetText("＊Information＊", "スカウトするためのポイントが不足しています。", false, 1);
                });
                return;
			}

			exeBtn.SetActive(false);
			yesBtn.SetActive(true);

			selectedPlayerNo = row;

			confirmText.text = "スカウトできる選手は1人です。\nまた、必ずチームに加入してくれるわけではありません。\nこの選手をスカウトしますか？";
			ConfirmWindow.SetActive(true);
		}
    }

    /// <summary>
    /// Deducts card selectedPlayerNo's three costs and saves the balances. It then deletes the
    /// appeal strings and all nine per-slot cost keys so the next excavation starts clean.
    /// Afterwards it rolls the join and switches to Main.
    /// </summary>
    public void exeScout() {
        ballPoint -= needPoint[selectedPlayerNo][0];
        myPrefs.SetInt("ballPoint", ballPoint);
        batPoint -= needPoint[selectedPlayerNo][1];
        myPrefs.SetInt("batPoint", batPoint);
        globePoint -= needPoint[selectedPlayerNo][2];
        myPrefs.SetInt("globePoint", globePoint);
		PlayerPrefs.Save();

        Manager.scoutEndFlg = true;
        PlayerPrefs.DeleteKey("appealPoint");
        myPrefs.DeleteKey("needBallPoint0");
        myPrefs.DeleteKey("needBatPoint0");
        myPrefs.DeleteKey("needGlobePoint0");
        myPrefs.DeleteKey("needBallPoint1");
        myPrefs.DeleteKey("needBatPoint1");
        myPrefs.DeleteKey("needGlobePoint1");
        myPrefs.DeleteKey("needBallPoint2");
        myPrefs.DeleteKey("needBatPoint2");
        myPrefs.DeleteKey("needGlobePoint2");

		// Passes the selected slot to deleteScoutPlayer, then re-reads the table and treats its
		// first remaining row as the chosen player.
		DataBaseManager.deleteScoutPlayer(selectedPlayerNo);

        DataTable chosenPlayer = DataBaseManager.selectScoutPlayer();
        if (chosenPlayer.Rows.Count > 0) {
            // The roll succeeds above rate, so rate 15 joins on 16–99 (84%) and rate 10 on 11–99
            // (89%). Manager 3 always succeeds.
            int rate = 15;
            if (myManager == 2) rate = 10;              //ヘルガは加入失敗率を下げる補正
            scoutPlayerName = chosenPlayer.Rows[0]["name"].ToString();

            if (Random.Range(0, 100) > rate || myManager == 3) {                                                  //rateを超えれば成功
                scoutResultKbn = 1;
                // On success the player joins and mission (1, 6) is completed; on failure every
                // candidate row is deleted.
                DataBaseManager.joinScoutPlayer();
                DataBaseManager.compMissionSimple(1, 6);
            } else {														//rate以下なら失敗でDB削除
                scoutResultKbn = 2;
                DataBaseManager.deleteScoutPlayer(-1);
            }
        }
        // Activates the Main scene that Start preloaded.
        sceneLoad();
    }
}
