/*
 * Every attendance value passes through setReady, which writes it to the DataRow and to
 * DataBaseManager. initAttendCalc sets a value for each row of the given table, and callPlayer
 * sets one for the row selected in scrollController. The static Tutorial.tutorialNo decides when a
 * value is fixed rather than random.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data;

/// <summary>
/// 出欠確認画面。出席（やる気）の値で参加(1)・不参加(2)を決めて保存し、Callで呼び込む。
/// チュートリアル6～12を担当する。
/// </summary>
public class Ready : MonoBehaviour {
	public Tutorial tutorial;
	public GameObject hand;
	public Text messageText;
	public ScrollController scrollController;

	void Awake(){
		// Moving from step 5 to step 6 turns on the fixed split in initAttendCalc, which checks
		// for 6.
		if(Tutorial.tutorialNo == 5){
			Tutorial.tutorialNo = 6;
			tutorial.SetText(4);
			tutorial.gameObject.SetActive(true);
		}
	}

	public void tutorialController(int no){
		switch(no){
		case 7:
			hand.SetActive(true);
			messageText.text = "参加していない選手を選んでね。";
			break;
		case 8:
			messageText.text = "Callボタンで呼び込んでみよう！";
			break;
		case 9:
			hand.SetActive(false);
			break;
		case 10:
			tutorial.SetText(5);
			tutorial.gameObject.SetActive(true);
			break;
		case 12:
			hand.SetActive(true);
			messageText.text = "準備ができたら次へ進もう！";
			break;
		}
	}

	/// <summary>初回の出欠決定（チュートリアルでは最後の1人だけ不参加）</summary>
	public DataTable initAttendCalc(DataTable player){
		for(int i = 0; i < player.Rows.Count; i++){
			int ready;
			if(Tutorial.tutorialNo == 6){
				// With 9 rows, rows 0 to 7 get 1 and row 8 gets 2, so there is exactly one absent
				// player to call.
				ready = (i < player.Rows.Count - 1) ? 1 : 2;
			}else{
				ready = decideReady(player.Rows[i]);
			}
			setReady(player.Rows[i], ready);
		}
		return player;
	}

	/// <summary>Callボタン：選択中の選手を呼び込む（チュートリアルでは必ず参加）</summary>
	public void callPlayer(){
		int row = scrollController.selectedRow;
		DataRow data = scrollController.player.Rows[row];
		if(Tutorial.tutorialNo == 8){
			Tutorial.tutorialNo++;
			tutorialController(Tutorial.tutorialNo);
		}
		int ready = (Tutorial.tutorialNo == 9) ? 1 : decideReady(data);
		setReady(data, ready);
		scrollController.dispCallResult(row, ready);
	}

	//出席/120の確率で参加、自分（48001）は必ず参加
	private int decideReady(DataRow data){
		// Range(0, 120) gives 0 to 119, so attend 60 joins half the time, and attend 120 or more
		// always joins.
		if(UnityEngine.Random.Range(0, 120) < (int)data["attend"] || data["ID"].ToString() == "48001"){
			return 1;
		}
		return 2;
	}

	private void setReady(DataRow data, int ready){
		data["ready"] = ready;
		DataBaseManager.updPlayerReady(data["ID"].ToString(), ready);
	}
}
