/*
 * Routes button clicks on the scout screen to the Scout component on the object named "Content",
 * choosing the action by the integer code passed to OnClick. Codes 0–8 go back, open or close
 * windows, open the confirm window, or start a scout or excavation. Codes 10–21, 30–34 and 40–44
 * pass a filter index and label to selectPosition, selectAge and selectHand. Every case except 8
 * plays a sound effect through the AudioManager singleton before acting.
 */
using UnityEngine;
using UnityEngine.UI;
[System.SerializableAttribute]
public class ScoutBtn : MonoBehaviour {

	/// <summary>
	/// Cached in Awake and used by every case except 1, 2, 3 and 6, which only show or hide
	/// windows; if no object named Content exists, Find returns null and Awake throws.
	/// </summary>
	Scout scout;

	public GameObject ConfirmWindow;
	public GameObject PositionWindow;
	public GameObject AgeWindow;
	public GameObject HandWindow;
	public TalkWindow talkWindow;

	void Awake(){
		scout = GameObject.Find("Content").transform.GetComponent<Scout>();
	}

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// Any code without a case, such as 9, 22 or 35, matches nothing in the switch, so the click
	/// does nothing and plays no sound.
	/// </summary>
	public void OnClick(int type){
		switch(type){//ボタン識別
			//戻るボタン
			case 0:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel");
				scout.sceneLoad();
				break;
			//ポジション
			case 1:
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				PositionWindow.SetActive(true);
				break;
			//年齢
			case 2:
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				AgeWindow.SetActive(true);
				break;
			//投打
			case 3:
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				HandWindow.SetActive(true);
				break;
			//指定なし
			case 4:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				// -1 stands for no row, unlike case 5, which passes a real row index to the same
				// method.
				scout.openConfirmWindow(-1);
				break;
			//支度金ボタン
			case 5:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				// The row comes from this button's own GameObject name, so a button named "3"
				// opens the confirm window for row 3; a name that is not an integer makes
				// int.Parse throw.
				int row = int.Parse(this.gameObject.name);
				scout.openConfirmWindow(row);
				break;
			//閉じるボタン
			case 6:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel");
				// Closing only deactivates the window here and does not call back into Scout.
				ConfirmWindow.SetActive(false);
				break;
			case 7:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.exeScout();
				break;
			case 8:
				// Unlike the other cases, this one plays no sound effect.
				scout.excavation();
				break;

			// 指定なし
			case 10:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				// Position codes 10–21 map to indices 0–11 by subtracting 10, and each index must
				// stay paired with its label string.
				scout.selectPosition(0, "指定なし");
				break;
			// 投手
			case 11:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(1, "投手");
				break;
			// 捕手
			case 12:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(2, "捕手");
				break;
			// ファースト
			case 13:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(3, "ファースト");
				break;
			// セカンド
			case 14:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(4, "セカンド");
				break;
			// サード
			case 15:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(5, "サード");
				break;
			// ショート
			case 16:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(6, "ショート");
				break;
			// レフト
			case 17:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(7, "レフト");
				break;
			// センター
			case 18:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(8, "センター");
				break;
			// ライト
			case 19:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(9, "ライト");
				break;
			// 内野
			case 20:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				// Indices 10 and 11 are the infield and outfield group choices, after the single
				// positions 1–9.
				scout.selectPosition(10, "内野");
				break;
			// 外野
			case 21:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectPosition(11, "外野");
				break;

			// 指定なし
			case 30:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				// Age codes 30–34 map to indices 0–4 by subtracting 30; as in every filter group,
				// index 0 is the 指定なし choice.
				scout.selectAge(0, "指定なし");
				break;
			// ルーキー
			case 31:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectAge(1, "ルーキー");
				break;
			// 若手
			case 32:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectAge(2, "若手");
				break;
			// 中堅
			case 33:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectAge(3, "中堅");
				break;
			// ベテラン
			case 34:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectAge(4, "ベテラン");
				break;

			// 指定なし
			case 40:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				// Hand codes 40–44 map to indices 0–4 by subtracting 40.
				scout.selectHand(0, "指定なし");
				break;
			// 右投右打
			case 41:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectHand(1, "右投右打");
				break;
			// 右投左打
			case 42:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectHand(2, "右投左打");
				break;
			// 右投両打
			case 43:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectHand(3, "右投両打");
				break;
			// 左投左打
			case 44:
				// 効果音再生
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
				scout.selectHand(4, "左投左打");
				break;
		}
	}
}
