/*
 * versusEnemyPlayer is static, so it survives scene loads. idEdit allows search for any non-empty
 * text, even spaces.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data;

/// <summary>
/// 対人戦のID入力画面。versusEnemyPlayerは対人戦の相手選手（対人戦でなければnull）。
/// </summary>
public class Versus : MonoBehaviour {
	public static DataTable versusEnemyPlayer;
	public InputField idInput;
	public Button searchBtn;

	/// <summary>ID入力中：入力があれば検索ボタンを押せる</summary>
	public void idEdit(){
		searchBtn.interactable = (idInput.text != string.Empty);
	}
}
