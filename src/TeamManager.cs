/*
 * Manager selection screen: Start fills four affection bars and labels from stored values, darkens
 * managers not yet unlocked and marks the selected one, preferring a pending nextManager over the
 * current myManager. openManagerWindow fills the profile window for one manager and remembers it
 * in selectedManager, which changeManager then turns into the pending nextManager. loadScene loads
 * another scene behind a loading image and switches once loading reaches its hold point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TeamManager : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;

	public GameObject shopBtn;
	public GameObject loadingImg;
	public GameObject select1Img;
	public GameObject select2Img;
	public GameObject select3Img;
	public GameObject select4Img;
	public Sprite girl1;
	public Sprite girl2;
	public Sprite girl3;
	public Sprite girl4;
	public Sprite name1;
	public Sprite name2;
	public Sprite name3;
	public Sprite name4;
	public Sprite selectImg;
	
	public Image nameImg;
	public Image girl1Img;
	public Image girl2Img;
	public Image girl3Img;
	public Image girl4Img;

	public GameObject managerWindow;
	public Image girlAllImg;
	public Text nameTxt;
	public Text mainTxt;
	public Text ageTxt;
	public Text personalityTxt;
	public Text hobyTxt;
	public Text skillTxt;        
	public Text fromTxt;        
	public Text wordTxt;        

	public Text appearTxt;        
	public Text abilityTxt;        
	public Button changeBtn;

	/// <summary>
	/// Zero-based index (0 to 3) set by openManagerWindow, one less than the manager number
	/// changeManager stores.
	/// </summary>
	public int selectedManager;
	public Image gril1bar;
	public Image gril2bar;
	public Image gril3bar;
	public Image gril4bar;

	public Text like1Text;
	public Text like2Text;
	public Text like3Text;
	public Text like4Text;

	private AsyncOperation async;
	
	private void Awake() {
	}

	void Start () {
		Application.targetFrameRate = 15;
		if(GoogleAnalyticsV3.instance == null) {
			googleAnalytics = Instantiate(googleAnalytics);
		}

		googleAnalytics.LogScreen("kusayakyu2" + ":" + "マネージャー");    

		// The int is cast to float before dividing, so a stored 50 gives a fill of 0.5 instead of
		// integer division's 0; Image.fillAmount clamps anything above 1.
		float myLike1 = (float)myPrefs.GetInt("myManager1", 0) / 100;
		float myLike2 = (float)myPrefs.GetInt("myManager2", 0) / 100;
		float myLike3 = (float)myPrefs.GetInt("myManager3", 0) / 100;
		float myLike4 = (float)myPrefs.GetInt("myManager4", 0) / 100;

		gril1bar.fillAmount = myLike1;
		gril2bar.fillAmount = myLike2;
		gril3bar.fillAmount = myLike3;
		gril4bar.fillAmount = myLike4;

        like1Text.text = Common.getManagerLike(myLike1);
        like2Text.text = Common.getManagerLike(myLike2);
        like3Text.text = Common.getManagerLike(myLike3);
        like4Text.text = Common.getManagerLike(myLike4);

		// Managers 2 to 4 are darkened while their unlock key is 0; manager 1 is never darkened
		// here.
		if (myPrefs.GetInt("manager2", 0) == 0) {
			girl2Img.color = new Color(0.1f,0.1f,0.1f,1);
		}
		if (myPrefs.GetInt("manager3", 0) == 0) {
			girl3Img.color = new Color(0.1f,0.1f,0.1f,1);
		}
		if (myPrefs.GetInt("manager4", 0) == 0) {
			girl4Img.color = new Color(0.1f,0.1f,0.1f,1);
		}

		// A nonzero nextManager means a change is pending, so its marker wins; otherwise
		// myManager, defaulting to 1, is marked. Any value outside 1 to 4 hides all four markers.
		int mng = myPrefs.GetInt("nextManager", 0);
		if(mng == 0) {
			mng = myPrefs.GetInt("myManager", 1);
		}

		switch(mng) {
		case 1:
			select1Img.SetActive(true);
			select2Img.SetActive(false);
			select3Img.SetActive(false);
			select4Img.SetActive(false);
			break;

		case 2:
			select1Img.SetActive(false);
			select2Img.SetActive(true);
			select3Img.SetActive(false);
			select4Img.SetActive(false);
			break;
			

		case 3:
			select1Img.SetActive(false);
			select2Img.SetActive(false);
			select3Img.SetActive(true);
			select4Img.SetActive(false);
			break;

		case 4:
			select1Img.SetActive(false);
			select2Img.SetActive(false);
			select3Img.SetActive(false);
			select4Img.SetActive(true);
			break;

		default:
			select1Img.SetActive(false);
			select2Img.SetActive(false);
			select3Img.SetActive(false);
			select4Img.SetActive(false);
			break;
		}
	}
	
	private void setMainText(string age ,string personality ,string hoby ,string skill ,string from ,string word) {
		ageTxt.text = age;
		personalityTxt.text = personality;
		hobyTxt.text = hoby;
		skillTxt.text = skill;
		fromTxt.text = from;
		wordTxt.text = word;
	}

	public void openManagerWindow(int no) {

		string eventTxt = string.Empty;
		
		// mng is the pending manager, 0 when none; each case uses it to disable the change button
		// for the manager who is already pending or, with nothing pending, already current.
		int mng = myPrefs.GetInt("nextManager", 0);

		// no runs 0 to 3 for managers 1 to 4; any other value keeps the window's previous contents
		// and still opens it.
		switch(no) {
		case 0:
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0.0f);
			selectedManager = 0;
			girlAllImg.sprite = girl1;
			// manager1 defaults to 1, so the first manager counts as unlocked unless the key is
			// explicitly 0, while the others default to locked.
			if (myPrefs.GetInt("manager1", 1) == 0) {
				setMainText("？？","？？","？？","？？","？？","？？");
				eventTxt = "？？";
				girlAllImg.color = new Color(0.1f,0.1f,0.1f,1);
				changeBtn.interactable = false;
				changeBtn.image.color = Color.gray;
			}else{
				//チュートリアルをクリアしました。
				setMainText("秘密","明るい","野球","料理","神奈川","このアプリのことなら私に聞いてね！");
				eventTxt = "チュートリアルの完了";
				girlAllImg.color = Color.white;

				// Example: with nextManager 0 and myManager 1 the button is greyed; with
				// nextManager 3 it stays enabled for this manager.
				if (mng == 1 || (mng == 0 && myPrefs.GetInt("myManager", 1) == 1)) {
					changeBtn.interactable = false;
					changeBtn.image.color = Color.gray;
				} else {
					changeBtn.interactable = true;
					changeBtn.image.color = Color.white;
				}	
			}
			nameImg.sprite = name1;
			appearTxt.text = eventTxt;
			abilityTxt.text = "監督へのアドバイス\n選手の成績を記録";
			break;
		case 1:
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0.0f);
			selectedManager = 1;
			girlAllImg.sprite = girl2;
			if (myPrefs.GetInt("manager2", 0) == 0) {
				setMainText("？？","？？","？？","？？","？？","？？");
				eventTxt = "5部リーグへ昇格";
				girlAllImg.color = new Color(0.1f,0.1f,0.1f,1);
				changeBtn.interactable = false;
				changeBtn.image.color = Color.gray;
			}else{
				//5部リーグに昇格しました。
				setMainText("秘密","穏やか","ワイン","書道","福岡","皆さんのお役に立てるように頑張ります！");
				eventTxt = "5部リーグへ昇格";
				girlAllImg.color = Color.white;

				if (mng == 2 || (mng == 0 && myPrefs.GetInt("myManager", 1) == 2)) {
					changeBtn.interactable = false;
					changeBtn.image.color = Color.gray;
				} else {
					changeBtn.interactable = true;
					changeBtn.image.color = Color.white;
				}
			}
			nameImg.sprite = name2;
			appearTxt.text = eventTxt;
			abilityTxt.text = "選手の成績を記録\n対戦相手情報\n選手の出席率UP";
			break;
		case 2:
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0.0f);
			selectedManager = 2;
			girlAllImg.sprite = girl3;
			if (myPrefs.GetInt("manager3", 0) == 0) {
				setMainText("？？","？？","？？","？？","？？","？？");
				eventTxt = "";
				girlAllImg.color = new Color(0.1f,0.1f,0.1f,1);
				changeBtn.interactable = false;
				changeBtn.image.color = Color.gray;
				// Only this locked manager also shows the shop button, which closeManagerWindow
				// hides again.
				shopBtn.SetActive(true);
			}else{
				setMainText("秘密","面倒見が良い","犬の散歩","ネゴシエーション","北海道","チームのサポートは任せてください。");
				eventTxt = "誠意は言葉ではなく金額";
				girlAllImg.color = Color.white;

				if (mng == 3 || (mng == 0 && myPrefs.GetInt("myManager", 1) == 3)) {
					changeBtn.interactable = false;
					changeBtn.image.color = Color.gray;
				} else {
					changeBtn.interactable = true;
					changeBtn.image.color = Color.white;
				}
			}
			nameImg.sprite = name3;
			appearTxt.text = eventTxt;
			abilityTxt.text = "選手の成績を記録\n対戦相手情報\n試合参加者9人確定\nスカウト成功率UP";
			break;
		case 3:
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor", 0.0f);
			selectedManager = 3;
			girlAllImg.sprite = girl4;
			if (myPrefs.GetInt("manager4", 0) == 0) {
				setMainText("？？","？？","？？","？？","？？","？？");
				eventTxt = "たくさん遊ぶと・・・";
				girlAllImg.color = new Color(0.1f,0.1f,0.1f,1);
				changeBtn.interactable = false;
				changeBtn.image.color = Color.gray;
			}else{
				setMainText("不明","マイペース","囲碁","未来予知","大阪","たくさん遊んでくれてありがとー");
				eventTxt = "50季をプレイ";
				girlAllImg.color = Color.white;

				if (mng == 4 || (mng == 0 && myPrefs.GetInt("myManager", 1) == 4)) {
					changeBtn.interactable = false;
					changeBtn.image.color = Color.gray;
				} else {
					changeBtn.interactable = true;
					changeBtn.image.color = Color.white;
				}
			}
			nameImg.sprite = name4;
			appearTxt.text = eventTxt;
			abilityTxt.text = "選手の成績を記録\n試合の勝率UP";
			break;
		default:
			break;
		}
		
		managerWindow.SetActive(true);
	}

	public void changeManager() {
		
		string managerName = string.Empty;
		// Stores selectedManager + 1 as nextManager, leaving myManager untouched, and moves the
		// marker to match. An index outside 0 to 3 writes nothing and leaves managerName empty,
		// which skips the message below.
		switch(selectedManager) {
		case 0:
			myPrefs.SetInt("nextManager", 1);
			select1Img.SetActive(true);
			select2Img.SetActive(false);
			select3Img.SetActive(false);
			select4Img.SetActive(false);
			managerName = "草野みなみ";
			break;
		case 1:
			myPrefs.SetInt("nextManager", 2);
			select1Img.SetActive(false);
			select2Img.SetActive(true);
			select3Img.SetActive(false);
			select4Img.SetActive(false);
			managerName = "一条彩音";
			break;
		case 2:
			myPrefs.SetInt("nextManager", 3);
			select1Img.SetActive(false);
			select2Img.SetActive(false);
			select3Img.SetActive(true);
			select4Img.SetActive(false);
			managerName = "桐谷玲";
			break;
		case 3:
			myPrefs.SetInt("nextManager", 4);
			select1Img.SetActive(false);
			select2Img.SetActive(false);
			select3Img.SetActive(false);
			select4Img.SetActive(true);
			managerName = "宮本小夏";
			break;
		default:
			break;
		}
		managerWindow.SetActive(false);

		//マネージャ変更メッセージ
		if(managerName != string.Empty){
			// The queued message tells the player the change applies once the season ends.
			MessageController.AddAction(delegate
			                           {
				MessageController.SetText("＊Information＊", "来季のマネージャーを<color=blue>" + managerName +
				                          "</color>にお願いしました。\nマネージャーはシーズン終了後に切り替わります。",false,0);
			});
		}
	}

	public void closeManagerWindow() {
		managerWindow.SetActive(false);
		// Also hides the shop button that case 2 of openManagerWindow may have shown.
		shopBtn.SetActive(false);
	}

	//ネットワーク未接続メッセージ
	public void notConnect() {
		//メッセージ
		MessageController.AddAction(delegate
		                           {
			MessageController.SetText("＊Information＊", "ネットワークに接続できません。\n電波の良いところでプレイしてください。",false,1);
		});
	}

	public void loadScene(string nextSceneName) {
		// Starts the coroutine by its string name, passing the scene name as its single argument.
		StartCoroutine("loadNextScene", nextSceneName);
	}
	
	IEnumerator loadNextScene(string nextSceneName) {
		AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneName);
		// Activation is held back, so progress halts at 0.9; the loading image shows while it
		// climbs, then activation is released and the new scene replaces this one.
		async.allowSceneActivation = false;
		while(async.progress < 0.9f) {
			loadingImg.SetActive(true);
			yield return new WaitForEndOfFrame();
		}
		
		loadingImg.SetActive(false);
		Debug.Log("Scene Loaded");
		async.allowSceneActivation = true;
	}
}
