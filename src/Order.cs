/*
 * Drives the lineup and opponent-info screen: it shows the season calendar, the opponent and one
 * selected player's ratings, and it preloads the next scene so that it can be switched to at once.
 * Awake reads the month, week and league rank from prefs and looks up the opponent row before
 * Start runs. Start then loads the player table, because the team summary in initSetInfomation
 * reads it. After that, Start sets the enemy-button state and begins an async load that is held
 * back. The load is only activated later, through sceneLoad or backScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Data;
using UnityEngine.UI;
using UnityEngine;

public class Order : MonoBehaviour {
	/**googleAnalytics*/
	public GoogleAnalyticsV3 googleAnalytics = null;
	/**相手データ表示*/
  public bool enemyDataFlg = false;
  /**ゲームオーダー判断用(0:対戦相手情報 1:ゲームオーダー 2:準備画面オーダー)*/
  public int gameOrderMode = 0;

  public Text SeasonText = null;
  public Text MonthText = null;
  public Text WeekText = null;
  public Text LeagueRank = null;
  public Text NowStatus = null;

  public Text EnemyName = null;

  public Button enemyBtn = null;
  public Text EnemyLeagueResult = null;
  public Text EnemyLeagueRank = null;

	public Image pitcher = null;
	public Image batter = null;
	public Image defense = null;
	public Image run = null;
	public Image coop = null;

	public GameObject ArousalImg = null;
	public Text nameText = null;
	public Text ageText = null;
	public Text handText = null;
	public Text utilityText = null;

	public Image runImg = null;
	public Image armImg = null;
	public Image coopImg = null;
	public Image attendImg = null;

	public Text avgText = null;
	public Text ERAText = null;

	public Text pTypeText = null;
	public Text speedText = null;
	public Text controlText = null;
	public Text breakText = null;
	public Image controlImg = null;
	public Image breakImg = null;

	public Text bTypeText = null;
	public Text contactText = null;
	public Text powerText = null;
	public Text defenseText = null;
	public Text throwText = null;
	public Image contactImg = null;
	public Image powerImg = null;
	public Image defenseImg = null;
	public Image throwImg = null;

	/// <summary>
	/// Table of players shown on this screen: the own roster, the joined players in mode 1, or the
	/// opponent's players when enemyDataFlg is set.
	/// </summary>
	private DataTable player = null;
	private int month = 0;
	private int week = 0;
	private int leagueRank = 0;
	private DataTable sameDivisionTeam = null;
  private DataRow enemyTeam = null;

  /// <summary>
  /// Set in Awake whenever SeasonText is assigned in the Inspector; it turns on the calendar header
  /// in initSetInfomation.
  /// </summary>
  private bool gameFlg = false;
	private string seasonKey = "season";
	private string monthKey = "month";
	private string weekKey = "week";
	private string leagueRankKey = "leagueRank";
	/// <summary>
	/// Held load started in Start or backScene; sceneLoad activates it.
	/// </summary>
	private AsyncOperation async = null;
	public string nextScene = null;
	/// <summary>
	/// Static so that it keeps its value across scenes; OrderBtn reads it to choose between
	/// returning to Ready or to GameOrder.
	/// </summary>
	public static bool readySceneFlg = false;

   /*
       Start is called on the frame when a script is enabled just before
       any of the Update methods is called the first time.
   */
   IEnumerator Start () {
		Application.targetFrameRate = 30;
    	initPlayer();
    	initSetInfomation();

		// Both modes enable the enemy button only for manager 2 or 3 (default 1); any other
		// manager gets a gray, disabled button.
		if(gameOrderMode == 2){
			readySceneFlg = true;
			if(myPrefs.GetInt("myManager",1) == 2 || myPrefs.GetInt("myManager",1) == 3){
				enemyBtn.interactable = true;
				enemyBtn.image.color = Color.white;
			}else{
				enemyBtn.interactable = false;
				enemyBtn.image.color = Color.gray;
			}
		}else if(gameOrderMode == 1){
			readySceneFlg = false;
			if(myPrefs.GetInt("myManager",1) == 2 || myPrefs.GetInt("myManager",1) == 3){
				enemyBtn.interactable = true;
				enemyBtn.image.color = Color.white;
			}else{
				enemyBtn.interactable = false;
				enemyBtn.image.color = Color.gray;
			}
		}

		// When viewing opponent data, the preloaded target is the screen the player came from,
		// based on the static flag set by an earlier scene.
		if(enemyDataFlg){
			if(GoogleAnalyticsV3.instance == null){
				googleAnalytics = Instantiate(googleAnalytics);
			}
			googleAnalytics.LogScreen("kusayakyu2:相手チーム情報");
			if(readySceneFlg){
				nextScene = "Ready";
			}else{
				nextScene = "GameOrder";
			}
		}

		if(nextScene !=string.Empty && nextScene != null) {
	    	//シーンの読み込みをする
	      async = SceneManager.LoadSceneAsync (nextScene);
	      async.allowSceneActivation = false; //読み込み完了してもすぐにはシーンを完了しない
	      // With allowSceneActivation off, Unity stops progress at 0.9, so this loop ends once
	      // loading is done but the scene is not yet switched. The final yield stays pending until
	      // activation is allowed.
	      while( async.progress < 0.9f ) {
	        Debug.Log( async.progress * 100 + "%" ); //コンソールに進捗状況を%で出す
	        yield return new WaitForSeconds(0f);
	      }
	      yield return async;

		}
   }

   void Awake(){
    // Must run in Awake, before Start, because initPlayer reads enemyTeam["no"] when enemyDataFlg
    // is set.
    if(SeasonText != null){
			gameFlg = true;
		}

    if(gameFlg || enemyDataFlg){
			// Prefs defaults are month 4, week 1 and rank 8 when nothing has been saved yet.
			month = myPrefs.GetInt(monthKey, 4);
			week = myPrefs.GetInt(weekKey, 1);
			leagueRank = myPrefs.GetInt(leagueRankKey, 8);
			enemyTeam = Common.getEnemyTeam(month, week, leagueRank);
		}
   }

   public void initSetInfomation(){

			/**ゲーム中の表示*/
	   if(gameFlg){

			SeasonText.text = myPrefs.GetInt(seasonKey, 1).ToString();
			MonthText.text = month.ToString();
			WeekText.text = week.ToString();

			// A non-empty versus roster overrides the league text. Months 7 and 8 show no division
			// prefix. For example, month 5, week 2 and rank 3 give "3部リーグ " followed by
			// getNowStatus(5, 2).
			if((Versus.versusEnemyPlayer != null) && (Versus.versusEnemyPlayer.Rows.Count!=0)){
				NowStatus.text = "対人戦";
			}else if(month == 7 || month == 8){
				NowStatus.text = Common.getNowStatus(month, week);
			}else{
				NowStatus.text = leagueRank.ToString() + "部リーグ " + Common.getNowStatus(month, week);
			}

			EnemyName.text = enemyTeam["name"].ToString() + "戦";
		}

		/**相手チームデータ表示*/
		if(enemyDataFlg){
			EnemyName.text = enemyTeam["name"].ToString();

			if((Versus.versusEnemyPlayer != null) && (Versus.versusEnemyPlayer.Rows.Count!=0)){
				LeagueRank.text = "対人戦";
			}else if(month == 7 || month == 8){
				LeagueRank.text = enemyTeam["division"].ToString() + "部リーグ所属";
			}else if( myPrefs.GetInt("rankUpDown", 0)!=0){
				LeagueRank.text = "リーグ順位:" + enemyTeam["rank"].ToString() + "位";
			}else{
				LeagueRank.text = enemyTeam["win"].ToString()+"勝"+enemyTeam["lose"].ToString()+"負"+
					enemyTeam["draw"].ToString()+"分 暫定"+enemyTeam["rank"].ToString()+"位";
			}

			// Indices 0 to 4 map in turn to the pitcher, batter, defense, run and coop icons.
			int[] summaryOrderRank = Common.calcSummaryTeamStatus(player);

			pitcher.sprite = Common.getTeamAbilitySprite(summaryOrderRank[0]);
			batter.sprite = Common.getTeamAbilitySprite(summaryOrderRank[1]);
			defense.sprite = Common.getTeamAbilitySprite(summaryOrderRank[2]);
			run.sprite = Common.getTeamAbilitySprite(summaryOrderRank[3]);
			coop.sprite = Common.getTeamAbilitySprite(summaryOrderRank[4]);
		}
   }

   public void initPlayer(){
    player = DataBaseManager.selectPlayer();
    // Mode 1 replaces the full roster with the joined players, and enemyDataFlg then overrides
    // both. The first row is shown by default, so an empty table throws at Rows[0].
    if(gameOrderMode == 1){
      player = DataBaseManager.selectJoinPlayer();
    }

		if(enemyDataFlg){
			player = Common.getEnemyPlayer((int) enemyTeam["no"]);
		}

    setPlayerStatus(player, 0);
  }

  public void setPlayerStatus(DataTable player, int row){
  	DataRow saveRow = player.Rows[row];
  	Common.getLimitArmStatus(saveRow);

    // A state of 10 or more shows the arousal marker.
    if((int)saveRow["state"] >= 10){
      ArousalImg.SetActive(true);
    }else{
      ArousalImg.SetActive(false);
    }

    nameText.text = saveRow["name"].ToString()+" <size=27>("+saveRow["age"].ToString()+")</size>";
    handText.text = Common.getHandBat((int)saveRow["hand"])+"投"+Common.getHandBat((int)saveRow["bat"])+"打";
    utilityText.text = Common.getUtilityPosition(saveRow);

  	// Values go through ToString and int.Parse so that a column works whether it is stored as a
  	// number or as text; non-numeric text throws.
  	runImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["run"].ToString()));
  	armImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["arm"].ToString()));
  	coopImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["coop"].ToString()));
  	attendImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["attend"].ToString()));
    avgText.text = Common.getCareerAVG(saveRow);
    ERAText.text = Common.getCareerERA(saveRow);

    //投手画面
    int pType = int.Parse(saveRow["pType"].ToString());
    pTypeText.text = Common.getPlayerTypeName(pType);
    speedText.text = saveRow["speed"].ToString();
    controlText.text = saveRow["control"].ToString();
    breakText.text = saveRow["break"].ToString();
    controlImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["control"].ToString()));
    breakImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["break"].ToString()));

    //野手画面
    int bType = int.Parse(saveRow["bType"].ToString());
    bTypeText.text = Common.getPlayerTypeName(bType);
    contactText.text = saveRow["contact"].ToString();
    powerText.text = saveRow["power"].ToString();
    defenseText.text = saveRow["defense"].ToString();
    throwText.text = saveRow["throw"].ToString();
    contactImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["contact"].ToString()));
    powerImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["power"].ToString()));
    defenseImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["defense"].ToString()));
    throwImg.sprite = Common.getPlayerAbilitySprite(int.Parse(saveRow["throw"].ToString()));

  }

  /// <summary>
  /// Does nothing while nextScene is null. Otherwise it releases the held load so the preloaded
  /// scene activates.
  /// </summary>
  public void sceneLoad(){
		if(nextScene!=null){
			if(Manager.transitionFlg){
				return;
			}
			Manager.transitionFlg = true;
			Manager.transitionFlg = false;
			//シーンの読み込みをする
			async.allowSceneActivation = true;
		}
  }

  public void backScene(string sceneName){
    // With nothing preloaded in Start, the named scene is loaded here.
    if(async == null){
      async = SceneManager.LoadSceneAsync(sceneName);
    }
    // If Start already preloaded a scene, that held load is the one that is activated.
    nextScene = sceneName;
    sceneLoad();
  }

}
