/*
 * Shows the league results screen. Awake reads the current month, week and division from myPrefs,
 * loads the division's teams and the League table through DataBaseManager, and fills the name
 * labels, the head-to-head matrix and the win/lose/draw/point/rank columns. Start preloads the
 * next scene ("Main" after a game, otherwise "History") with activation held back, and loadScene
 * releases it through changeSecne. On its first frame Update queues an end-of-league message
 * through MessageController after the league's final round, and some outcomes arm firstTouchFlg so
 * a later touch shows an AppLovin interstitial. Game.afterGameFlg steers the buttons, the target
 * scene and the message, and is cleared only on leaving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Data;
using System.Collections;

public class LeagueResult : MonoBehaviour
{
    /// <summary>
    /// Start clones this into the scene when GoogleAnalyticsV3.instance is null; otherwise the
    /// serialized reference itself is used for the LogScreen call.
    /// </summary>
    public GoogleAnalyticsV3 googleAnalytics;

    //next btn
    public GameObject nextBtn;

    //back btn
    public GameObject backBtn;

    //title text
    public Text bonusTxt;
    /// <summary>
    /// Awake fills these from getLeagueEnemyTeam with indexes 0 to 4: the direct opponent, then the
    /// no2 and no3 top/bottom labels.
    /// </summary>
    public Text myTeamNameTxt;
    public Text opponentNameTxt;
    public Text no2TopNameTxt;
    public Text no2BotNameTxt;
    public Text no3TopNameTxt;
    public Text no3BotNameTxt;
    public Text leagueRankTxt;

    /// <summary>
    /// Display row 1 is always the player's own team, and rows 2 to 6 show sameDivisionTeam rows 0
    /// to 4 in table order.
    /// </summary>
    public Text No1TeamNameTxt;
    public Text No2TeamNameTxt;
    public Text No3TeamNameTxt;
    public Text No4TeamNameTxt;
    public Text No5TeamNameTxt;
    public Text No6TeamNameTxt;

    /// <summary>
    /// Filled by teamPointSet, which leaves a cell empty while the stored score is negative.
    /// </summary>
    public Text No1TeamPointTxt;
    public Text No2TeamPointTxt;
    public Text No3TeamPointTxt;
    public Text No4TeamPointTxt;
    public Text No5TeamPointTxt;
    public Text No6TeamPointTxt;

    /// <summary>
    /// NoXYPointTxt shows team X's result against team Y. setLeague fills each XY cell together
    /// with its mirror YX from the same League entry.
    /// </summary>
    public Text No12PointTxt;
    public Text No13PointTxt;
    public Text No14PointTxt;
    public Text No15PointTxt;
    public Text No16PointTxt;

    public Text No21PointTxt;
    public Text No23PointTxt;
    public Text No24PointTxt;
    public Text No25PointTxt;
    public Text No26PointTxt;

    public Text No31PointTxt;
    public Text No32PointTxt;
    public Text No34PointTxt;
    public Text No35PointTxt;
    public Text No36PointTxt;

    public Text No41PointTxt;
    public Text No42PointTxt;
    public Text No43PointTxt;
    public Text No45PointTxt;
    public Text No46PointTxt;

    public Text No51PointTxt;
    public Text No52PointTxt;
    public Text No53PointTxt;
    public Text No54PointTxt;
    public Text No56PointTxt;

    public Text No61PointTxt;
    public Text No62PointTxt;
    public Text No63PointTxt;
    public Text No64PointTxt;
    public Text No65PointTxt;

    //No1
    public Text No1WinTxt;
    public Text No1LoseTxt;
    public Text No1DrawTxt;
    public Text No1PointTxt;
    public Text No1RankTxt;

    //No2
    public Text No2WinTxt;
    public Text No2LoseTxt;
    public Text No2DrawTxt;
    public Text No2PointTxt;
    public Text No2RankTxt;

    //No3
    public Text No3WinTxt;
    public Text No3LoseTxt;
    public Text No3DrawTxt;
    public Text No3PointTxt;
    public Text No3RankTxt;

    //No4
    public Text No4WinTxt;
    public Text No4LoseTxt;
    public Text No4DrawTxt;
    public Text No4PointTxt;
    public Text No4RankTxt;

    //No5
    public Text No5WinTxt;
    public Text No5LoseTxt;
    public Text No5DrawTxt;
    public Text No5PointTxt;
    public Text No5RankTxt;

    //No6
    public Text No6WinTxt;
    public Text No6LoseTxt;
    public Text No6DrawTxt;
    public Text No6PointTxt;
    public Text No6RankTxt;

    /// <summary>
    /// myPrefs keys read in Awake, where the defaults are month 4, week 1 and division 8 until
    /// values have been saved.
    /// </summary>
    private string lastMonthKey = "lastMonth";
    private string lastWeekKey = "lastWeek";
    private string leagueRankKey = "leagueRank";

    private int lastMonth;
    private int lastWeek;
    private int leagueRank;

    //同部リストテーブル
    private DataTable sameDivisionTeam;

    //リーグ
    private DataTable League = new DataTable();

    //async
    private AsyncOperation async;

    /// <summary>
    /// loadScene shows this while the preloaded scene activates, and loadGirlImg gets its sprite in
    /// Awake.
    /// </summary>
    public GameObject loadingImg;
    public Image loadGirlImg;

    /// <summary>
    /// 初期
    /// </summary>
	void Awake () {

        // Common.setManager picks the sprite from the "myManager" preference, which defaults to 1.
        loadGirlImg.sprite = Common.setManager(myPrefs.GetInt("myManager", 1));

        //前の画面を判断してbackボタン
        if (!Game.afterGameFlg) {

            // Before a game only Back is shown, leading to "History" through Start's preload.
            // After a game only Next is shown, leading to "Main".
            nextBtn.SetActive(false);
            backBtn.SetActive(true);

        } else {

            nextBtn.SetActive(true);
            backBtn.SetActive(false);

        }

        //リーグ
        League = DataBaseManager.selectLeague();

        //現在月・週取得
        lastMonth = myPrefs.GetInt(lastMonthKey, 4);
        lastWeek = myPrefs.GetInt(lastWeekKey, 1);
        leagueRank = myPrefs.GetInt(leagueRankKey, 8);

        //同部リーグテーブルの取得
        sameDivisionTeam = DataBaseManager.selectTeams(leagueRank);

        //相手のチームを取得してもらう
        DataRow opponent = Common.getLeagueEnemyTeam(sameDivisionTeam, lastMonth, lastWeek, 0);
        // Same round and division as the direct opponent. Only the last argument changes,
        // selecting indexes 1 to 4.
        DataRow opponent2Top = Common.getLeagueEnemyTeam(sameDivisionTeam, lastMonth, lastWeek, 1);
        DataRow opponent2Bot = Common.getLeagueEnemyTeam(sameDivisionTeam, lastMonth, lastWeek, 2);
        DataRow opponent3Top = Common.getLeagueEnemyTeam(sameDivisionTeam, lastMonth, lastWeek, 3);
        DataRow opponent3Bot = Common.getLeagueEnemyTeam(sameDivisionTeam, lastMonth, lastWeek, 4);

        //自分のチーム
        DataRow myTeam = DataBaseManager.selectMyTeam();

        myTeamNameTxt.text = myTeam["name"].ToString();
        opponentNameTxt.text = opponent["name"].ToString();
        no2TopNameTxt.text = opponent2Top["name"].ToString();
        no2BotNameTxt.text = opponent2Bot["name"].ToString();
        no3TopNameTxt.text = opponent3Top["name"].ToString();
        no3BotNameTxt.text = opponent3Bot["name"].ToString();

        No1TeamNameTxt.text = myTeamNameTxt.text;
        // Rows[0] to Rows[4] are read directly, so sameDivisionTeam must hold at least five rows
        // or these lookups throw.
        No2TeamNameTxt.text = sameDivisionTeam.Rows[0]["name"].ToString();
        No3TeamNameTxt.text = sameDivisionTeam.Rows[1]["name"].ToString();
        No4TeamNameTxt.text = sameDivisionTeam.Rows[2]["name"].ToString();
        No5TeamNameTxt.text = sameDivisionTeam.Rows[3]["name"].ToString();
        No6TeamNameTxt.text = sameDivisionTeam.Rows[4]["name"].ToString();

        //リーグ
        int[] leagueNum = Common.getLeagueNum(lastMonth, lastWeek);
        // The first argument to teamPointSet is a team number, and the other two pick the opponent
        // and column, offset by 1 or 2 from Common.getLeagueNum. Trace: with leagueNum[0] = 1, the
        // own row calls teamPointSet(0, 3, 3) and reads column team31, and row 2 calls
        // teamPointSet(2, 1, 1) and reads team11.
        No1TeamPointTxt.text = teamPointSet(0, (leagueNum[0] + 2), (leagueNum[0] + 2));
        No2TeamPointTxt.text = teamPointSet((leagueNum[0] + 1), 1, 1);
        No3TeamPointTxt.text = teamPointSet((leagueNum[1] + 1), (leagueNum[2] + 2), (leagueNum[2] + 2));
        No4TeamPointTxt.text = teamPointSet((leagueNum[2] + 1), (leagueNum[1] + 2), (leagueNum[1] + 2));
        No5TeamPointTxt.text = teamPointSet((leagueNum[3] + 1), (leagueNum[4] + 2), (leagueNum[4] + 2));
        No6TeamPointTxt.text = teamPointSet((leagueNum[4] + 1), (leagueNum[3] + 2), (leagueNum[3] + 2));

        // For example, a leagueRank of 3 gives "3部リーグ成績".
        leagueRankTxt.text = leagueRank.ToString() + "部リーグ成績";

        // Runs last because it reads the League table loaded at the top of Awake and the myTeam
        // row fetched above.
        setLeague(myTeam, sameDivisionTeam);

    }

    /// <summary>
    /// Takes the first row of selectGamePoint(teamNo, opponentNo) and reads column
    /// "team{leagueTeamNum}1" as an int. A negative value becomes an empty string, the same way
    /// setLeaguePoint blanks negative scores.
    /// </summary>
    private string teamPointSet(int teamNo, int opponentNo, int leagueTeamNum) {

        int setScoreTeam = (int)DataBaseManager.selectGamePoint(teamNo, opponentNo).Rows[0]["team" + leagueTeamNum.ToString() + "1"];

        if (setScoreTeam < 0) {
            return string.Empty;
        } else {
            return setScoreTeam.ToString();
        }

    }

    /// <summary>
    /// Counts league events since the last title at two per season, adjusted by lastMonth. Example:
    /// season 5, lastWinSeason 3 and lastWinSpringLeague 1 give (5 - 3) * 2 = 4, raised to 5 when
    /// lastMonth is 11. With any other lastWinSpringLeague, including the -1 default, the 4 drops
    /// to 3 when lastMonth is 5.
    /// </summary>
    private int countGame(int season, int lastWinSeason, int lastWinSpringLeague) {

        //シーズンごとに大会数
        int ret = 0;

        if (lastWinSpringLeague == 1) {

            ret = (season - lastWinSeason) * 2;

            if (lastMonth == 11) {
                ret++;
            }

        } else {

            ret = (season - lastWinSeason) * 2;

            if (lastMonth == 5) {
                ret--;
            }

        }

        return ret;


    }

    /// <summary>
    /// 初期化で最初に動く
    /// </summary>
    IEnumerator Start() {

        Application.targetFrameRate = 15;

        //analytics
        if (GoogleAnalyticsV3.instance == null) {
            // The clone replaces the serialized reference, so the LogScreen call below goes to the
            // live instance.
            googleAnalytics = Instantiate(googleAnalytics);
        }
        googleAnalytics.LogScreen ("kusayakyu2:リーグ成績");

        //次へ
        if (Game.afterGameFlg) {
            // The target follows Game.afterGameFlg, matching the button that Awake made visible.
            async = SceneManager.LoadSceneAsync("Main");
        } else {
            async = SceneManager.LoadSceneAsync("History");
        }

        // Holding activation lets the scene load in the background while the results stay on
        // screen. Unity stops progress at 0.9 until activation is allowed, which is why the loop
        // below ends there.
        async.allowSceneActivation = false;

        // Polls once per frame. WaitForSeconds(0) still yields for at least one frame.
        while (async.progress < 0.9f) {

            Debug.Log (async.progress * 100 + "%");

            //一瞬待つ
            yield return new WaitForSeconds (0);

        }

        // This waits until changeSecne allows activation; the new scene then replaces this one,
        // so nothing after this line runs. changeSecne clears Game.afterGameFlg.
        yield return async;

    }

    //次へ(試合前へ)
    public void loadScene() {

        // Shown before activation starts, so it covers the screen while the next scene takes over.
        loadingImg.SetActive(true);

        // Started by name, so the string must match changeSecne exactly. async must already be set
        // by Start.
        StartCoroutine("changeSecne");

    }

    private IEnumerator changeSecne () {

        // Cleared before activation so the next scene no longer sees the after-game state.
        Game.afterGameFlg = false;

        // Lets the suspended load in Start finish, so the new scene replaces this one.
        async.allowSceneActivation = true;

        yield return null;

    }

    //インタースティシャル
    private void showInst() {

        // Shows an ad only if one is already preloaded. firstTouchFlg is cleared only then, so
        // while none is ready, each frame with a touch tries again.
        if (AppLovin.HasPreloadedInterstitial()) {

            firstTouchFlg = false;
            AppLovin.ShowInterstitial();

        } else {

        }

    }


    /// <summary>
    /// Armed by the message branches that append instMessage. Update then treats a touch, or a
    /// mouse click in the editor, as the trigger for showInst.
    /// </summary>
    private bool firstTouchFlg;

    //メッセージ再表示防止
    private bool messageFlg;
    /// <summary>
    /// 初回だけメッセージ再生
    /// </summary>
    void Update () {

        //インタースティシャル
        if (Application.isEditor) {

            // In the editor only a log line is written and firstTouchFlg stays set, so every later
            // click logs again.
            if (firstTouchFlg && Input.GetMouseButtonDown(0)) {

                // An "itemTime" value of 1 suppresses the ad, matching the note left out of the
                // message below.
                if (myPrefs.GetInt("itemTime", 0) != 1) {
                    Debug.Log("インタースティシャル表示");
                }

            }

        } else {

            if (firstTouchFlg && Input.touchCount > 0) {

                if (myPrefs.GetInt("itemTime", 0) != 1) {
                    showInst();
                }

            }

        }

        //message====
        if (!messageFlg) {

            // Set at once, so this block runs only on the first Update frame.
            messageFlg = true;

            string instMessage = string.Empty;

            //アイテム利用中はインタースティシャル広告出ない
            if (myPrefs.GetInt("itemTime", 0) != 1) {
                // Appended only to messages whose branch also arms firstTouchFlg, telling the
                // player that an ad will follow.
                instMessage = "\n\n※一旦広告が表示されます。";
            }

            //抽選
            int[] scheduleArr = SystemParameter.schedule(lastMonth, lastWeek);

            //リーグ最終節の試合後のみ
            if (scheduleArr[1] == 5 && Game.afterGameFlg) {

                //リーグ戦はメッセージ後ボーナス表示
                int bonus = myPrefs.GetInt("resultBonus", 0);
                // The bonus label is made visible only here. The "resultBonus" preference defaults
                // to 0.
                bonusTxt.gameObject.SetActive(true);
                bonusTxt.text = "大会ボーナス " + bonus.ToString() + "P獲得！";

                // myRank is the player's standing in the division, and the branches below split on
                // it.
                int myRank = DataBaseManager.selectTeamRanking(leagueRank, 48);

                //チャンピオンはウルトラ、その他は入替戦
                if (leagueRank == 1) {

                    // In division 1, rank 1 is a title, rank 5 or lower leads to the relegation
                    // playoff message, and ranks 2 to 4 get a plain message.
                    if (myRank == 1) {

                        // Read before the lambda so the queued message uses the season at this
                        // moment.
                        int season = myPrefs.GetInt("season", 0);
                        firstTouchFlg = true;

                        // A "maxLeague" value other than 1 selects the first-title message.
                        // Otherwise the repeat-title message with the win count is used.
                        if (myPrefs.GetInt("maxLeague", 0) != 1) {

                            MessageController.AddAction(() => {

                                //1回目
                                MessageController.SetText(
                                    "＊大会終了＊",
                                    "おめでとうございます！\nチーム結成" +
                                    season.ToString() + "年目での優勝です。次の大会は2連覇目指して頑張りましょう。" + instMessage
                             , false, 0);

                            });

                        } else {

                            // The -1 defaults reach countGame unchanged when no earlier title is
                            // stored.
                            int lastWinSeasonLeague = myPrefs.GetInt("lastWinSeasonLeague", -1);
                            int lastWinSpringLeague = myPrefs.GetInt("lastWinSpringLeague", -1);
                            int winCount = myPrefs.GetInt("winCountLeague", 0);

                            //何年ぶりか
                            string year = "";
                            int countGameResult = countGame(season, lastWinSeasonLeague, lastWinSpringLeague);

                            // Example: countGameResult 4 with lastWinSeasonLeague 2 gives "4大会ぶり".
                            // A result of 1 gives the "streakLeague" count as "N大会連続", and any
                            // other case leaves year empty.
                            if (lastWinSeasonLeague > 0 && countGameResult > 1) {
                                year = countGameResult.ToString() + "大会ぶり";
                            } else if (countGameResult == 1) {
                                year = myPrefs.GetInt("streakLeague", 1).ToString() + "大会連続";
                            }

                            MessageController.AddAction(() => {

                                //2回目
                                MessageController.SetText(
                                    "＊大会終了＊",
                                    "おめでとうございます！" + year + winCount.ToString() + "回目の優勝です。次のリーグも連覇目指して頑張りましょう。" + instMessage
                                 , false, 0);

                            });

                        }



                        //下位リーグ
                    } else if (myRank >= 5) {

                        // This path leaves firstTouchFlg unset and omits instMessage, so no
                        // interstitial follows this message.
                        MessageController.AddAction(() => {

                            MessageController.SetText(
                                "＊大会終了＊",
                                "お疲れ様でした。今大会は" + myRank.ToString() + "位でした。下位リーグとの入れ替え戦へと進みます。\n残留目指して頑張りましょう！"
                                , false, 0);

                        });

                    } else {

                        // For ranks 2 to 4 the ad is armed and instMessage is appended.
                        firstTouchFlg = true;

                        MessageController.AddAction(() => {


                            MessageController.SetText(
                                "＊大会終了＊",
                                "今大会は" + myRank.ToString() + "位でした。\n次こそは優勝目指して頑張りましょう。" + instMessage
                                , false, 0);

                        });


                    }

                } else {

                    //上位
                    if (myRank <= 2) {

                        // In divisions other than 1, ranks 1 and 2 go to the promotion playoff
                        // message without an ad.
                        MessageController.AddAction(() => {

                            //昇格プレーオフ
                            MessageController.SetText(
                                "＊大会終了＊",
                                "お疲れ様でした。今大会は" + myRank.ToString() + "位でした。\n昇格を賭けた入れ替え戦へ進出です。この調子で頑張りましょう！"
                                , false, 0);

                        });

                        //下位プレーオフ
                    } else if (myRank >= 5 && leagueRank != 8) {

                        // Division 8 is excluded here, so ranks of 5 or more there fall through to
                        // the plain message with an ad.
                        MessageController.AddAction(() => {

                            //降格プレーオフ
                            MessageController.SetText(
                                "＊大会終了＊",
                                "お疲れ様でした。今大会は" + myRank.ToString() + "位でした。下位リーグとの入れ替え戦へと進みます。\n残留目指して頑張りましょう！"
                                , false, 0);

                        });

                    } else {

                        // Reached by ranks 3 and 4, and in division 8 by any rank of 3 or more.
                        firstTouchFlg = true;

                        //それ以外
                        MessageController.AddAction(() => {

                            MessageController.SetText(
                                "＊大会終了＊",
                                "今大会は" + myRank.ToString() + "位でした。\n次こそは昇格目指して頑張りましょう。" + instMessage
                                , false, 0);

                        });

                    }

                }

            }
        }

    }

    //数数える
    private string setLeaguePoint(int main, int sub, bool mainFlg) {

        // A negative value in "team{sub}1" marks no result, so the cell stays empty.
        if ((int)League.Rows[main]["team" + sub.ToString() + "1"] < 0) {
            return string.Empty;
        } else {

            string mark;

            // When mainFlg is true the row team's score (team{sub}1) comes first. When false the
            // two scores are swapped for the mirror cell. Example: team21 = 3 and team22 = 1 give
            // "○\n3-1" in one cell and "●\n1-3" in its mirror.
            if (mainFlg) {

                //点数入っていたら
                mark = getMarubatsu((int)League.Rows[main]["team" + sub.ToString() + "1"], (int)League.Rows[main]["team" + sub.ToString() + "2"]);
                return mark + "\n" + League.Rows[main]["team" + sub.ToString() + "1"].ToString() + "-" + League.Rows[main]["team" + sub.ToString() + "2"].ToString();

            } else {

                //点数入っていたら
                mark = getMarubatsu((int)League.Rows[main]["team" + sub.ToString() + "2"], (int)League.Rows[main]["team" + sub.ToString() + "1"]);
                return mark + "\n" + League.Rows[main]["team" + sub.ToString() + "2"].ToString() + "-" + League.Rows[main]["team" + sub.ToString() + "1"].ToString();

            }

        }

    }

    //〇✖
    private string getMarubatsu(int main, int sub) {

        // Judged from the first argument's side: higher is ○, lower is ●, equal is △.
        if (main > sub) {
            return "○";
        } else if (sub > main) {
            return "●";
        } else {
            return "△";
        }

    }

    /// <summary>
    /// Row index main runs 0 to 4 (display team main + 1) and column sub runs 2 to 6, so each of
    /// the 15 team pairs is read once and fills both of its matrix cells. For example, (1, 3) fills
    /// No23 and No32. League needs at least five rows.
    /// </summary>
    private void setLeague(DataRow myTeam, DataTable sameDivisionTeam) {

        //マトリクス表示
        No12PointTxt.text = setLeaguePoint(0, 2, true);
        No21PointTxt.text = setLeaguePoint(0, 2, false);

        No13PointTxt.text = setLeaguePoint(0, 3, true);
        No31PointTxt.text = setLeaguePoint(0, 3, false);

        No14PointTxt.text = setLeaguePoint(0, 4, true);
        No41PointTxt.text = setLeaguePoint(0, 4, false);

        No15PointTxt.text = setLeaguePoint(0, 5, true);
        No51PointTxt.text = setLeaguePoint(0, 5, false);

        No16PointTxt.text = setLeaguePoint(0, 6, true);
        No61PointTxt.text = setLeaguePoint(0, 6, false);

        No23PointTxt.text = setLeaguePoint(1, 3, true);
        No32PointTxt.text = setLeaguePoint(1, 3, false);

        No24PointTxt.text = setLeaguePoint(1, 4, true);
        No42PointTxt.text = setLeaguePoint(1, 4, false);

        No25PointTxt.text = setLeaguePoint(1, 5, true);
        No52PointTxt.text = setLeaguePoint(1, 5, false);

        No26PointTxt.text = setLeaguePoint(1, 6, true);
        No62PointTxt.text = setLeaguePoint(1, 6, false);

        No34PointTxt.text = setLeaguePoint(2, 4, true);
        No43PointTxt.text = setLeaguePoint(2, 4, false);

        No35PointTxt.text = setLeaguePoint(2, 5, true);
        No53PointTxt.text = setLeaguePoint(2, 5, false);

        No36PointTxt.text = setLeaguePoint(2, 6, true);
        No63PointTxt.text = setLeaguePoint(2, 6, false);

        No45PointTxt.text = setLeaguePoint(3, 5, true);
        No54PointTxt.text = setLeaguePoint(3, 5, false);

        No46PointTxt.text = setLeaguePoint(3, 6, true);
        No64PointTxt.text = setLeaguePoint(3, 6, false);

        No56PointTxt.text = setLeaguePoint(4, 6, true);
        No65PointTxt.text = setLeaguePoint(4, 6, false);


        //No1
        No1WinTxt.text = myTeam["win"].ToString();
        No1LoseTxt.text = myTeam["lose"].ToString();
        No1DrawTxt.text = myTeam["draw"].ToString();
        No1PointTxt.text = myTeam["point"].ToString();


        //No2
        No2WinTxt.text = sameDivisionTeam.Rows[0]["win"].ToString();
        No2LoseTxt.text = sameDivisionTeam.Rows[0]["lose"].ToString();
        No2DrawTxt.text = sameDivisionTeam.Rows[0]["draw"].ToString();
        No2PointTxt.text = sameDivisionTeam.Rows[0]["point"].ToString();

        //No3
        No3WinTxt.text = sameDivisionTeam.Rows[1]["win"].ToString();
        No3LoseTxt.text = sameDivisionTeam.Rows[1]["lose"].ToString();
        No3DrawTxt.text = sameDivisionTeam.Rows[1]["draw"].ToString();
        No3PointTxt.text = sameDivisionTeam.Rows[1]["point"].ToString();


        //No4
        No4WinTxt.text = sameDivisionTeam.Rows[2]["win"].ToString();
        No4LoseTxt.text = sameDivisionTeam.Rows[2]["lose"].ToString();
        No4DrawTxt.text = sameDivisionTeam.Rows[2]["draw"].ToString();
        No4PointTxt.text = sameDivisionTeam.Rows[2]["point"].ToString();


        //No5
        No5WinTxt.text = sameDivisionTeam.Rows[3]["win"].ToString();
        No5LoseTxt.text = sameDivisionTeam.Rows[3]["lose"].ToString();
        No5DrawTxt.text = sameDivisionTeam.Rows[3]["draw"].ToString();
        No5PointTxt.text = sameDivisionTeam.Rows[3]["point"].ToString();


        //No6
        No6WinTxt.text = sameDivisionTeam.Rows[4]["win"].ToString();
        No6LoseTxt.text = sameDivisionTeam.Rows[4]["lose"].ToString();
        No6DrawTxt.text = sameDivisionTeam.Rows[4]["draw"].ToString();
        No6PointTxt.text = sameDivisionTeam.Rows[4]["point"].ToString();


        // Ranks are shown from the stored "rank" column rather than being worked out from the
        // points above.
        No1RankTxt.text = myTeam["rank"].ToString();
        No2RankTxt.text = sameDivisionTeam.Rows[0]["rank"].ToString();
        No3RankTxt.text = sameDivisionTeam.Rows[1]["rank"].ToString();
        No4RankTxt.text = sameDivisionTeam.Rows[2]["rank"].ToString();
        No5RankTxt.text = sameDivisionTeam.Rows[3]["rank"].ToString();
        No6RankTxt.text = sameDivisionTeam.Rows[4]["rank"].ToString();

    }

}
