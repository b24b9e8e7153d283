/*
 * Dispatches the order screen's button clicks by an integer code. Each code plays a sound effect
 * and then either changes the lineup through ScrollController or leaves the scene through Order. A
 * code outside 0 to 6 does nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class OrderBtn : MonoBehaviour {

	public ScrollController scrollController = null;
	public Order order = null;

	// Use this for initialization
	void Awake () {
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public void OnClick(int type){
		switch(type){
			// The scene is activated only when openOrderRefWindow returns false.
			case 0: SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel"); if(!scrollController.openOrderRefWindow()){order.sceneLoad();} break;
			case 1: SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel"); scrollController.initPlayer(); scrollController.dispScrollView(0); break;
			case 2:
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("info2");
        // A true result from saveOrder shows the DH placement notice; false shows the
        // order-changed message.
        if(scrollController.saveOrder()){
          MessageController.AddAction(
            () => MessageController.SetText("＊Information＊", "DH（守備につかない選手）は10番以降の選手に設定してください。", false, 1)
          );
        }else{
          MessageController.AddAction(
  					() => MessageController.SetText("＊Information＊", "オーダーを変更しました。", false, 0)
  				);
        }
        break;
			// Returns to whichever screen the static flag in Order records.
			case 3: SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel"); if(Order.readySceneFlg){order.backScene("Ready");}else{order.backScene("GameOrder");} break;
			case 4: SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel"); order.backScene("Main"); break;
			case 5: SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel"); scrollController.closeOrderRefWindow(); break;
			case 6: SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel"); order.backScene("Main"); break;
		}
	}

}
