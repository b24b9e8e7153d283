/*
 * Shows and hides two windows by activating their GameObjects. showErrorWindow indexes errors, so
 * only 0, 1 or 2 may be passed; any other number throws IndexOutOfRangeException.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引退画面の確認・エラーウィンドウ（エラー 0:9人未満 1:未選択 2:注目選手）。
/// </summary>
public class Retire : MonoBehaviour {
	public GameObject confirmWindow;
	public GameObject errorWindow;
	public Text errorText;
	private static readonly string[] errors = {
		"チームの人数が9人未満になるため、引退させることができません。",
		"引退させる選手が選択されていません。",
		"注目選手は引退させることができません。",
	};

	public void showConfirmWindow(){
		confirmWindow.SetActive(true);
	}

	public void hideConfirmWindow(){
		confirmWindow.SetActive(false);
	}

	public void showErrorWindow(int no){
		errorText.text = errors[no];
		errorWindow.SetActive(true);
	}

	/// <summary>エラーウィンドウのOKボタン</summary>
	public void hideErrorWindow(){
		errorWindow.SetActive(false);
	}
}
