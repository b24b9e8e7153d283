/*
 * Forwards a list button's click to the ScrollController on "Content", taking the row number from
 * the button's GameObject name and storing it in the static ScrollController.nowRow before the
 * call.
 */
using UnityEngine;
using UnityEngine.UI;
[System.SerializableAttribute]
public class ScrollBtn : MonoBehaviour {

	public ScrollController scrl;

	void Awake(){
		scrl = GameObject.Find("Content").GetComponent<ScrollController>();
	}

	void Start () {
	}

	public void OnClick(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
		if(this.gameObject.name.IndexOf("position")>=0){
			// "position12" becomes 12 and goes to onClickPositionBtn, while "posReady" names and
			// plain numeric names go to onClickScrollBtn.
			ScrollController.nowRow = int.Parse(this.gameObject.name.Replace("position", string.Empty));
			scrl.onClickPositionBtn(ScrollController.nowRow);
		}else if(this.gameObject.name.IndexOf("posReady")>=0){
			ScrollController.nowRow = int.Parse(this.gameObject.name.Replace("posReady", string.Empty));
			scrl.onClickScrollBtn(ScrollController.nowRow);
		}else{
			ScrollController.nowRow = int.Parse(this.gameObject.name);
			scrl.onClickScrollBtn(ScrollController.nowRow);
		}
	}
}
