/*
 * Shows a level-up window for one of four items (types 1 to 4) and spends that item's points to
 * raise its level by one. SetText must run first: it stores the selected type, reloads the four
 * point balances from myPrefs, fills the labels and enables YesBtn only when the requirements are
 * met. levelUp then reads the current level back from LevelTxt and writes the new level and
 * balance to myPrefs. It then redraws the window and passes the new point total, the point
 * animation and the new level to the Manager. While Tutorial.tutorialNo is 3, each step also moves
 * the looping hand pointer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpWindow : MonoBehaviour {
	public Manager manager;
	public GameObject hand;
	public Sprite ballSprite;
	public Sprite batSprite;
	public Sprite globeSprite;
	public Sprite stadiumSprite;
	public Text TypeTxt;
	public Image TypeImg;
	public Text LevelTxt;
	public Text NeedRankTxt;
	public Text NeedPointTxt;
	/// <summary>
	/// myPrefs keys for each item's stored level; a missing key reads as level 1.
	/// </summary>
	private string ballLevelKey = "ballLevel";
	private string batLevelKey = "batLevel";
	private string globeLevelKey = "globeLevel";
	private string stadiumLevelKey = "stadiumLevel";
	/// <summary>
	/// Cached point balances, refreshed from myPrefs by initItemPoint and decreased in place by
	/// levelUp.
	/// </summary>
	private int ballPoint;
	private int batPoint;
	private int globePoint;
	private int stadiumPoint;
	public Button YesBtn;
	/// <summary>
	/// Item type set by SetText and reused by levelUp; 1 ball, 2 bat, 3 globe, 4 stadium.
	/// </summary>
	private int selectedType;
	/// <summary>
	/// A level equal to this shows "MAX" and disables YesBtn; needPointArray is indexed by level,
	/// so it needs entries up to index 29.
	/// </summary>
	private int MAX_LEVEL = 30;

	void Start () {
	}

	public void closeWindow(){
		// During tutorial step 3, the shown level being "1" means no level-up happened yet, so the
		// hand is moved and the tutorial stays on step 3; otherwise the tutorial advances. The
		// window closes in both cases.
		if(Tutorial.tutorialNo == 3 ){
			if(LevelTxt.text == "1"){
				hand.transform.localPosition = new Vector3(-200 , 245 , 0);
				iTween.MoveBy(hand, iTween.Hash("x",0,"y", 5, "time", 0.5f, "loopType", "loop"));
			}else{
				hand.SetActive(false);
				Tutorial.tutorialNo = Tutorial.tutorialNo + 1;
				manager.tutorialController(Tutorial.tutorialNo);
			}
		}
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reloads balances each time the window opens, so levelUp subtracts from the stored values
	/// rather than stale ones.
	/// </summary>
	private void initItemPoint(){
		ballPoint = myPrefs.GetInt("ballPoint", 0);
		batPoint = myPrefs.GetInt("batPoint", 0);
		globePoint = myPrefs.GetInt("globePoint", 0);
		stadiumPoint = myPrefs.GetInt("stadiumPoint", 0);
	}

	public void SetText(int type){
		if(Tutorial.tutorialNo == 3 ){
			hand.transform.localPosition = new Vector3(-63 , -236 , 0);
			iTween.MoveBy(hand, iTween.Hash("x",0,"y",5, "time", 0.5f, "loopType", "loop"));
		}
		selectedType = type;
		initItemPoint();

		this.gameObject.SetActive(true);
		int level = 1;
		// The cost of leaving level N is needPointArray[N], so level 5 is shown with the cost at
		// index 5.
		int[] needPointArray = SystemParameter.getNeedItemPoint(selectedType);
		// A type outside 1 to 4 matches no case, and the labels keep whatever they showed before.
		switch (type) {
			case 1:
				level = myPrefs.GetInt(ballLevelKey,1);
				int ballNeedRank = SystemParameter.getNeedLeagueRank(level);
				if(level == MAX_LEVEL){
					setDetail ("ボールレベルアップ", ballSprite, level);
					YesBtn.interactable = false;
					YesBtn.image.color = Color.gray;
				}else{
					setDetail ("ボールレベルアップ", ballSprite, level, ballNeedRank, needPointArray[level]);			
					canLevelUp(ballNeedRank , ballPoint , needPointArray[level], level);
				}
				break;
			case 2:
				level = myPrefs.GetInt(batLevelKey,1);
				int batNeedRank = SystemParameter.getNeedLeagueRank(level);
				if(level == MAX_LEVEL){
					setDetail ("バットレベルアップ", batSprite, level);
					YesBtn.interactable = false;
					YesBtn.image.color = Color.gray;
				}else{
					setDetail ("バットレベルアップ", batSprite, level, batNeedRank, needPointArray[level]);
					canLevelUp(batNeedRank , batPoint , needPointArray[level] , level);
				}
				break;
			case 3:
				level = myPrefs.GetInt(globeLevelKey,1);
				int globeNeedRank = SystemParameter.getNeedLeagueRank(level);
				if(level == MAX_LEVEL){
					setDetail ("グローブレベルアップ", globeSprite, level);
					YesBtn.interactable = false;
					YesBtn.image.color = Color.gray;
				}else{
					setDetail ("グローブレベルアップ", globeSprite, level, globeNeedRank, needPointArray[level]);
					canLevelUp(globeNeedRank , globePoint , needPointArray[level] , level);
				}
				break;
			case 4:
				level = myPrefs.GetInt(stadiumLevelKey,1);
				int stadiumNeedRank = SystemParameter.getNeedLeagueRank(level);
				if(level == MAX_LEVEL){
					setDetail ("スタジアムレベルアップ", stadiumSprite, level);
					YesBtn.interactable = false;
					YesBtn.image.color = Color.gray;
				}else{
					setDetail ("スタジアムレベルアップ", stadiumSprite, level, stadiumNeedRank , needPointArray[level]);
					canLevelUp(stadiumNeedRank , stadiumPoint , needPointArray[level] , level);
				}
				break;
		}
	}

	/// <summary>
	/// Enables YesBtn only when all three hold; rank compares as "smaller is better", so a stored
	/// rank of 3 passes a need of 5, and a player with no stored rank counts as rank 8.
	/// </summary>
	private void canLevelUp(int needRank , int point , int needPoint , int level){
		int nowRank = myPrefs.GetInt("leagueRank" , 8);
		if(nowRank <= needRank && point >= needPoint && level < MAX_LEVEL){
			YesBtn.interactable = true;
			YesBtn.image.color = Color.white;
		}else{
			YesBtn.interactable = false;
			YesBtn.image.color = Color.gray;
		}
	}

	public void levelUp(){
		if(Tutorial.tutorialNo == 3 ){
			if(LevelTxt.text == "1"){
				hand.transform.localPosition = new Vector3(107 , -236 , 0);
				iTween.MoveBy(hand, iTween.Hash("x",0,"y", 5, "time", 0.5f, "loopType", "loop"));
			}
		}
		iTween.ScaleTo(TypeImg.gameObject,iTween.Hash("x", 1.3f,"y", 1.3f,"time", 0.3f));
		iTween.ScaleTo(TypeImg.gameObject,iTween.Hash("x",1f, "y", 1f,"delay", 0.1f,"time", 0.5f));
		int[] needPointArray = SystemParameter.getNeedItemPoint(selectedType);
		// The current level is taken from the label written by setDetail, not from myPrefs.
		int level = int.Parse(LevelTxt.text);
		// The cost is read before the increment. For example, at level 4 the cost is
		// needPointArray[4], and the window then shows level 5 with the next cost at
		// needPointArray[5].
		int cost = needPointArray[level];
		level = level + 1;
		int needRank;
		// Rank requirement for the following level-up, shown next and checked by canLevelUp.
		needRank = SystemParameter.getNeedLeagueRank(level);

		switch (selectedType) {
			case 1:
				myPrefs.SetInt(ballLevelKey,level); 
				// The old balance is kept so the manager can animate from it to the new one.
				int previousPoint = ballPoint;
				ballPoint = ballPoint - cost;
				myPrefs.SetInt("ballPoint" , ballPoint);
				myPrefs.SetInt("ballLevel" , level);
				// Reaching MAX_LEVEL after this step switches to the MAX view instead of indexing
				// the next cost.
				if(level == MAX_LEVEL){
					setDetail ("ボールレベルアップ", ballSprite, level);
					YesBtn.interactable = false;
				}else{
					setDetail("ボールレベルアップ", ballSprite, level, needRank , needPointArray[level]);
					canLevelUp(needRank , ballPoint , needPointArray[level] , level);
				}
				// These calls run after the new values are saved, so the manager receives the
				// saved point total and level.
				manager.changePoint(selectedType , ballPoint);
				manager.changePointAnimation(selectedType , previousPoint , ballPoint);
				manager.changeItemLevel(selectedType , level);
				break;
			case 2:
				myPrefs.SetInt(batLevelKey,level); 
				previousPoint = batPoint;
				batPoint = batPoint - cost;
				myPrefs.SetInt("batPoint" , batPoint);
				myPrefs.SetInt("batLevel" , level);
				if(level == MAX_LEVEL){
					setDetail ("バットレベルアップ", batSprite, level);
					YesBtn.interactable = false;
				}else{
					setDetail("バットレベルアップ", batSprite, level , needRank , needPointArray[level]);
					canLevelUp(needRank , batPoint , needPointArray[level] , level);
				}
				manager.changePoint(selectedType , batPoint);
				manager.changePointAnimation(selectedType , previousPoint , batPoint);
				manager.changeItemLevel(selectedType , level);
				break;
			case 3:
				myPrefs.SetInt(globeLevelKey,level); 
				previousPoint = globePoint;
				globePoint = globePoint - cost;
				myPrefs.SetInt("globePoint" , globePoint);
				myPrefs.SetInt("globeLevel" , level);
				if(level == MAX_LEVEL){
					setDetail ("グローブレベルアップ", globeSprite, level);
					YesBtn.interactable = false;
				}else{
					setDetail("グローブレベルアップ", globeSprite, level , needRank , needPointArray[level]);
					canLevelUp(needRank , globePoint , needPointArray[level] , level);
				}
				manager.changePoint(selectedType , globePoint);
				manager.changePointAnimation(selectedType , previousPoint , globePoint);
				manager.changeItemLevel(selectedType , level);
				break;
			case 4:
				myPrefs.SetInt(stadiumLevelKey,level); 
				previousPoint = stadiumPoint;
				stadiumPoint = stadiumPoint - cost;
				myPrefs.SetInt("stadiumPoint" , stadiumPoint);
				myPrefs.SetInt("stadiumLevel" , level);
				if(level == MAX_LEVEL){
					setDetail ("スタジアムレベルアップ", stadiumSprite, level);
					YesBtn.interactable = false;
				}else{
					setDetail("スタジアムレベルアップ", stadiumSprite, level , needRank , needPointArray[level]);
					canLevelUp(needRank , stadiumPoint ,  needPointArray[level] , level);
				}
				manager.changePoint(selectedType , stadiumPoint);
				manager.changePointAnimation(selectedType , previousPoint , stadiumPoint);
				manager.changeItemLevel(selectedType , level);
				break;
		}
	}

	/// <summary>
	/// Fills the window for a level that can still rise: the title, sprite, current level, needed
	/// rank and needed points.
	/// </summary>
	private void setDetail(String typeString , Sprite typeSprite , int level , int rank , int need){
		TypeTxt.text = typeString;
		TypeImg.sprite = typeSprite;
		LevelTxt.text = level.ToString();
		NeedRankTxt.text = rank.ToString();
		NeedPointTxt.text = need.ToString();
	}

	/// <summary>
	/// Max-level view: the level label reads "MAX" and both requirement labels show a dash.
	/// </summary>
	private void setDetail(String typeString , Sprite typeSprite , int level){
		TypeTxt.text = typeString;
		TypeImg.sprite = typeSprite;
		LevelTxt.text = "MAX";
		NeedRankTxt.text = "ー";
		NeedPointTxt.text = "ー";
	}
}
