/*
 * Drives the batting-order screen shown before a match. Awake starts the music, shows the chosen
 * manager's portrait and message, draws or restores the batting side, marks a forfeit when fewer
 * than nine players join, and opens the tutorial if it is due. Update queues the forfeit message
 * once, guarded by a static flag. Tutorial steps 13 to 17 toggle the buttons, the hint hand and
 * the message panel. loadScene blocks repeated calls through Manager.transitionFlg, shows a
 * loading panel and lets loadNextScene activate the scene once loading is done.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameOrder : MonoBehaviour {

    public GoogleAnalyticsV3 googleAnalytics;
    /// <summary>
    /// Static, so it keeps its value across instances of this component; once Update sets it to
    /// true, no later GameOrder queues the forfeit message again, because nothing here sets it back
    /// to false.
    /// </summary>
    public static bool absenseMessageFlg = false;
    public GameObject tutorialWindow;
    public Tutorial tutorial;
    public GameObject hand;
    public GameObject messagePnl;
    public Button gameBtn;
    public Button cancelBtn;
    public GameObject  ComfirmWindow;
    public Text TopBot;
    public Text okBtn;
    public Image girlImg;
    public HyphenationJpn managerMessage;
    public GameObject LoadingPnl;
    public Text loadingTitleTxt;
    public Text loadingTxt;
    public Image loadingBar;
    /// <summary>
    /// Waits 0.9 seconds, then swaps the manager's portrait and message panel for tutorial text
    /// number no.
    /// </summary>
    IEnumerator delayTutorial(int no)
    {
        yield return new WaitForSeconds(0.9f);
        tutorial.SetText(no);
        tutorialWindow.SetActive(true);
        girlImg.gameObject.SetActive(false);
        messagePnl.SetActive(false);
    }


    public void tutorialController(int no)
    {
        switch (no)
        {
            // Steps 13 and 15 disable both buttons so the player can only follow the hint, and the
            // hand is placed on the order list and bobs 5 units up in a looping tween.
            case 13:
                cancelBtn.interactable = false;
                gameBtn.interactable = false;
                girlImg.gameObject.SetActive(true);
                messagePnl.SetActive(true);
                managerMessage.text = "打順を変更したい選手を選択したら、もう一度同じ選手をタップしてね。";
                hand.SetActive(true);
                hand.transform.localPosition = new Vector3(-170, 135, 0);
                iTween.MoveBy(hand, iTween.Hash("x", 0, "y", 5, "time", 0.5f, "loopType", "loop"));
                break;
            // Steps 14 and 16 hide the hand and, after the delay, show tutorial pages 7 and 8.
            case 14:
                hand.SetActive(false);
                StartCoroutine(delayTutorial(7));
                break;
            case 15:
                cancelBtn.interactable = false;
                gameBtn.interactable = false;
                girlImg.gameObject.SetActive(true);
                messagePnl.SetActive(true);
                managerMessage.text = "入れ替えたい選手をタップしてね。";
                hand.SetActive(true);
                hand.transform.localPosition = new Vector3(-170, -150, 0);
                iTween.MoveBy(hand, iTween.Hash("x", 0, "y", 5, "time", 0.5f, "loopType", "loop"));
                break;
            case 16:
                hand.SetActive(false);
                StartCoroutine(delayTutorial(8));
                break;
            case 17:
                cancelBtn.interactable = true;
                gameBtn.interactable = true;
                girlImg.gameObject.SetActive(true);
                messagePnl.SetActive(true);
                managerMessage.text = "オーダーが決まったら、いよいよ試合よ！";
                hand.SetActive(true);
                // Rotate is relative, so each call to step 17 turns the hand a further 160
                // degrees; this step also re-enables both buttons and advances
                // Tutorial.tutorialNo.
                hand.transform.Rotate(0, 0, 160);
                hand.transform.localPosition = new Vector3(225, -358, 0);
                iTween.MoveBy(hand, iTween.Hash("x", 0, "y", 5, "time", 0.5f, "loopType", "loop"));
                Tutorial.tutorialNo++;
                break;
        }
    }

    // Use this for initialization
    void Awake () {
        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("gamePreparationBGM",4f);
        int kantokuNo = myPrefs.GetInt("myManager", 1);
        girlImg.sprite = Common.setManager(kantokuNo);
        managerMessage.GetText(Common.setManagerMessage(kantokuNo, 2));

        // 0 means no side drawn yet, 1 is 先攻 and 2 is 後攻. Once a side is stored it is kept and
        // shown again.
        if (myPrefs.GetInt("TopBot", 0) == 0)
        {
            // Range(0, 100) returns 0 to 99, so values below 50 give each side an even chance.
            int rand = UnityEngine.Random.Range(0, 100);
            if (rand < 50)
            {
                TopBot.text = "先攻";
                myPrefs.SetInt("TopBot", 1);
            }
            else
            {
                TopBot.text = "後攻";
                myPrefs.SetInt("TopBot", 2);
            }
            PlayerPrefs.Save();
        }
        else
        {
            TopBot.text = myPrefs.GetInt("TopBot", 0) == 1 ? "先攻" : "後攻";
        }

        //人数不足
        if (DataBaseManager.selectJoinPlayer().Rows.Count < 9 && Versus.versusEnemyPlayer == null)
        {
            // The forfeit applies only with fewer than nine joined players and no versus opponent
            // set, and the OK button then reads 棄権 in red.
            okBtn.text = "棄権";
            okBtn.color = Color.red;
        }
        // Step 5 jumps to 12 so the next check opens tutorial page 6 on this screen within the
        // same Awake.
        if (Tutorial.tutorialNo == 5)
        {
            Tutorial.tutorialNo = 12;
        }
        if (Tutorial.tutorialNo == 12)
        {
            tutorial.SetText(6);
            tutorialWindow.SetActive(true);
            girlImg.gameObject.SetActive(false);
            messagePnl.SetActive(false);
        }
    }

    void Start()
    {
        // An analytics instance is created only when none exists yet, and the screen is logged
        // either way.
        if (GoogleAnalyticsV3.instance == null)
        {
            googleAnalytics = Instantiate(googleAnalytics);
        }
        googleAnalytics.LogScreen("kusayakyu2:スタメン決定");

    }

    public void showConfirmWindow()
    {
        ComfirmWindow.SetActive(true);
    }

     void Update () {
        if (!absenseMessageFlg)
        {
            // The flag is set before the check, so the check runs at most once even when the
            // condition is false.
            absenseMessageFlg = true;
            //人数不足
            if (DataBaseManager.selectJoinPlayer().Rows.Count < 9 && Versus.versusEnemyPlayer == null)
            {
                okBtn.text = "棄権";
                okBtn.color = Color.red;
                // Repeats Awake's check, and the message is queued as an action for
                // MessageController rather than shown directly.
                MessageController.AddAction(new System.Action[]
                {
                    () => {
                        MessageController.SetText("＊Information＊", "人数が9人集まりませんでした。\n試合が成立しない為、棄権となります。", false, 1);
                    },
                });
            }
        }
    }

    public void loadScene(string nextSceneName)
    {
        // While a transition is running, further calls return at once, so a double tap starts only
        // one load.
        if (Manager.transitionFlg) return;

        Manager.transitionFlg = true;
        if (nextSceneName == "Game")
        {
            loadingTitleTxt.text = "試合準備中。。。";
        }
        else
        {
            loadingTitleTxt.text = "情報取得中。。。";
        }

        StartCoroutine("loadNextScene", nextSceneName);
        LoadingPnl.SetActive(true);
    }
    private IEnumerator loadNextScene(string nextSceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(nextSceneName);

        // With activation disabled, progress stops at 0.9, which is why the loop ends there; for
        // example, progress 0.45 shows "45%" and a bar filled to 0.45.
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            loadingTxt.text = (async.progress * 100f).ToString("F0") + "%";
            loadingBar.fillAmount = async.progress;
            yield return new WaitForEndOfFrame();
        }
        Debug.Log("Scene Loaded");
        loadingTxt.text = "100%";
        loadingBar.fillAmount = 1;
        // The bar stays at 100% for half a second, and transitionFlg is cleared just before
        // activation so the next scene can start its own load.
        yield return new WaitForSeconds(0.5f);
        Manager.transitionFlg = false;
        async.allowSceneActivation = true;
    }
}
