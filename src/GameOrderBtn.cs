/*
 * Routes clicks on the batting-order screen to ScrollController and GameOrder by integer code:
 * reset, check, save and go to the enemy scene, start the match, and close the confirm window,
 * each with a sound. valueChanged forwards a UI value change to scrollController.changePresent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOrderBtn : MonoBehaviour {
    
    public ScrollController scrollController;
    public GameOrder gameOrder;
    public GameObject ConfirmWindow;
    
    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {}

    public void valueChanged()
    {
        scrollController.changePresent();
    }

    public void OnClick(int type)
    {
        switch (type)
        {
            // Code 0 only plays the cancel sound.
            case 0:
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel");
                break;
            case 1://リセット
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel");
                // Reset runs in this order: clear the order, reload the players, show scroll view
                // 0, then restore the default numbers.
                scrollController.resetGameOrder();
    scrollController.initPlayer();
                scrollController.dispScrollView(0);
                scrollController.setDefaultNumber();
                break;
            case 2:
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("button");
                scrollController.checkGameOrder();
                break;
            case 3:
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("button");
                // The order is saved before loadScene, which returns early if a transition is
                // already running, so the save still happens even when no scene loads.
                scrollController.saveGameOrder();
                gameOrder.loadScene("Enemy");
                break;
            case 4:
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                scrollController.startGame();
                break;
            case 5:
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cursor");
                ConfirmWindow.SetActive(false);
                break;
        }
    }
}
