/*
 * Builds the legend screen. Start loads the legend table, shows a completion rate, and
 * instantiates one prefab row per legend with its title, condition text and rank sprite, then one
 * button per player, highlighting the player whose "attention" is 1. It then preloads "History"
 * with activation held until backScene. LegendBtn calls openPlayerWindow, closePlayerWindow and
 * setAttentionPlayer, passing the row parsed from the button's object name, and setAttentionPlayer
 * moves the highlight and the stored attention flag from beforeID to the chosen player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LegendList : MonoBehaviour
{
    public GoogleAnalyticsV3 googleAnalytics;

    [SerializeField]
    GameObject prefab;

    [SerializeField]
    GameObject playerPrefab;

    public Text rateText;

    /// <summary>
    /// Parallel lists filled in Start. Index i in each list matches legend row i only when every
    /// prefab instance has exactly one child each named TitleText, SubText and RankImg.
    /// </summary>
    private List<GameObject> obj;
    private List<Image> rankImg;
    private List<Text> titleText;
    private List<Text> subText;

    //レジェンドリスト
    private DataTable legendList;

    //選手Prefab
    public GameObject playerContent;
    private List<GameObject> playerObj;
    private List<Text> nameText;
    private List<Button>  playerBtn;

    //プレイヤーリスト
    private DataTable player;

    public Text NameText;
    public GameObject playerWindow;
    /// <summary>
    /// ID of the player currently flagged for attention. Awake sets it, and setAttentionPlayer
    /// clears that ID's flag before flagging the new player.
    /// </summary>
    private string beforeID;
    public Sprite rank1;
    public Sprite rank2;
    public Sprite rank3;
    AsyncOperation async;

    void Awake() {

        //プレイヤーリスト
        player = DataBaseManager.selectPlayer();

        // If several rows have attention 1, the last one sets NameText and beforeID.
        foreach (DataRow row in player.Rows) {

            if ((int)row["attention"] == 1) {

                NameText.text = row["name"].ToString();
                beforeID = row["ID"].ToString();

            }

        }

    }

    IEnumerator Start() {

        Application.targetFrameRate = 15;

        //analytics
        if (GoogleAnalyticsV3.instance == null) {
            googleAnalytics = Instantiate(googleAnalytics);
        }
        googleAnalytics.LogScreen ("kusayakyu2:レジェンド");

        //一覧取得
        legendList = DataBaseManager.selectLegend();

        //％表示
        rateText.text = Common.getLegendRate(legendList).ToString() + "％";

        //ミッション確認
        Common.isCheckMission(7);

        obj = new List<GameObject>();
        rankImg = new List<Image>();
        titleText = new List<Text>();
        subText = new List<Text>();

        for (int i = 0; i < legendList.Rows.Count; i++)
        {

            obj.Add(Instantiate(prefab));
            obj[i].name = i.ToString();
            obj[i].transform.SetParent(transform, false);

            foreach (Transform child in obj[i].transform)
            {

                if (child.name == "TitleText")
                {

                    titleText.Add(child.GetComponent<Text>());

                    titleText[i].text = setLegendText(1, (int)legendList.Rows[i]["dispFlg"], legendList.Rows[i]["title"].ToString());

                }
                else if (child.name == "SubText")
                {

                    subText.Add(child.GetComponent<Text>());

                    subText[i].text = setLegendText(2, (int)legendList.Rows[i]["dispFlg"], legendList.Rows[i]["conditions"].ToString());

                }
                else if (child.name == "RankImg")
                {

                    //ランクイメージ
                    rankImg.Add(child.GetComponent<Image>());

                    rankImg[i].sprite = setLegendRank((int)legendList.Rows[i]["rank"]);

                }

            }

        }

        //選手リスト生成====
        playerObj = new List<GameObject>();
        playerBtn = new List<Button>();
        nameText = new List<Text>();

        for (int i = 0; i < player.Rows.Count; i++ ) {

            playerObj.Add(Instantiate(playerPrefab));
            // Objects are named by index so LegendBtn can parse the name back into the row passed
            // to setAttentionPlayer.
            playerObj[i].name = i.ToString();
            playerObj[i].transform.SetParent(playerContent.transform, false);
            playerBtn.Add(playerObj[i].GetComponent<Button>());

            if ((int)player.Rows[i]["attention"] == 1) {

                //黄色
                ColorBlock cb = playerBtn[i].colors;
                // Light yellow marks the attention player. setAttentionPlayer uses the same color.
                cb.normalColor = new Color(1f, 0.92f, 0.72f, 1f);
                cb.highlightedColor = new Color(1f, 0.92f, 0.72f, 1f);
                playerBtn[i].colors = cb;

            }

            foreach (Transform child in playerObj[i].transform) {

                if (child.name == "NameTxt") {

                    nameText.Add(child.GetComponent<Text>());

                    nameText[i].text = player.Rows[i]["name"].ToString();

                }

            }

        }

        // Activation is held so the scene loads in the background until backScene releases it.
        async = SceneManager.LoadSceneAsync("History");
        async.allowSceneActivation = false;

        while (async.progress < 0.9f) {

            Debug.Log (async.progress * 100 + "%");

            //一瞬待つ
            yield return new WaitForSeconds (0);

        }

        yield return async;

    }

    //戻る
    public void backScene() {

        //シーン移行中の場合は処理しない
        if (Manager.transitionFlg) {
            // Returns early while Manager.transitionFlg is already set.
            return;
        }

        //シーン遷移中に設定する。イベントを接続する場合はここでfalseにするのを忘れない
        Manager.transitionFlg = true;

        Manager.transitionFlg = false;

        // Releases the History load held back in Start.
        async.allowSceneActivation = true;
    }

    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// The title (type 1) is shown only when dispFlg is 2, and the conditions whenever dispFlg is
    /// not 0. So dispFlg 1 reveals the conditions but keeps the title masked.
    /// </summary>
    private string setLegendText(int type, int disp, string s) {

        if (type == 1) {

            if (disp != 2) {

                return "？？？？";

            } else {
                return s;
            }

        } else {

            if (disp == 0) {
                return "？？？？？？？？";
            } else {
                return s;
            }

        }

    }

    /// <summary>
    /// Ranks 1 and 2 get their own sprites, and any other value uses rank3.
    /// </summary>
    private Sprite setLegendRank(int rank) {

        if (rank == 1) {

            return rank1;

        } else if (rank == 2) {

            return rank2;

        } else {

            return rank3;

        }

    }

    public void openPlayerWindow() {
        playerWindow.SetActive(true);
    }

    public void closePlayerWindow() {
        playerWindow.SetActive(false);
    }

    public void setAttentionPlayer(int row){

        NameText.text = player.Rows[row]["name"].ToString();

        //白
        ColorBlock cb = playerBtn[row].colors;
        // ColorBlock is a struct, so cb is a copy of the chosen button's block. Every button gets
        // its other settings with white normal and highlighted colors, and the same copy is then
        // turned yellow for the chosen button.
        foreach (Button btn in playerBtn) {
            cb.normalColor = Color.white;
            cb.highlightedColor = Color.white;
            btn.colors = cb;
        }

        //黄色
        cb.normalColor = new Color(1f, 0.92f, 0.72f, 1f);
        cb.highlightedColor = new Color(1f, 0.92f, 0.72f, 1f);
        playerBtn[row].colors = cb;

        //アップデート
        DataBaseManager.updPlayerAttention(beforeID, 0);
        DataBaseManager.updPlayerAttention(player.Rows[row]["ID"].ToString(), 1);
        beforeID = player.Rows[row]["ID"].ToString();

    }

}
