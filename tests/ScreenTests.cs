/*
 * Drives the remaining game screens through the PlayTest helpers and checks what each screen
 * displays, what it stores in PlayerPrefs, myPrefs and the databases, and which scene it moves to.
 * Most tests call Begin first, then Load a scene, then call a button handler or component method
 * with a numeric code, then assert. State passes between steps through prefs, database rows and
 * static fields such as Scout.scoutResultKbn or Game.afterGameFlg. Texts, Sprites and Ages read
 * every active object with a given name, so lists come back in Engine.objects order. The closing
 * theory invokes scene-change methods by reflection.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The other screens: scout, settings, rename, record, legends, helper, gear, league, game, versus.</summary>
public class ScreenTests : PlayTest
{
	/// <summary>First start (tables made), then the tutorial marked done so Main no longer wipes the data.</summary>
	void Begin(params object[] prefs)
	{
		// Main has to be loaded before the prefs are seeded, so that its first-start work runs on
		// empty prefs.
		Load("Main");
		// firstRun is written to PlayerPrefs directly, while the seeded values go through myPrefs.
		PlayerPrefs.SetInt("firstRun", 1);
		// prefs is read as key/value pairs, so Begin("stadiumPoint", 145) sets one key. An odd
		// count makes prefs[i + 1] run out of range, and a pair that is not string/int fails the
		// cast.
		for (int i = 0; i < prefs.Length; i += 2) myPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Inactive objects are skipped, so the list holds only what the screen currently shows.
	/// </summary>
	static List<string> Texts(string name)
	{
		// Every match must carry a Text component, because .text is read from each one without a
		// check.
		return Engine.objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Text>().text).ToList();
	}

	static List<string> Sprites(string name)
	{
		// Same filter as Texts, but it returns the Image sprite names for comparison against asset
		// names such as "rank1".
		return Engine.objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Image>().sprite.name).ToList();
	}

	/// <summary>
	/// The first argument picks the database, for example "player", "enemy" or "team".
	/// </summary>
	static DataTable Sql(string db, string sql, params object[] values) { return DataBaseManager.executeQuery(db, sql, values); }

	/// <summary>
	/// Takes the trailing "(NN)" from each NameTxt, so "山田 (48)" gives 48. A text without it leaves
	/// the group empty, and int.Parse then throws.
	/// </summary>
	static List<int> Ages() { return Texts("NameTxt").Select(t => int.Parse(Regex.Match(t, @"\((\d+)\)$").Groups[1].Value)).ToList(); }

	[Fact]
	public void ScoutSearchFiltersAndListsThreeCandidates()
	{
		// 145 points pays for the 45P search, which leaves 100 (checked below). Ten 10P searches
		// later bring it to exactly 0.
		Begin("stadiumPoint", 145);
		Load("Scout");
		var btn = Get<ScoutBtn>("ScoutBtn");
		btn.OnClick(1);
		// Code 1 opens the position picker and code 11 closes it. Codes 34 and 44 then set the
		// filters that yield 投手 at 45P.
		Assert.True(Shown("PositionWindow"));
		btn.OnClick(11);
		Assert.False(Shown("PositionWindow"));
		btn.OnClick(34);
		btn.OnClick(44);
		Assert.Equal("投手", Text("Type1Txt"));
		Assert.Equal("45P", Text("excavationPointTxt"));
		btn.OnClick(4);
		// Code 4 asks for confirmation; code 8 runs the search, and Wait(2) lets it finish before
		// the results are read.
		Assert.True(Shown("exeBtn"));
		Assert.EndsWith("発掘しますか？", Text("confirmText"));
		btn.OnClick(8);
		Wait(2);
		Assert.False(Shown("ConfirmWindow"));
		Assert.Equal("100P", Text("stadiumPointTxt"));
		Assert.Equal(100, myPrefs.GetInt("stadiumPoint", 0));
		// Each search leaves exactly three candidates in the scout table.
		Assert.Equal(3, Sql("player", "SELECT * FROM scout").Rows.Count);
		Assert.Equal(new[] { "左左", "左左", "左左" }, Texts("HandTxt"));
		// The chosen filters hold for every candidate: hand 左左 and age 46 to 55.
		Assert.All(Ages(), a => Assert.InRange(a, 46, 55));
		Assert.All(Texts("AppealTxt"), t => Assert.NotEmpty(t));
		// The ball-point cost of every candidate is a multiple of 15.
		Assert.All(Texts("BallPointTxt"), t => Assert.Equal(0, int.Parse(t.TrimEnd('P')) % 15));
		// The appeal lines are also saved as a string array, which is how a later visit restores
		// them.
		Assert.Equal(Texts("AppealTxt"), PlayerPrefsX.GetStringArray("appealPoint"));
		btn.OnClick(4);
		// Once a search has run, code 4 switches to the wording for searching again; code 6
		// cancels.
		Assert.StartsWith("再度スタジアムPを消費して", Text("confirmText"));
		btn.OnClick(6);
		Assert.False(Shown("ConfirmWindow"));

		// 指定なし: the cost falls back and the hand/age filters stop applying
		btn.OnClick(10);
		// Codes 30 and 40 clear the remaining filters.
		btn.OnClick(30);
		btn.OnClick(40);
		Assert.Equal("指定なし", Text("Type3Txt"));
		Assert.Equal("10P", Text("excavationPointTxt"));
		var hands = new List<string>();
		var ages = new List<int>();
		// Thirty candidates over ten 10P searches take 100 points down to 0. The assertions after
		// the loop need at least one candidate who is not 左左 and at least one under 46, which
		// shows the filters are no longer applied.
		for (int i = 0; i < 10; i++) {
			btn.OnClick(8);
			Wait(2);
			hands.AddRange(Texts("HandTxt"));
			ages.AddRange(Ages());
		}
		Assert.Equal("0P", Text("stadiumPointTxt"));
		Assert.Contains(hands, h => h != "左左");
		Assert.Contains(ages, a => a < 46);
		// At 0 points code 4 shows the shortage message and no confirmation window.
		btn.OnClick(4);
		Assert.Equal("選手を発掘するためのスタジアムPが不足しています。", Text("messageBody"));
		Assert.False(Shown("ConfirmWindow"));
	}

	[Fact]
	public void ScoutingACandidateJoinsTheTeam()
	{
		// 10 points is enough for a single default search, which fills the slots used below.
		Begin("stadiumPoint", 10, "myManager", 3);
		Load("Scout");
		Get<ScoutBtn>("ScoutBtn").OnClick(8);
		Wait(2);
		List<string> names = Texts("NameTxt"), appeal = Texts("AppealTxt");
		// ScoutBtn "1" is candidate slot 1. Code 5 is refused while ballPoint, batPoint and
		// globePoint are unset.
		Get<ScoutBtn>("1").OnClick(5);
		Assert.Equal("スカウトするためのポイントが不足しています。", Text("messageBody"));
		Assert.False(Shown("ConfirmWindow"));

		foreach (string k in new[] { "ballPoint", "batPoint", "globePoint" }) myPrefs.SetInt(k, 1000);
		// Reloading must redraw the same names and appeal lines from the scout table and the saved
		// array, not roll new candidates.
		Load("Scout");
		Assert.Equal(names, Texts("NameTxt"));
		Assert.Equal(appeal, Texts("AppealTxt"));
		// Index 1 of BallPointTxt matches slot 1, so need is the price charged further down.
		int need = int.Parse(Texts("BallPointTxt")[1].TrimEnd('P'));
		string name = (string)Sql("player", "SELECT name FROM scout WHERE slot = 1").Rows[0]["name"];
		int count = DataBaseManager.selectPlayer().Rows.Count;
		Get<ScoutBtn>("1").OnClick(5);
		Assert.True(Shown("ConfirmWindow"));
		Assert.True(Shown("yesBtn"));
		Assert.EndsWith("この選手をスカウトしますか？", Text("confirmText"));
		// Code 7 confirms. The scene returns to Main, and the result is passed on through Scout
		// and Manager statics.
		Get<ScoutBtn>("ScoutBtn").OnClick(7);
		Wait(1);
		Assert.Equal("Main", Engine.sceneName);
		Assert.Equal(1000 - need, myPrefs.GetInt("ballPoint", 0));
		Assert.Equal(1, Scout.scoutResultKbn);
		Assert.Equal(name, Scout.scoutPlayerName);
		Assert.True(Manager.scoutEndFlg);
		DataTable players = DataBaseManager.selectPlayer();
		// The roster grows by one and includes the scouted name. The scout table and the
		// appealPoint key are both cleared.
		Assert.Equal(count + 1, players.Rows.Count);
		Assert.Contains(players.Rows.Cast<DataRow>(), r => (string)r["name"] == name);
		Assert.Empty(DataBaseManager.selectScoutPlayer().Rows);
		Assert.False(PlayerPrefs.HasKey("appealPoint"));
	}

	[Fact]
	public void PreviousGameRewardRenamesTheTeamAndPaysTheBonus()
	{
		Begin();
		// The reward server is played by a JSON file under persistentDataPath. Its record has rank
		// 2, getFlg 0 (unclaimed) and twelve playerN names.
		string dir = Path.Combine(Application.persistentDataPath, "server");
		Directory.CreateDirectory(dir);
		string players = string.Join(",", Enumerable.Range(1, 12).Select(i => "\"player" + i + "\":\"選手" + i + "\""));
		File.WriteAllText(Path.Combine(dir, "lastAppReward.json"), "[{\"id\":\"u1\",\"pass\":\"pw\",\"rank\":2,\"getFlg\":0,"
			+ "\"teamName\":\"前作クラブ\",\"teamIni\":\"前\"," + players + "}]");
		Load("Setting");
		var s = Get<Setting>();
		s.openInputWindow();
		Assert.True(Shown("inputWindow"));
		// With both fields empty, getLastReward only prompts for ID and password.
		s.getLastReward();
		Wait(0.5f);
		Assert.StartsWith("前作にて登録したユーザーIDとパスワードを入力してください。", Text("messageBody"));
		CloseMessage();
		s.userIDText.text = "u1";
		s.passText.text = "bad";
		// A wrong password shows errorText and does not open the bonus window.
		s.getLastReward();
		Wait(0.5f);
		Assert.True(Shown("errorText"));
		Assert.False(Shown("receiveBonusWindow"));
		s.passText.text = "pw";
		s.getLastReward();
		Wait(0.5f);
		Assert.False(Shown("inputWindow"));
		Assert.False(Shown("loading"));
		Assert.True(Shown("receiveBonusWindow"));
		// Rank 2 yields 県大会優勝 with x400P on every point type. The name preview lists the old→new
		// team and player names.
		Assert.StartsWith("特典内容：県大会優勝\nボーナス：全ポイントx400P", Text("bonusText"));
		Assert.Contains("ホームランズ\n→前作クラブ", Text("nameText"));
		Assert.Contains("山田太郎→選手1\n", Text("nameText"));

		s.onlytgl.isOn = false;
		// With onlytgl off, updTeamName renames the team, initials and players and also pays the
		// bonus, as the message below says.
		s.changeTglValue();
		s.updTeamName();
		Wait(0.5f);
		Assert.False(Shown("receiveBonusWindow"));
		Assert.Equal("チーム名・イニシャル・選手名が更新されました。\nボーナスポイントを獲得しました。\nホームに戻ると反映されます。", Text("messageBody"));
		Assert.Equal("前作クラブ", DataBaseManager.selectMyTeam()["name"]);
		Assert.Equal("前", DataBaseManager.selectMyTeam()["ini"]);
		// All twelve players take the file's names in roster order, and the enemy row with ID 1001
		// mirrors player 1.
		Assert.Equal(Enumerable.Range(1, 12).Select(i => "選手" + i), DataBaseManager.selectPlayer().Rows.Cast<DataRow>().Select(r => (string)r["name"]));
		Assert.Equal("選手1", Sql("enemy", "SELECT name FROM enemy WHERE ID = 1001").Rows[0]["name"]);
		Assert.Equal(400, myPrefs.GetInt("ballBonus", 0));
		Assert.Equal(400, myPrefs.GetInt("stadiumBonus", 0));
		Assert.Equal(1, myPrefs.GetInt("lastAppReward", 0));
		// Claiming writes getFlg 1 back to the file, and that is what blocks a second payment.
		Assert.Contains("\"getFlg\":1", File.ReadAllText(Path.Combine(dir, "lastAppReward.json")));
		myPrefs.SetInt("lastAppReward", 0); // the same account on a new install: only the server knows it was paid
		DataBaseManager.updTeamName("ホームランズ");
		Load("Setting");
		s = Get<Setting>();
		s.userIDText.text = "u1";
		s.passText.text = "pw";
		// Because the server record already says paid, bonusText stays hidden.
		s.getLastReward();
		Wait(0.5f);
		Assert.False(Shown("bonusText"));
		s.updTeamName();
		Wait(0.5f);
		// The bonus stays at 400, not 800, and the message has no bonus line, yet the team is
		// renamed again.
		Assert.Equal(400, myPrefs.GetInt("ballBonus", 0));
		Assert.Equal("前作クラブ", DataBaseManager.selectMyTeam()["name"]); // no toggle shown: the names are taken
		Assert.Equal("チーム名・イニシャル・選手名が更新されました。", Text("messageBody"));
	}

	[Fact]
	public void ForfeitSkipsTheRestOfTheLeague()
	{
		// A league is in progress (April week 2, leagueResult set) and TopBot holds the drawn
		// side. Forfeiting should clear both keys.
		Begin("month", 4, "week", 2);
		PlayerPrefs.SetInt("leagueResult", 1);
		myPrefs.SetInt("TopBot", 1);
		Load("Setting");
		var s = Get<Setting>();
		Assert.True(Shown("abstentionBtn"));
		s.openAbstentionWindow();
		Assert.True(Shown("abstentionWindow"));
		s.closeAbstentionWindow();
		Assert.False(Shown("abstentionWindow"));
		s.openAbstentionWindow();
		// abstention closes its window, hides its own button and moves the calendar to May week 2.
		s.abstention();
		Assert.False(Shown("abstentionWindow"));
		Assert.False(Shown("abstentionBtn"));
		Assert.Equal("大会を棄権しました。\n日程は大会終了時点の5月2週目まで進みます。", Text("messageBody"));
		Assert.Equal(5, myPrefs.GetInt("month", 0));
		Assert.Equal(2, myPrefs.GetInt("week", 0));
		Assert.False(PlayerPrefs.HasKey("leagueResult"));
		Assert.False(PlayerPrefs.HasKey("TopBot"));
	}

	[Fact]
	public void HowToHintsAndStatusPages()
	{
		Begin();
		Load("Setting");
		var s = Get<Setting>();
		s.openHelpWindow();
		Assert.True(Shown("helpWindow"));
		s.closeHelpWindow();
		Assert.False(Shown("helpWindow"));
		s.openHowToWindow();
		// Code 100 opens a single topic: the menu is hidden and the button becomes 戻る.
		// backHowToWindow restores the menu and 閉じる.
		s.openHowTo(100);
		Assert.Equal("＊ポイントの集め方＊", Text("howtoTitleText"));
		Assert.Equal("戻る", Text("backBtnText"));
		Assert.StartsWith("グラウンドの転がっているアイテム", Text("howtoText"));
		Assert.False(Shown("howtoMenu"));
		s.backHowToWindow();
		Assert.Equal("＊遊び方＊", Text("howtoTitleText"));
		Assert.Equal("閉じる", Text("backBtnText"));
		Assert.True(Shown("howtoMenu"));
		Assert.False(Shown("howtoText"));

		// Code 108 opens the status pages, starting at status1.
		s.openHowTo(108);
		Assert.True(Shown("status1"));
		Assert.True(Shown("nextBtn"));
		var pages = new List<string>();
		// changeStatus steps through status2, status5, status3, status4 and then wraps to status1.
		// The "new" mark appears until the last page, which offers 最初へ.
		for (int i = 0; i < 5; i++) {
			s.changeStatus();
			pages.Add(new[] { "status1", "status2", "status3", "status4", "status5" }.Single(Shown) + ":" + Text("nextBtnText"));
		}
		string next = "<color=red><size=20>new</size></color>次へ";
		Assert.Equal(new[] { "status2:" + next, "status5:" + next, "status3:" + next, "status4:最初へ", "status1:次へ" }, pages);
		// 201 shows age and hides run. 225 shows speed and hides age; a second 225 hides speed
		// again.
		s.controlStatus(201);
		Assert.True(Shown("age"));
		Assert.False(Shown("run"));
		s.controlStatus(225);
		Assert.True(Shown("speed"));
		Assert.False(Shown("age"));
		s.controlStatus(225);
		Assert.False(Shown("speed"));
		s.closeHowToWindow();
		Assert.False(Shown("howtoWindow"));

		s.openHintWindow();
		// Code 106 opens the hint about forfeiting, with the same open and back flow as the how-to
		// window.
		s.openHint(106);
		Assert.Equal("＊大会を棄権？＊", Text("hintTitleText"));
		Assert.Equal("戻る", Text("hintbackBtnText"));
		Assert.StartsWith("特にメリットはありませんが", Text("hintText"));
		Assert.False(Shown("hintMenu"));
		s.backHintWindow();
		Assert.Equal("＊ヒント＊", Text("hintTitleText"));
		Assert.Equal("閉じる", Text("hintbackBtnText")); // the hint window's own button
		Assert.True(Shown("hintMenu"));
		Assert.False(Shown("hintText"));
		s.closeHintWindow();
		Assert.False(Shown("hintWindow"));
	}

	[Fact]
	public void ReviewBugMailAndPreviousApp()
	{
		Begin();
		Load("Setting");
		var s = Get<Setting>();
		s.openReviewWindow();
		Assert.True(Shown("reviewWindow"));
		s.openReview();
		Assert.False(Shown("reviewWindow"));
		// Log records calls to analytics, URL opening and the mailer. These asserts check which
		// external calls each button makes.
		Assert.Contains("GoogleAnalytics event: レビュー促進/設定画面/レビューする/1", Log);
		Assert.Contains("Application.OpenURL: http://app.example/kusayakyu2", Log);
		s.review2Bug();
		Assert.Contains("GoogleAnalytics event: レビュー促進/設定画面/不具合報告/1", Log);
		Assert.Contains("OpenMailer: open mailer", Log);
		s.lastTimeApp();
		// lastTimeApp opens a second URL, so the log holds exactly two OpenURL calls.
		Assert.Equal(2, Regex.Matches(Log, "Application.OpenURL").Count);
	}

	[Fact]
	public void SoundVolumesAreKept()
	{
		Begin();
		Load("Setting");
		var s = Get<Setting>();
		s.openSoundWindow();
		Assert.True(Shown("soundWindow"));
		// The BGM slider starts at 0.8 on a fresh setup.
		Assert.Equal(0.8f, s.bgmSldr.value);
		s.bgmSldr.value = 0.3f;
		s.changeBgm();
		s.seSldr.value = 0.5f;
		s.changeSe();
		Assert.Equal(0.3f, AudioManager.Instance.bgmVolume);
		Assert.Equal(0.5f, AudioManager.Instance.seVolume);
		s.closeSoundWindow();
		Assert.False(Shown("soundWindow"));
		// A fresh load of Setting shows 0.3 and 0.5, so the volumes outlive the scene.
		Load("Setting");
		s = Get<Setting>();
		s.openSoundWindow();
		Assert.Equal(0.3f, s.bgmSldr.value);
		Assert.Equal(0.5f, s.seSldr.value);
	}

	[Fact]
	public void RenameTeamInitialsAndPlayers()
	{
		Begin();
		Load("ChangeName");
		Assert.Equal("ホームランズ", Text("dispTeamNameText"));
		Assert.Equal("山田太郎", Texts("DispNameText")[0]);
		var btn = Get<ChangeNameBtn>("ChangeNameBtn");
		// Code 1 hides the name panel to reveal the input. OnEndEdit with 0, 1 or 2 commits team
		// name, initials or a player name.
		btn.OnClick(1);
		Assert.False(Shown("teamNamePnl"));
		Get<InputField>("teamNameInp").text = "スターズ";
		Get<CheckInputField>("teamNameInp").OnEndEdit(0);
		Assert.True(Shown("teamNamePnl"));
		Assert.False(Shown("teamNameInp"));
		Assert.Equal("スターズ", Text("dispTeamNameText"));
		btn.OnClick(2);
		Assert.False(Shown("teamIniPnl"));
		Get<InputField>("teamIniInp").text = "ス";
		Get<CheckInputField>("teamIniInp").OnEndEdit(1);
		Assert.Equal("ス", Text("dispTeamIniText"));
		// The name and initials are in the database right after each edit, with no separate save
		// step.
		Assert.Equal("スターズ", DataBaseManager.selectMyTeam()["name"]);
		Assert.Equal("ス", DataBaseManager.selectMyTeam()["ini"]);
		btn.OnClick(1);
		Get<InputField>("teamNameInp").text = "ホームランズ"; // back to the name shown at the start
		Get<CheckInputField>("teamNameInp").OnEndEdit(0);
		Assert.Equal("ホームランズ", Text("dispTeamNameText"));
		Assert.Equal("ホームランズ", DataBaseManager.selectMyTeam()["name"]);

		// ChangeNameBtn "0" is row 0. While it is edited, only 11 DispNameText objects stay
		// active.
		Get<ChangeNameBtn>("0").OnClick(0);
		Assert.Equal(11, Texts("DispNameText").Count);
		// The trailing newline is removed before the name is stored.
		Get<InputField>("0").text = "大谷一郎" + System.Environment.NewLine;
		Get<CheckInputField>("0").OnEndEdit(2);
		Assert.Equal("大谷一郎", Texts("DispNameText")[0]);
		Assert.Equal(12, Texts("DispNameText").Count);
		Assert.Equal("大谷一郎", DataBaseManager.selectPlayer().Rows[0]["name"]);
		// Renaming player 1 also updates enemy row 1001.
		Assert.Equal("大谷一郎", Sql("enemy", "SELECT name FROM enemy WHERE ID = 1001").Rows[0]["name"]);
		Get<ChangeNameBtn>("0").OnClick(0);
		Get<InputField>("0").text = "山田太郎";
		Get<CheckInputField>("0").OnEndEdit(2);
		Assert.Equal("山田太郎", Texts("DispNameText")[0]);
		Assert.Equal("山田太郎", DataBaseManager.selectPlayer().Rows[0]["name"]);
	}

	[Fact]
	public void RecordShowsRateStreakAndBests()
	{
		// 3 wins and 1 loss give 3/4 = .750. streakFlg 1 marks maxWinStreak 2 as ongoing.
		Begin("win", 3, "lose", 1, "maxWinStreak", 2, "streakFlg", 1, "maxLeague", 8, "maxTournament", 4);
		Load("History");
		Assert.Equal(".750", Text("winAvgTxt"));
		Assert.Equal("3", Text("winTxt"));
		Assert.Equal("1", Text("loseTxt"));
		Assert.Equal("継続中 2", Text("streakTxt"));
		Assert.Equal("2部 2位", Text("maxLeagueTxt"));
		Assert.Equal("ベスト4", Text("maxTournamentTxt"));
	}

	[Fact]
	public void LegendsListRateAndFeaturedPlayer()
	{
		Begin();
		// Only legend 1 is marked shown, and 1 of 12 rounds down to 8％. Unshown legends appear as
		// ？？？？.
		DataBaseManager.executeNonQuery("player", "UPDATE legend SET dispFlg = 2 WHERE no = 1");
		Load("LegendList");
		Assert.Equal("8％", Text("rateText"));
		List<string> titles = Texts("TitleText"), subs = Texts("SubText");
		Assert.Equal(12, titles.Count);
		Assert.Equal(new[] { "三冠王", "？？？？" }, titles.Take(2));
		Assert.Equal("？？？？？？？？", subs[1]);
		Assert.Equal("1シーズンで20勝する", subs[4]);
		Assert.Equal(new[] { "rank1", "rank1", "rank1", "rank2" }, Sprites("RankImg").Take(4));
		Assert.Equal("山田太郎", Text("NameText"));
		// Code 1 lists the 12 players. LegendBtn "2" with code 0 makes 鈴木大輔 (ID 48003) the only
		// player with attention = 1.
		Get<LegendBtn>("LegendBtn").OnClick(1);
		Assert.True(Shown("playerWindow"));
		Assert.Equal(12, Texts("NameTxt").Count);
		Get<LegendBtn>("2").OnClick(0);
		Assert.False(Shown("playerWindow"));
		Assert.Equal("鈴木大輔", Text("NameText"));
		Assert.Equal(new[] { 48003 }, Sql("player", "SELECT ID FROM player WHERE attention = 1").Rows.Cast<DataRow>().Select(r => (int)r["ID"]));
	}

	[Fact]
	public void HelperChoiceForNextSeason()
	{
		// myManager1 at 45 fills the bar to 0.45. manager2 at 1 makes helper 1 selectable.
		Begin("myManager1", 45, "manager2", 1);
		Load("TeamManager");
		var tm = Get<TeamManager>();
		Assert.Equal("仲良し", Text("like1Text"));
		Assert.Equal(0.45f, tm.gril1bar.fillAmount, 3);
		Assert.True(Shown("select1Img"));
		Assert.False(Shown("select2Img"));
		// Helper 0 is the current one, so change is disabled. Helper 2 is locked: its age is
		// hidden and the shop button shows.
		tm.openManagerWindow(0);
		Assert.True(Shown("managerWindow"));
		Assert.False(tm.changeBtn.interactable);
		tm.openManagerWindow(2);
		Assert.Equal("？？", Text("ageTxt"));
		Assert.False(tm.changeBtn.interactable);
		Assert.True(Shown("shopBtn"));
		tm.closeManagerWindow();
		Assert.False(Shown("managerWindow"));
		Assert.False(Shown("shopBtn"));
		tm.openManagerWindow(1);
		Assert.Equal("皆さんのお役に立てるように頑張ります！", Text("wordTxt"));
		Assert.True(tm.changeBtn.interactable);
		tm.changeManager();
		Assert.False(Shown("managerWindow"));
		// Choosing helper 1 stores nextManager 2 and moves the selection mark. A reload keeps it.
		Assert.Equal(2, myPrefs.GetInt("nextManager", 0));
		Assert.True(Shown("select2Img"));
		Assert.False(Shown("select1Img"));
		Assert.StartsWith("来季のマネージャーを<color=blue>一条彩音</color>にお願いしました。", Text("messageBody"));
		Load("TeamManager");
		Assert.True(Shown("select2Img"));
		Assert.False(Shown("select1Img"));
	}

	[Fact]
	public void GearChoicesAreStoredAndRestored()
	{
		Begin("item_bat2", 1, "item_globe1", 1);
		Load("TeamItem");
		var t = Get<TeamItem>();
		// With item_bat2 and item_globe1 owned, only the carbon bat and the catcher mitt are
		// enabled. The others are disabled, and the first-base mitt is tinted gray.
		Assert.True(t.batCarbon.interactable);
		Assert.False(t.batDuralmin.interactable);
		Assert.True(t.globeCatcher.interactable);
		Assert.False(t.globeFirst.interactable);
		Assert.Equal(Color.gray, t.globeFirstImg.color);
		Assert.Equal("なし", Text("consumNameText"));
		Assert.Equal("アルミ合金", Text("batNameText"));
		t.openConsumWindow();
		Assert.True(Shown("consumWindow"));
		// Consumable 2 is コーヒー, and picking it sets presentFlg to 1.
		t.selectConsum(2);
		Assert.False(Shown("consumWindow"));
		Assert.Equal("コーヒー", Text("consumNameText"));
		Assert.Equal(1, PlayerPrefs.GetInt("presentFlg", 0));
		t.openBatWindow();
		t.selectBat(1);
		Assert.False(Shown("batWindow"));
		Assert.Equal("カーボン", Text("batNameText"));
		t.globeCatcher.isOn = true;
		// Code 30 saves the mitt toggle as isCatcherMitt. After a reload the coffee, the carbon
		// bat's ability text and the catcher mitt are restored.
		Get<TeamItemBtn>().OnClick(30);
		Assert.Equal(1, myPrefs.GetInt("isCatcherMitt", 0));
		Load("TeamItem");
		Assert.Equal("コーヒー", Text("consumNameText"));
		Assert.Equal("：長打力UP", Text("batAbilityText"));
		Assert.True(Get<TeamItem>().globeCatcher.isOn);
		Assert.False(Get<TeamItem>().globeFirst.isOn);
	}

	[Fact]
	public void LeagueResultAfterTheLastLeagueGame()
	{
		Begin("lastMonth", 5, "lastWeek", 1, "resultBonus", 300);
		// This result appears twice in the grid: No16 as a 3-1 win and No61 as a 1-3 loss. An
		// unplayed pair such as No12 stays blank.
		DataBaseManager.executeNonQuery("league", "UPDATE league SET team61 = 3, team62 = 1 WHERE no = 1");
		// afterGameFlg makes the screen offer next instead of back.
		Game.afterGameFlg = true;
		Load("LeagueResult");
		DataTable teams = DataBaseManager.selectTeams(8);
		Assert.True(Shown("nextBtn"));
		Assert.False(Shown("backBtn"));
		Assert.Equal("8部リーグ成績", Text("leagueRankTxt"));
		Assert.Equal("ホームランズ", Text("No1TeamNameTxt"));
		Assert.Equal(teams.Rows[0]["name"], Text("No2TeamNameTxt"));
		Assert.Equal(teams.Rows[4]["name"], Text("opponentNameTxt"));
		Assert.Equal("3", Text("No1TeamPointTxt"));
		Assert.Equal("○\n3-1", Text("No16PointTxt"));
		Assert.Equal("●\n1-3", Text("No61PointTxt"));
		Assert.Equal("", Text("No12PointTxt"));
		Assert.Equal("6", Text("No1RankTxt"));
		Assert.Equal("大会ボーナス 300P獲得！", Text("bonusTxt"));
		Assert.Equal("＊大会終了＊", Text("messageTitle"));
		Assert.Equal("今大会は6位でした。\n次こそは昇格目指して頑張りましょう。\n\n※一旦広告が表示されます。", Text("messageBody"));
		CloseMessage();
		// After the message closes, a tap shows the interstitial advertisement promised in the
		// message.
		Engine.Tap();
		Wait(0.1f);
		Assert.Contains("AppLovin: show interstitial", Log);
		Get<LeagueResult>().loadScene();
		Wait(1);
		Assert.Equal("Main", Engine.sceneName);
		Load("LeagueResult"); // a later visit, not after a game
		Assert.True(Shown("backBtn"));
		Assert.False(Shown("nextBtn"));
	}

	[Fact]
	public void PromotionAndRelegationList()
	{
		// leagueRank 7 with team 48 in division 7, ranked 1, lists ホームランズ as promoted. Team 42, in
		// division 8 and ranked 6, is listed as relegated.
		Begin("leagueRank", 7);
		PlayerPrefs.SetInt("leagueResult", 1);
		DataBaseManager.executeNonQuery("team", "UPDATE team SET division = 7, last_rank = 1 WHERE no = 48");
		DataBaseManager.executeNonQuery("team", "UPDATE team SET division = 8, last_rank = 6 WHERE no = 42");
		// messageType 1 picks the promotion message. Showing it removes leagueResult.
		Shunting.messageType = 1;
		Load("Shunting");
		Assert.Equal(new[] { Sql("team", "SELECT name FROM team WHERE no = 42").Rows[0]["name"], "ホームランズ" }, Texts("TeamName"));
		Assert.Equal(new[] { "6位", "1位" }, Texts("TeamRank"));
		Assert.Equal(new[] { "downImg", "upImg" }, Sprites("Result"));
		Assert.Equal(new[] { "rank7", "rank8" }, Sprites("Rank"));
		Assert.Equal("昇格おめでとうございます！\n次のリーグ戦は7部で試合を行います。\n\n※一旦広告が表示されます。", Text("messageBody"));
		Assert.False(PlayerPrefs.HasKey("leagueResult"));
	}

	[Fact]
	public void InGameButtons()
	{
		// Game is loaded without Begin. These buttons need only the scene itself.
		Load("Game");
		var b = Get<GameBtn>();
		// Code 0 toggles playPanel. Code 3 sets speed x3 and stores it in gameSpeed.
		b.OnClick(0);
		Assert.True(Shown("playPanel"));
		b.OnClick(0);
		Assert.False(Shown("playPanel"));
		b.OnClick(3);
		Assert.Equal("x3", Text("speedText"));
		Assert.Equal(3, PlayerPrefs.GetInt("gameSpeed", 0));
		b.OnClick(10);
		Assert.True(Shown("interviewWindow"));
		b.OnClick(14);
		Assert.False(Shown("interviewWindow"));
		b.OnClick(11);
		Wait(0.5f);
		Assert.Contains("SocialConnector share: 試合をしたよ！", Log);
		GameObject review = Engine.objects.First(g => g.name == "reviewWindow");
		// reviewWindow is reactivated before each code, so 15, 16 and 17 are each shown to close
		// it on their own.
		foreach (int code in new[] { 15, 16, 17 }) {
			review.SetActive(true);
			b.OnClick(code);
			Assert.False(review.activeSelf);
		}
		Assert.Contains("Application.OpenURL: http://app.example/kusayakyu2", Log);
		Assert.Contains("OpenMailer: open mailer", Log);
	}

	[Fact]
	public void VersusSearchNeedsAnId()
	{
		Load("Versus");
		var v = Get<Versus>();
		// searchBtn follows the ID field on each value change: disabled when empty, enabled once
		// it has text.
		Get<InputField>("idInput").text = "";
		Get<CheckInputField>("idInput").OnValueChanged(0);
		Assert.False(v.searchBtn.interactable);
		Get<InputField>("idInput").text = "12345";
		Get<CheckInputField>("idInput").OnValueChanged(0);
		Assert.True(v.searchBtn.interactable);
	}

	[Theory]
	[InlineData("Scout", "ScoutBtn", "OnClick", "0", "Main")]
	[InlineData("Setting", "Setting", "loadScene", "ChangeName", "ChangeName")]
	[InlineData("ChangeName", "ChangeName", "sceneLoad", null, "Setting")]
	[InlineData("History", "History", "loadScene", "LegendList", "LegendList")]
	[InlineData("LegendList", "LegendList", "backScene", null, "History")]
	[InlineData("TeamManager", "TeamManager", "loadScene", "Main", "Main")]
	[InlineData("TeamItem", "TeamItem", "sceneLoad", null, "Main")]
	[InlineData("LeagueResult", "LeagueResult", "loadScene", null, "History")]
	[InlineData("Shunting", "Shunting", "loadScene", null, "Main")]
	[InlineData("Game", "GameBtn", "OnClick", "4", "LeagueResult")]
	[InlineData("Game", "GameBtn", "OnClick", "5", "Shunting")]
	[InlineData("Game", "GameBtn", "OnClick", "6", "TournamentResult")]
	[InlineData("Game", "GameBtn", "OnClick", "7", "Versus")]
	public void SceneChangesReachTheirScene(string scene, string comp, string method, string arg, string expected)
	{
		Begin();
		Load(scene);
		// The type and the instance are looked up from the string name. GetMethod then matches by
		// name alone, so an overloaded name would be ambiguous.
		Component c = Scenes.FindComp(Scenes.FindType(comp));
		var m = c.GetType().GetMethod(method);
		// A null arg calls with no parameters. Otherwise the string is converted to the first
		// parameter's type, so "4" becomes int 4 for GameBtn.OnClick.
		m.Invoke(c, arg == null ? new object[0] : new[] { System.Convert.ChangeType(arg, m.GetParameters()[0].ParameterType) });
		// Wait(1) gives the scene load time to complete before sceneName is checked.
		Wait(1);
		Assert.Equal(expected, Engine.sceneName);
	}
}
