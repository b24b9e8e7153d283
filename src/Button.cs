/// <summary>
/// The scripts' button: UnityEngine.UI.Button plus the menu animation flag (a global Button outranks
/// `using UnityEngine.UI`).
/// </summary>
public class Button : UnityEngine.UI.Button {
	/// <summary>メニューのアニメーション中</summary>
	public static bool menuAnimationFlg;
}
