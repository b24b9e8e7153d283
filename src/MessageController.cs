/*
 * Shows queued messages one at a time in a single window. showNext runs a queued action only while
 * the window is closed; the action is expected to call SetText, which opens the window and holds
 * back the rest until closeWindow runs. Because the queue is static, actions queued while no
 * controller exists wait for the next Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// メッセージウィンドウ。AddActionで積んだ表示処理を1件ずつ実行し、閉じると次を表示する。
/// endFlgがtrueのメッセージを閉じるとManager.closeMessageWindowを呼ぶ。
/// </summary>
public class MessageController : MonoBehaviour {
	public GameObject messageWindow;
	public Text titleText;
	public Text messageText;
	public Image typeImg;
	public Sprite infoSprite;
	public Sprite warningSprite;
	private static MessageController instance;
	private static Queue<System.Action> actions = new Queue<System.Action>();
	private bool endFlg;

	void Awake(){
		instance = this;
		showNext();
	}

	/// <summary>表示処理を順番待ちに追加（表示中でなければすぐ表示）</summary>
	public static void AddAction(params System.Action[] action){
		foreach(System.Action a in action){
			actions.Enqueue(a);
		}
		if(instance != null){
			instance.showNext();
		}
	}

	/// <summary>type 0:お知らせ 1:警告</summary>
	public static void SetText(string title, string message, bool endFlg = false, int type = 0){
		instance.titleText.text = title;
		instance.messageText.text = message;
		instance.typeImg.sprite = (type == 1) ? instance.warningSprite : instance.infoSprite;
		instance.endFlg = endFlg;
		instance.messageWindow.SetActive(true);
	}

	/// <summary>閉じるボタン</summary>
	public void closeWindow(){
		messageWindow.SetActive(false);
		if(endFlg){
			endFlg = false;
			Manager manager = FindObjectOfType(typeof(Manager)) as Manager;
			if(manager != null){
				manager.closeMessageWindow();
			}
		}
		showNext();
	}

	private void showNext(){
		// Only one action runs per call; if it does not open the window, the rest wait for the
		// next AddAction or close.
		if(messageWindow.activeSelf || actions.Count == 0){
			return;
		}
		System.Action action = actions.Dequeue();
		action();
	}
}
