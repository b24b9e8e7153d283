/*
 * Lets the player rename the team, its abbreviation and each player, writing every accepted change
 * through DataBaseManager. Start fills the team fields, builds one prefab row per player row under
 * this object, and begins loading the next scene in the background with activation held back;
 * sceneLoad later releases it. Tap and end-edit handlers on the row objects find their row by
 * parsing the object's name, which Start sets to the row index, so the lists here must stay
 * aligned by that index. Saving the team name also runs resetDataSec, which rewrites stored
 * checksums when the displayed name equals one of four fixed strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeName : MonoBehaviour {
    public GoogleAnalyticsV3 googleAnalytics;
    [SerializeField]
    private GameObject prefab;
    /// <summary>
    /// Team record row; its name and ini values are kept in step with the database so later edits
    /// compare against the last saved value.
    /// </summary>
    private DataRow myTeam;
    public InputField teamNameInp;
    public GameObject teamNamePnl;
    public Text dispTeamNameText;
    public InputField teamIniInp;
    public GameObject teamIniPnl;
    public Text dispTeamIniText;
    /// <summary>
    /// Player rows read at Start; a row's name is updated in memory after each save, and row index
    /// i matches the prefab row built from it.
    /// </summary>
    private DataTable player;
    private List<GameObject> obj;
    /// <summary>
    /// These lists get one entry per prefab, so index i in each refers to player row i only if
    /// every prefab has exactly one child of each expected name.
    /// </summary>
    private List<InputField> inputPlayer;
    private List<Image> dispNamePnl;
    private List<Text> dispNameText;
    private List<Button> editBtn;
    public Text backBtnName;
    /// <summary>
    /// Kept so sceneLoad can release activation of the scene that Start began loading.
    /// </summary>
    private AsyncOperation async;
    /// <summary>
    /// Index of the row currently open for editing; it starts at 0, so the first onClickScrollBtn
    /// call just restores row 0's display.
    /// </summary>
    private int selectedRow;

    IEnumerator Start() {
        //Google Analyticsオブジェクト初期化
        if (GoogleAnalyticsV3.instance == null) {
            googleAnalytics = Instantiate(googleAnalytics);
        }
        //スクリーン名を送信。
        googleAnalytics.LogScreen("kusayakyu2:登録名変更");
        //マイチームデータを取得
        myTeam = DataBaseManager.selectMyTeam();
        //表示チーム名・略称表示
        string teamName = myTeam["name"].ToString();
        string teamIni = myTeam["ini"].ToString();
        dispTeamNameText.text = teamName;
        dispTeamIniText.text = teamIni;
        // The input fields start with the saved values, so ending an edit without typing leaves
        // nothing new to save.
        teamNameInp.text = teamName;
        teamIniInp.text = teamIni;
        //選手リストデータを取得
        player = DataBaseManager.selectPlayer();
        //リストオブジェクトインスタンス化
        obj = new List<GameObject>();
        inputPlayer = new List<InputField>();
        dispNamePnl = new List<Image>();
        dispNameText = new List<Text>();
        editBtn = new List<Button>();
        //リスト更新
        for (int i = 0; i < player.Rows.Count; i++) {
            //GameObjectインスタンス生成
            obj.Add(Instantiate(prefab));
            //ListPrefubにContentの子としてぶら下げる
            obj[i].name = i.ToString();     //  オブジェクトの名前は配列の順番
            // worldPositionStays is false, so the row takes its layout from this parent instead of
            // keeping its prefab world position.
            obj[i].transform.SetParent(transform, false);
            //Prefubの中にあるコンポーネントへの参照
            foreach (Transform child in obj[i].transform) {
                // Children are matched by name; the input field and the edit button are renamed to
                // the row index because their handlers parse that name to know their row.
                if (child.name == "InputPlayer") {
                    inputPlayer.Add(child.GetComponent<InputField>());
                    inputPlayer[i].text = player.Rows[i]["name"].ToString();
                    inputPlayer[i].gameObject.name = i.ToString();
                } else if (child.name == "DispNamePnl") {
                    dispNamePnl.Add(child.GetComponent<Image>());
                } else if (child.name == "DispNameText") {
                    dispNameText.Add(child.GetComponent<Text>());
                    dispNameText[i].text = player.Rows[i]["name"].ToString();
                } else if (child.name == "EditBtn") {
                    editBtn.Add(child.GetComponent<Button>());
                    editBtn[i].gameObject.name = i.ToString();
                }
            }
        }
        //Tutorialなら画面遷移先もmainにする
        if (Tutorial.tutorialNo == 1) {
            // During tutorial step 1 the back button leads to Main and is relabelled as a confirm
            // button; otherwise it returns to Setting.
            async = SceneManager.LoadSceneAsync("Main");
            backBtnName.text = "確定";
        } else {
            async = SceneManager.LoadSceneAsync("Setting");
        }
        //最初のシーンロード完了でもシーンを移動しないようにする
        async.allowSceneActivation = false;
        //ロードが完了するのを待つ
        while (async.progress < 0.9f) {
            //進捗をログ出力
            Debug.Log(async.progress * 100 + "%");
            // With activation disallowed, progress stops at 0.9 once loading is done, so this loop
            // waits one frame at a time until then.
            yield return new WaitForSeconds(0);
        }
        // The operation stays incomplete while activation is blocked, so the coroutine waits here
        // until sceneLoad sets allowSceneActivation.
        yield return async;
    }

    // シーン遷移
    public void sceneLoad() {
        // フラグがたってるか確認
        if (Manager.transitionFlg) return;

        // フラグを立てる
        Manager.transitionFlg = true;

        // フラグを戻す
        Manager.transitionFlg = false;

        //シーンを移動
        async.allowSceneActivation = true;
    }

    /*---------------------------------------------------------------------------------
    チーム名の変更
    ---------------------------------------------------------------------------------*/
    public void editTeam(int type) {
        // type 1 opens the team name for editing and any other value opens the abbreviation; the
        // display panel is hidden and the input shown and focused in its place.
        if (type == 1) {
            //チーム名を入力する。
            teamNamePnl.SetActive(false);
            teamNameInp.gameObject.SetActive(true);
            teamNameInp.ActivateInputField();
        } else {
            //略称を入力する。
            teamIniPnl.SetActive(false);
            teamIniInp.gameObject.SetActive(true);
            teamIniInp.ActivateInputField();
        }
    }
    /// <summary>
    /// Called when the name field ends editing; after any save it swaps the display panel back in
    /// and then runs resetDataSec against the displayed name.
    /// </summary>
    public void setTeamName() {
        // Saves only a non-empty name that differs from the last saved one. Otherwise the
        // display keeps its previous text.
        if (myTeam["name"].ToString() != teamNameInp.text && teamNameInp.text != string.Empty) {
            DataBaseManager.updTeamName(teamNameInp.text);
            myTeam["name"] = teamNameInp.text;
            dispTeamNameText.text = teamNameInp.text;
        }
        teamNamePnl.SetActive(true);
        teamNameInp.gameObject.SetActive(false);
        resetDataSec();
    }
    public void setTeamIni() {
        // Same rule as the team name: an empty or unchanged abbreviation is not saved and the
        // display keeps its text.
        if (myTeam["ini"].ToString() != teamIniInp.text && teamIniInp.text != string.Empty) {
            DataBaseManager.updTeamIni(teamIniInp.text);
            myTeam["ini"] = teamIniInp.text;
            dispTeamIniText.text = teamIniInp.text;
        }
        // The panel is restored whether or not anything was saved.
        teamIniPnl.SetActive(true);
        teamIniInp.gameObject.SetActive(false);
    }
    /*---------------------------------------------------------------------------------
    選手名の変更
    ---------------------------------------------------------------------------------*/
    public void setTeamPlayer(int row) {
        // Newlines are stripped before comparing, so a name typed with a line break is saved on
        // one line and the field shows the cleaned text.
        inputPlayer[row].text = inputPlayer[row].text.Replace(Environment.NewLine, string.Empty);

        // Saves only a non-empty name that differs from the in-memory row, using the row's ID
        // column as the key.
        if (player.Rows[row]["name"].ToString() != inputPlayer[row].text && inputPlayer[row].text != string.Empty) {
            DataBaseManager.updPlayerName(player.Rows[row]["ID"].ToString(), inputPlayer[row].text);
            // The in-memory row is updated too, so the next comparison uses the new name.
            player.Rows[row]["name"] = inputPlayer[row].text;
            //48001は主人公
            if (player.Rows[row]["ID"].ToString() == "48001") {
                //01001は入門モードの主人公
                DataBaseManager.updEnemyName("01001", inputPlayer[row].text);
            }
            dispNameText[row].text = inputPlayer[row].text;
        }
        // The row always leaves edit mode, showing its display panel, text and edit button again,
        // even when nothing was saved.
        dispNamePnl[row].gameObject.SetActive(true);
        dispNameText[row].gameObject.SetActive(true);
        editBtn[row].gameObject.SetActive(true);
    }
    /// <summary>
    /// Switching rows first restores the previous row's display, then focuses the new row's input
    /// and hides its display parts. Example: with row 2 open, tapping row 5 shows row 2's panel
    /// again and opens row 5.
    /// </summary>
    public void onClickScrollBtn(int row) {
        //以前選択した項目をオフにする。
        dispNamePnl[selectedRow].gameObject.SetActive(true);
        dispNameText[selectedRow].gameObject.SetActive(true);
        editBtn[selectedRow].gameObject.SetActive(true);
        inputPlayer[row].ActivateInputField();
        selectedRow = row;
        dispNamePnl[row].gameObject.SetActive(false);
        dispNameText[row].gameObject.SetActive(false);
        editBtn[row].gameObject.SetActive(false);
    }
    /*---------------------------------------------------------------------------------
    全データを再計算する。（データのデバッグ用？）
    ---------------------------------------------------------------------------------*/
    private void resetDataSec() {
        //選手能力
        if (dispTeamNameText.text == "test001team") {
            /***選手能力総得点・合計点***/
            DataTable selectData = DataBaseManager.selectPlayerAbilityTotal();
            // Runs only when the displayed team name is exactly one of four fixed strings; each
            // branch reads a set of rows, encrypts each row's checkSum with AES.EncryptRJ256 using
            // a key column from that row, and writes the result back.
            for (int i = 0; i < selectData.Rows.Count; i++) {
                // The cast unboxes the column value, so it throws InvalidCastException unless
                // checkSum is stored as an int.
                int checkSum = (int)selectData.Rows[i]["checkSum"];
                // The row's ID is passed as the second argument, and the same ID selects the row
                // to update.
                string secCheckSum = AES.EncryptRJ256(checkSum.ToString(), selectData.Rows[i]["ID"].ToString());
                DataBaseManager.updPlayerAbilityTotal(selectData.Rows[i]["ID"].ToString(), secCheckSum);
            }
        } else if (dispTeamNameText.text == "test320legend") {
            //レジェンド総得点・合計点
            DataTable selectData = DataBaseManager.selectLegendTotal();
            for (int i = 0; i < selectData.Rows.Count; i++) {
                int checkSum = (int)selectData.Rows[i]["checkSum"];
                // Legend rows use their no column for both the encryption and the update.
                string secCheckSum = AES.EncryptRJ256(checkSum.ToString(), selectData.Rows[i]["no"].ToString());
                DataBaseManager.updLegendTotal((int)selectData.Rows[i]["no"], secCheckSum);
            }
        } else if (dispTeamNameText.text == "test430misson") {
            //ミッション総得点・合計点
            DataTable selectData = DataBaseManager.selectMissionTotal();
            for (int i = 0; i < selectData.Rows.Count; i++) {
                int checkSum = (int)selectData.Rows[i]["checkSum"];
                // Mission rows pass the id column to the encryption but the no column to the
                // update.
                string secCheckSum = AES.EncryptRJ256(checkSum.ToString(), selectData.Rows[i]["id"].ToString());
                DataBaseManager.updMissionTotal((int)selectData.Rows[i]["no"], secCheckSum);
            }

        } else if (dispTeamNameText.text == "test540team") {
            /***チーム総合評価***/
            DataTable selectData = DataBaseManager.selectTeamTotal();
            for (int i = 0; i < selectData.Rows.Count; i++) {
                int checkSum = (int)selectData.Rows[i]["checkSum"];
                // Team rows use the no column for both, as in the legend branch.
                string secCheckSum = AES.EncryptRJ256(checkSum.ToString(), selectData.Rows[i]["no"].ToString());
                DataBaseManager.updTeamTotal((int)selectData.Rows[i]["no"], secCheckSum);
            }
        }
    }
}
