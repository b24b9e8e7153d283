/*
 * Shows the stats of a player picked from the list and drives the tutorial steps on this screen.
 * Awake moves the tutorial from step 19 to 20 and opens the tutorial panel with text 10;
 * tutorialController then reacts to steps 21, 22, 23 and 27 by toggling the pointing hand, setting
 * the prompt, or showing texts 11 and 12.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data;

/// <summary>
/// 選手育成画面。選んだ選手のステータスを表示する。チュートリアル20～27を担当する。
/// </summary>
public class Education : MonoBehaviour {
	public Tutorial tutorial;
	public GameObject hand;
	public Text messageText;
	public Text nameText;
	public Text statusText;

	void Awake(){
		if(Tutorial.tutorialNo == 19){
			Tutorial.tutorialNo = 20;
			tutorial.SetText(10);
			tutorial.gameObject.SetActive(true);
		}
	}

	public void tutorialController(int no){
		switch(no){
		case 21:
			hand.SetActive(true);
			messageText.text = "育成したい選手をタップしてね。";
			break;
		case 22:
			hand.SetActive(false);
			tutorial.SetText(11);
			tutorial.gameObject.SetActive(true);
			break;
		case 23:
			tutorial.SetText(12);
			tutorial.gameObject.SetActive(true);
			break;
		case 27:
			hand.SetActive(true);
			messageText.text = "ホームに戻ろう！";
			break;
		}
	}

	/// <summary>選択した選手（ScrollControllerの行）のステータス表示</summary>
	public void setPlayerStatus(int row){
		// row indexes the seq-ordered result of selectPlayer; an out-of-range row throws.
		DataRow data = DataBaseManager.selectPlayer().Rows[row];
		nameText.text = data["name"].ToString() + " (" + data["age"].ToString() + ")";
		statusText.text = "守備:" + Common.getUtilityPosition(data) +
			"\n走力:" + data["run"] + " 肩力:" + data["arm"] + " 連携:" + data["coop"] + " 出席:" + data["attend"] +
			"\n球速:" + data["speed"] + " 制球:" + data["control"] + " 変化:" + data["break"] +
			"\nミート:" + data["contact"] + " パワー:" + data["power"] + " 守備力:" + data["defense"] + " 送球:" + data["throw"];
	}
}
