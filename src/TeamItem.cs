/*
 * Team item screen: on wake it greys out and disables each bat button and item toggle whose unlock
 * key is still 0, then restores the saved drink, bat and toggle choices into the panels. Start
 * preloads the Main scene but holds back its activation, so sceneLoad can switch to it at once.
 * The drink and bat pickers redraw their panel through initSetConsum or initSetBat, save the
 * chosen type and close their window. changeTglValue writes each toggle's on/off state as 1 or 0
 * and then saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TeamItem : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;

	public Button batAlumi;
	public Button batCarbon;
	public Button batDuralmin;
	public Button batBeyond;

	public Toggle globeCatcher;
	public Toggle globeFirst;
	public Toggle otherMegaphone;
	public Toggle otherRosin;
	public Toggle otherUniform;
	public Image globeCatcherTgl;
	public Image globeFirstTgl;
	public Image rosinTgl;
	public Image uniformTgl;
	public Image megaphoneTgl;
	public Image globeCatcherImg;
	public Image globeFirstImg;
	public Image rosinImg;
	public Image uniformImg;
	public Image megaphoneImg;
	public Image globeCatcherBg;
	public Image globeFirstBg;
	public Image rosinBg;
	public Image uniformBg;
	public Image megaphoneBg;
	/// <summary>
	/// Preload handle created in Start and released by sceneLoad, so sceneLoad relies on Start
	/// having run first.
	/// </summary>
	private AsyncOperation async;

	//請求
	public GameObject consumWindow;
	public GameObject batWindow;
	public Image consumImg;
	public Text consumNameText;
	public Text consumAbilityText;
	public Text consumPointText;

	public Sprite nothing;
	public Sprite tea;
	public Sprite coffe;
	public Sprite sportDrink;

	public Image batImg;
	public Text batNameText;
	public Text batAbilityText;
	public Text batPointText;

	public Sprite alumi;
	public Sprite carbon;
	public Sprite duralumin;
	public Sprite beyond;

	private void Awake(){
		// Unlock keys default to 0, so an item stays locked until its key is set nonzero; batAlumi
		// has no check here and is always usable.
		if (myPrefs.GetInt("item_bat2", 0) == 0)
		{
			batCarbon.interactable = false;
			batCarbon.image.color = Color.gray;
		}
		if (myPrefs.GetInt("item_bat3", 0) == 0)
		{
			batDuralmin.interactable = false;
			batDuralmin.image.color = Color.gray;
		}
		if (myPrefs.GetInt("item_bat4", 0) == 0)
		{
			batBeyond.interactable = false;
			batBeyond.image.color = Color.gray;
		}

		if (myPrefs.GetInt("item_globe1", 0) == 0)
		{
			globeCatcher.interactable = false;
			globeCatcherBg.color = Color.gray; 
			globeCatcherTgl.color = Color.gray; 
			globeCatcherImg.color = Color.gray; 
		}
		if (myPrefs.GetInt("item_globe2", 0) == 0)
		{
			globeFirst.interactable = false;
			globeFirstBg.color = Color.gray; 
			globeFirstTgl.color = Color.gray; 
			globeFirstImg.color = Color.gray; 
		}
		if (myPrefs.GetInt("item_other1", 0) == 0)
		{
			otherRosin.interactable = false;
			rosinBg.color = Color.gray; 
			rosinTgl.color = Color.gray; 
			rosinImg.color = Color.gray; 
		}
		if (myPrefs.GetInt("item_other2", 0) == 0)
		{
			otherUniform.interactable = false;
			uniformBg.color = Color.gray; 
			uniformTgl.color = Color.gray; 
			uniformImg.color = Color.gray; 
		}
		if (myPrefs.GetInt("item_other3", 0) == 0)
		{
			otherMegaphone.interactable = false;
			megaphoneBg.color = Color.gray; 
			megaphoneTgl.color = Color.gray; 
			megaphoneImg.color = Color.gray; 
		}

		// The drink choice is read through PlayerPrefs, while the bat and toggle choices are read
		// through myPrefs; all default to 0, which shows the "なし" drink, the first bat and every
		// toggle off.
		int presentType = PlayerPrefs.GetInt("presentType", 0);
		int batType = myPrefs.GetInt("batType", 0);
		int isCatcherMitt = myPrefs.GetInt("isCatcherMitt", 0);
		int isFirstMitt = myPrefs.GetInt("isFirstMitt", 0);
		int isMegaphone = myPrefs.GetInt("isMegaphone", 0);
		int isRosin = myPrefs.GetInt("isRosin", 0);
		int isUniform = myPrefs.GetInt("isUniform", 0);
		
		initSetConsum(presentType);
		initSetBat(batType);
		// Any nonzero stored value turns the toggle on, matching the 1 or 0 that changeTglValue
		// writes.
		if(isCatcherMitt == 0){ globeCatcher.isOn = false;}else{ globeCatcher.isOn = true;}
		if(isFirstMitt == 0){ globeFirst.isOn = false;}else{ globeFirst.isOn = true;}
		if(isMegaphone == 0){ otherMegaphone.isOn = false;}else{ otherMegaphone.isOn = true;}
		if(isRosin == 0){ otherRosin.isOn = false;}else{ otherRosin.isOn = true;}
		if(isUniform == 0){ otherUniform.isOn = false;}else{ otherUniform.isOn = true;}
	}

	IEnumerator Start() {

		Application.targetFrameRate = 15;
		if(GoogleAnalyticsV3.instance == null) {
			googleAnalytics = Instantiate(googleAnalytics);
		}

		googleAnalytics.LogScreen("kusayakyu2" + ":" + "アイテム");    

		// With activation held back, Unity stops loading at progress 0.9, so the loop below ends
		// there; the final yield then waits until sceneLoad allows activation.
		async = SceneManager.LoadSceneAsync("Main");
       	async.allowSceneActivation =  false;
		while(async.progress < 0.9f) {
 			Debug.Log(async.progress * 100f + "%");
			yield return new WaitForSeconds(0.0f);
		}
		yield return async;
	}

	public void sceneLoad() {
		
		// Returns without switching while Manager.transitionFlg is set; otherwise activation is
		// released and the preloaded Main scene replaces this one.
		if (Manager.transitionFlg) {
			return;
		}
		
		Manager.transitionFlg = true;
		
		Manager.transitionFlg = false;
		async.allowSceneActivation = true;
	}

	void Update () {
	
	}

	//請求
	public void openConsumWindow() {
		consumWindow.SetActive(true);
	}
	
	public void closeConsumWindow() {
		consumWindow.SetActive(false);
	}
	
	//バット
	public void openBatWindow() {
		batWindow.SetActive(true);
	}
	
	
	public void closeBatWindow() {
		batWindow.SetActive(false);
	}
	
	//請求
	public void selectConsum(int type) {
		// The panel is redrawn before saving; a type outside 0 to 3 changes neither the panel nor
		// the store, but the window still closes.
		initSetConsum(type);
		switch (type) {
		case 0:
			// Type 0 stores presentFlg 0 and types 1 to 3 store presentFlg 1, so the flag is 1
			// exactly when a drink other than "なし" is chosen.
			PlayerPrefs.SetInt("presentType", type);
			PlayerPrefs.SetInt("presentFlg", 0);
			break;
		case 1:
			PlayerPrefs.SetInt("presentType", type);
			PlayerPrefs.SetInt("presentFlg", 1);
			break;
		case 2:
			PlayerPrefs.SetInt("presentType", type);
			PlayerPrefs.SetInt("presentFlg", 1);
			break;
		case 3:
			PlayerPrefs.SetInt("presentType", type);
			PlayerPrefs.SetInt("presentFlg", 1);
			break;
		default:
			break;
		}
		
		closeConsumWindow();
	}
	
	private void initSetConsum(int type) {
		
		// Maps type 0 to 3 to that drink's sprite and three texts; the last text holds the point
		// cost, e.g. type 2 shows "2P x 人数/試合".
		switch (type) {
		case 0:
			setConsum(nothing
		          ,"なし"
		          ,"：能力変化なし"
		          ,"(　  0P x 人数/試合)");
			break;
		case 1:
			setConsum(tea
		          ,"お茶"
		          ,"：能力微妙にUP"
		          ,"(　  1P x 人数/試合)");
			break;
		case 2:
			setConsum(coffe
		          ,"コーヒー"
		          ,"：能力ちょっとUP"
		          ,"(　  2P x 人数/試合)");
			break;
		case 3:
			setConsum(sportDrink
		          ,"スポーツドリンク"
		          ,"：能力少しUP"
		          ,"(　  3P x 人数/試合)");
			break;
		default:
			break;
		}
	}
	
	private void setConsum(Sprite img ,string name, string ability ,string point) {
		
		consumImg.sprite = img;
		consumNameText.text = name;
		consumAbilityText.text = ability;
		consumPointText.text = point;
	}
	
	//バット 
	public void selectBat(int type) {
		// Redraws the bat panel, stores type 0 to 3 as batType through myPrefs, ignores other
		// values and always closes the window.
		initSetBat(type);
		switch (type) {
		case 0:
			myPrefs.SetInt("batType", type);
			break;
		case 1:
			myPrefs.SetInt("batType", type);
			break;
		case 2:
			myPrefs.SetInt("batType", type);
			break;
		case 3:
			myPrefs.SetInt("batType", type);
			break;
		default:
			break;
		}
		
		closeBatWindow();
	}
	
	private void initSetBat(int type) {
		
		// Type 0 to 3 picks the bat sprite with its name, ability and description; any other type
		// leaves the panel as it was.
		switch (type) {
		case 0:
			setBat(alumi
		          ,"アルミ合金"
		          ,"：能力変化なし"
				  ,"軽くて扱いやすいバット");
			break;
		case 1:
			setBat(carbon
		          ,"カーボン"
		          ,"：長打力UP"
				  ,"少し反発の良いバット");
			break;
		case 2:
			setBat(duralumin
		          ,"超々ジュラルミン"
		          ,"：打撃UP・長打力UP"
				  ,"高反発の高級バット");
			break;
		case 3:
			setBat(beyond
		          ,"ウレタン"
		          ,"：長打力UPx3"
				  ,"ベヨンドマックス？…と書かれたバット");
			break;
		default:
			break;
		}
	}
	
	private void setBat(Sprite img ,string name, string ability ,string point) {
		
		batImg.sprite = img;
		batNameText.text = name;
		batAbilityText.text = ability;
		batPointText.text = point;
	}

	//フラグ切り替え
	public void changeTglValue(int type) {
		// Codes 30 and 31 are the catcher and first-base mitts, 40 to 42 the megaphone, rosin and
		// uniform; each reads the toggle's current isOn, so it must run after the toggle has
		// changed. Unknown codes write nothing but still reach Save.
		switch (type) {
		case 30:
			if (globeCatcher.isOn) {
				myPrefs.SetInt("isCatcherMitt", 1);
			} else {
				myPrefs.SetInt("isCatcherMitt", 0);
			}
			break;
		case 31:
			if (globeFirst.isOn) {
				myPrefs.SetInt("isFirstMitt", 1);
			} else {
				myPrefs.SetInt("isFirstMitt", 0);
			}
			break;
		case 40:
			if (otherMegaphone.isOn) {
				myPrefs.SetInt("isMegaphone", 1);
			} else {
				myPrefs.SetInt("isMegaphone", 0);
			}
			break;
		case 41:
			if (otherRosin.isOn) {
				myPrefs.SetInt("isRosin", 1);
			} else {
				myPrefs.SetInt("isRosin", 0);
			}
			break;
		case 42:
			if (otherUniform.isOn) {
				myPrefs.SetInt("isUniform", 1);
			} else {
				myPrefs.SetInt("isUniform", 0);
			}
			break;
		default:
			break;
		}

		PlayerPrefs.Save();
	}
}
