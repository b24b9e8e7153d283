/*
 * Shows one player's stats from a sorted DataTable, for pitchers or batters depending on the
 * static TeamBtn.pithcerIndividual, in career or season totals depending on TeamBtn.careerFlg.
 * Awake sets the sprites, row labels and sort-window labels for that mode. Start logs the screen
 * view, highlights the career button and loads the table sorted by key 0 through changeSort. It
 * then preloads the History scene with activation held back until backScene releases it.
 * setPlayerRecord fills the nine value fields from one row and remembers its index. The sort
 * window re-sorts by TeamBtn.sortType and redraws from row 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Data;

public class Individual : MonoBehaviour {
    public GoogleAnalyticsV3 googleAnalytics;   //GoogleAnalyticsのオブジェクト
    public ScrollController scrl;
    /// <summary>
    /// Index into player.Rows of the row on display, kept so a career/season switch can redraw the
    /// same player.
    /// </summary>
    private int selectedRow;
    /// <summary>
    /// Player table in the current sort order; replaced by each changeSort call.
    /// </summary>
    private DataTable player;

    public Image titleImg;       //投手、打者切り替えて表示する
    public Sprite pitchImg;
    public Sprite batterImg;

    public Button carrerBtn;     //通算成績、シーズン成績を切り替えるボタン
    public Button seasonBtn;

    public Text TitleTxt;
    public Text SortTypeTxt;    //基準となるソート
    public GameObject ContainBtn;
    public GameObject sortWindow;
    public Image recordPnl;         //投手、打者のセルパネル
    public Sprite pitchRecord;
    public Sprite batterRecord;
    public Text RecordTxt1;     //成績表示(左側)
    public Text RecordTxt2;
    public Text RecordTxt3;
    public Text RecordTxt4;
    public Text RecordTxt5;
    public Text RecordTxt6;
    public Text RecordTxt7;
    public Text RecordTxt8;
    public Text RecordTxt9;
    public Text ValueTxt1;      //成績表示(右側)
    public Text ValueTxt2;
    public Text ValueTxt3;
    public Text ValueTxt4;
    public Text ValueTxt5;
    public Text ValueTxt6;
    public Text ValueTxt7;
    public Text ValueTxt8;
    public Text ValueTxt9;
    public Text SortTxt1;       //ソートウィンドウのテキスト
    public Text SortTxt2;
    public Text SortTxt3;
    public Text SortTxt4;
    public Text SortTxt5;
    public Text SortTxt6;
    public Text SortTxt7;
    public Text SortTxt8;
    public Text SortTxt9;


    /// <summary>
    /// Held from Start until backScene sets allowSceneActivation, which switches to the History
    /// scene.
    /// </summary>
    private AsyncOperation async;

    //-------------------------
    //---ソートウィンドウ
    //-------------------------
    public void showSortWindow() {
        sortWindow.SetActive(true);
    }

    public void hideSortWindow() {
        // TeamBtn.sortType is read here, so the sort key has to be set before the window is
        // closed. The view then shows the top row of the new order, and the scroll list is
        // reloaded and scrolled back to position 0.
        changeSort(TeamBtn.sortType);
        scrl.changeSortRecord();
        scrl.dispScrollView(0);
        sortWindow.SetActive(false);
    }

    private void changeSort(int type) {
        // Sorting uses the current pitcher/batter mode and career flag together with the requested
        // key, so the same key gives a different order in career and season views.
        player = Common.getSortPlayerWithKey(TeamBtn.pithcerIndividual, TeamBtn.careerFlg, type);
        SortTypeTxt.text = Common.getSortType(TeamBtn.pithcerIndividual, type);
        // After a re-sort, row 0 is the first player in the new order.
        setPlayerRecord(0);
    }


    //-------------------------
    //---初期化処理
    //-------------------------
    void Awake() {

        // Both branches fill the same nine labels in the same order that setPlayerRecord uses for
        // ValueTxt1 to ValueTxt9, so the label and value positions line up.
        if(TeamBtn.pithcerIndividual) {
            titleImg.sprite = pitchImg;
            recordPnl.sprite = pitchRecord;

            RecordTxt1.text = "防御率";
            RecordTxt2.text = "試合数";
            RecordTxt3.text = "勝ち";
            RecordTxt4.text = "負け";
            RecordTxt5.text = "勝率";
            RecordTxt6.text = "被安打";
            RecordTxt7.text = "被本塁打";
            RecordTxt8.text = "奪三振";
            RecordTxt9.text = "与四死球";

            SortTxt1.text = "防御率";
            SortTxt2.text = "試合数";
            SortTxt3.text = "勝ち";
            SortTxt4.text = "負け";
            SortTxt5.text = "勝率";
            SortTxt6.text = "被安打";
            SortTxt7.text = "被本塁打";
            SortTxt8.text = "奪三振";
            SortTxt9.text = "与四死球";
            ContainBtn.SetActive(false);

        } else {
            titleImg.sprite = batterImg;
            // Only the batter branch sets this here; in both modes Start later overwrites it
            // through initPlayer and changeSort(0).
            SortTypeTxt.text = "打率";
            recordPnl.sprite = batterRecord;

            RecordTxt1.text = "打率";
            RecordTxt2.text = "打数";
            RecordTxt3.text = "安打";
            RecordTxt4.text = "2塁打";
            RecordTxt5.text = "3塁打";
            RecordTxt6.text = "本塁打";
            RecordTxt7.text = "盗塁";
            RecordTxt8.text = "打点";
            RecordTxt9.text = "三振";

            SortTxt1.text = "打率";
            SortTxt2.text = "打数";
            SortTxt3.text = "安打";
            SortTxt4.text = "2塁打";
            SortTxt5.text = "3塁打";
            SortTxt6.text = "本塁打";
            SortTxt7.text = "盗塁";
            SortTxt8.text = "打点";
            SortTxt9.text = "三振";
            ContainBtn.SetActive(false);
        }
    }

    IEnumerator Start() {
        //---GoogleAnalythicsのオブジェクトをディープコピーで作成
        if (GoogleAnalyticsV3.instance == null) {
            googleAnalytics = Instantiate(googleAnalytics);
        }

        //---画面をキャプチャー
        googleAnalytics.LogScreen("kusayakyu2:個人成績");

        // Type 0 shows the career button at full opacity and the season button at half.
        controlBtn(0);
        initPlayer();

        // The History scene loads in the background while this screen is open, but does not
        // activate until backScene allows it.
        async = SceneManager.LoadSceneAsync("History");
        async.allowSceneActivation = false;

        // Progress stops at 0.9 while activation is held back, so this loop ends once loading is
        // done.
        while (async.progress < 0.9f) {
            Debug.Log(async.progress * 100 + "%");
            yield return new WaitForSeconds(0);
        }

        // Waits here until backScene allows activation and the scene switch completes.
        yield return async;        
    }

    public void backScene() {
        //---演出中は通信を切る
        if (Manager.transitionFlg) { return; }
        Manager.transitionFlg = true;

        Manager.transitionFlg = false;
        // Letting the preloaded scene activate performs the switch to History.
        async.allowSceneActivation = true;
    }

    public void controlBtn(int type) {
        if(type == 0) {
            // The selected button is drawn fully opaque and the other at alpha 0.5.
            carrerBtn.image.color = new Color(1f,1f,1f,1f);
            seasonBtn.image.color = new Color(1f,1f,1f,0.5f);
        } else {
            carrerBtn.image.color = new Color(1f, 1f, 1f, 0.5f);
            seasonBtn.image.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void initPlayer() {
        changeSort(0);
        // changeSort uses its argument rather than this field, so the table is already sorted by
        // key 0 before the shared sort type is reset to match.
        TeamBtn.sortType = 0;
        scrl.changeSortRecord();    //ソートを再読込
    }

    //---切り替えボタン
    public void changeCareerRecord(bool flg) {
        // Redraws the remembered row so that the current TeamBtn.careerFlg value takes effect
        // without moving the selection.
        setPlayerRecord(selectedRow);
    }

    public void addBatter() {
        player = DataBaseManager.selectPlayer();

    }

    //---パフォーマンスの設定
    public void setPlayerRecord(int row) {
        selectedRow = row;

        // The row must lie within player.Rows; DataRowCollection throws for an index outside it.
        DataRow datarow = player.Rows[row];

        if (TeamBtn.pithcerIndividual) {    //投手成績
            if (TeamBtn.careerFlg) {
                // ERA and batting average are built by Common from the whole row; the other fields
                // are written as stored.
                ValueTxt1.text = Common.getCareerERA(datarow);
                ValueTxt2.text = datarow["p_game_career"].ToString();
                ValueTxt3.text = datarow["p_win_career"].ToString();
                ValueTxt4.text = datarow["p_lose_career"].ToString();
                // The direct int casts unbox the column values, so these columns must hold int
                // values or the cast throws.
                ValueTxt5.text = Common.getWinAVG((int)datarow["p_win_career"], (int)datarow["p_lose_career"]);
                ValueTxt6.text = datarow["p_h_career"].ToString();
                ValueTxt7.text = datarow["p_hr_career"].ToString();
                ValueTxt8.text = datarow["p_k_career"].ToString();
                ValueTxt9.text = datarow["p_bb_career"].ToString();
            } else {
                ValueTxt1.text = Common.getSeasonERA(datarow);
                ValueTxt2.text = datarow["p_game"].ToString();
                ValueTxt3.text = datarow["p_win"].ToString();
                ValueTxt4.text = datarow["p_lose"].ToString();
                ValueTxt5.text = Common.getWinAVG((int)datarow["p_win"], (int)datarow["p_lose"]);
                ValueTxt6.text = datarow["p_h"].ToString();
                ValueTxt7.text = datarow["p_hr"].ToString();
                ValueTxt8.text = datarow["p_k"].ToString();
                ValueTxt9.text = datarow["p_bb"].ToString();
            }
        } else {    //打者成績
            if (TeamBtn.careerFlg) {
                ValueTxt1.text = Common.getCareerAVG(datarow);
                ValueTxt2.text = datarow["ab_career"].ToString();
                ValueTxt3.text = datarow["hit_career"].ToString();
                ValueTxt4.text = datarow["double_career"].ToString();
                ValueTxt5.text = datarow["triple_career"].ToString();
                ValueTxt6.text = datarow["hr_career"].ToString();
                ValueTxt7.text = datarow["sb_career"].ToString();
                ValueTxt8.text = datarow["rbi_career"].ToString();
                ValueTxt9.text = datarow["so_career"].ToString();
            } else {
                ValueTxt1.text = Common.getSeasonAVG(datarow);
                ValueTxt2.text = datarow["ab"].ToString();
                ValueTxt3.text = datarow["hit"].ToString();
                ValueTxt4.text = datarow["double"].ToString();
                ValueTxt5.text = datarow["triple"].ToString();
                ValueTxt6.text = datarow["hr"].ToString();
                ValueTxt7.text = datarow["sb"].ToString();
                ValueTxt8.text = datarow["rbi"].ToString();
                ValueTxt9.text = datarow["so"].ToString();
            }
        }

    }
}
