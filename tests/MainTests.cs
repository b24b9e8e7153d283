/*
 * Drives the Main scene through the PlayTest helpers and checks what the player sees and what is
 * stored. Each test first seeds PlayerPrefs, PlayerPrefsX arrays or the player database, then
 * loads the scene, then calls Manager, window and button methods directly in place of taps.
 * Results are read back from on-screen texts, button states, prefs and table rows. A pref is
 * checked at once, but its point label is checked only after a Wait, so the stored value changes
 * before the label does. Wait lets time pass, which the item timer, scene changes and window
 * animations need before their asserts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UButton = UnityEngine.UI.Button;

/// <summary>
/// Main menu: Manager with its items, level-up, policy, trip/practice windows, tutorial, bonuses and saving;
/// then the rules they rest on (level-up limits, bonuses paid once, catch-up on resume, party and practice checks).
/// </summary>
public class MainTests : PlayTest
{
	/// <summary>
	/// Looks the Manager up on every use, so after a second Load it gives the new scene's Manager,
	/// not the old one.
	/// </summary>
	static Manager M { get { return Get<Manager>(); } }

	/// <summary>
	/// The local date as yyyyMMdd digits read as one int; loginDay is stored in this form.
	/// </summary>
	static int Today { get { return int.Parse(DateTime.Now.ToString("yyyyMMdd")); } }

	/// <summary>A player past the tutorial who already had today's login bonus.</summary>
	static void Played()
	{
		PlayerPrefs.SetInt("firstRun", 1);
		PlayerPrefs.SetInt("loginDay", Today);
		// Nine nonzero values fill every slot; slot 1 holds kind 1, which the first test shows as
		// a "ball".
		PlayerPrefsX.SetIntArray("itemArray", new[] { 1, 3, 2, 1, 3, 2, 1, 1, 4 });
		// A last time of now leaves no elapsed time for the scene to make up with extra items.
		PlayerPrefs.SetString("lasttime", DateTime.Now.ToString());
	}

	/// <summary>
	/// Runs a statement with bound values against the "player" database, for seeding rows.
	/// </summary>
	static void Sql(string sql, params object[] values) { DataBaseManager.executeNonQuery("player", sql, values); }

	static DataTable Players() { return DataBaseManager.selectPlayer(); }

	/// <summary>
	/// A missing key gives -1, so asserting -1 shows that a key was deleted.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

	/// <summary>Taps the item slot (1..9).</summary>
	static void Tap(int slot) { M.getTapObjectWithDown(Find("item" + slot)); }

	/// <summary>How many slots hold an item.</summary>
	static int Items() { return Enumerable.Range(1, 9).Count(i => Find("item" + i).transform.childCount > 0); }

	/// <summary>
	/// Reads interactable, not whether the button is shown.
	/// </summary>
	static bool Enabled(string button) { return Get<UButton>(button).interactable; }

	/// <summary>Every line of the talk window, read to its end.</summary>
	static List<string> Talk()
	{
		var lines = new List<string>();
		// Each next() moves on one line, so the loop collects lines until the window closes; a
		// hidden window gives an empty list.
		while (Shown("TalkWindow")) { lines.Add(Text("talkText")); Get<TalkWindow>().next(); }
		return lines;
	}

	[Fact]
	public void FirstStartWipesPrefsRebuildsTablesLaysOutItemsAndShowsTutorialZero()
	{
		// Old state the first start must undo: a point pref, a changed team name and one deleted
		// player row.
		PlayerPrefs.SetInt("ballPoint", 50);
		DataBaseManager.updTeamName("旧チーム");
		Sql("DELETE FROM player WHERE ID = 48012");
		Load("Main");
		Assert.StartsWith("ようこそ！", Text("tutorialText"));
		// -1 shows the stored points were deleted, not just set to zero.
		Assert.Equal(-1, Pref("ballPoint"));
		Assert.Equal("0", Text("ballPointTxt"));
		Assert.Equal("ホームランズ", Text("teamNameText"));
		// The deleted row is back, so the table is rebuilt with all 12 players.
		Assert.Equal(12, Players().Rows.Count);
		Assert.Equal(9, Items());
		Assert.Equal("ball", Find("item1").transform.Cast<Transform>().Single().name);
		Assert.Equal(new[] { 1, 3, 2, 1, 3, 2, 1, 1, 4 }, PlayerPrefsX.GetIntArray("itemArray", 0, 9));
	}

	[Fact]
	public void MainScreenShowsSavedStateAndEnablesTheWeeksButtons()
	{
		Played();
		// Week 1 of month 12 is the scout week: the entry and practice buttons end up off, drink
		// and scout on.
		PlayerPrefs.SetInt("season", 3);
		PlayerPrefs.SetInt("month", 12);
		PlayerPrefs.SetInt("week", 1);
		PlayerPrefs.SetInt("leagueRank", 5);
		PlayerPrefs.SetInt("teamPolicy", 7);
		PlayerPrefs.SetInt("batPoint", 12);
		// Level 30 shows as MAX, here and for the globe in the refusal test.
		PlayerPrefs.SetInt("stadiumLevel", 30);
		// A completed mission should make the missionComp mark show.
		DataBaseManager.compMissionSimple(1, 2);
		Load("Main");
		Assert.Equal("12", Text("batPointTxt"));
		Assert.Equal("Lv:1", Text("ballLevelTxt"));
		Assert.Equal("Lv:MAX", Text("stadiumLevelTxt"));
		Assert.Equal(new[] { "E", "F", "E", "F", "E" }, new[] { "pitcher", "batter", "defense", "run", "coop" }.Select(n => Find(n).GetComponent<Image>().sprite.name));
		Assert.Equal(new[] { "3", "12", "1" }, new[] { Text("SeasonText"), Text("MonthText"), Text("WeekText") });
		Assert.Equal("5部", Text("LeagueRank"));
		Assert.Equal("ホームランズ", Text("teamNameText"));
		Assert.Equal("スカウト", Text("NowStatus"));
		Assert.Equal("守備重視の守り勝つ野球", Text("teamPolicy"));
		Assert.True(Shown("missionComp"));
		Assert.False(Enabled("entryBtn"));
		Assert.False(Enabled("practiceBtn"));
		Assert.True(Enabled("drinkBtn"));
		Assert.True(Enabled("scoutBtn"));
	}

	[Fact]
	public void ItemsAreCaughtUpSinceTheLastRunThenFallEveryEightSeconds()
	{
		Played();
		// All slots empty and the last run 20 seconds ago: 20 / 8 gives 2 items caught up on load.
		PlayerPrefsX.SetIntArray("itemArray", new int[9]);
		PlayerPrefs.SetString("lasttime", DateTime.Now.AddSeconds(-20).ToString());
		Load("Main");
		Assert.Equal(2, Items());
		// 4 seconds remain from the catch-up, so 4.5 more reach 24 for the third item, and 8 more
		// reach 32 for the fourth.
		Wait(4.5f);
		Assert.Equal(3, Items());
		Wait(8);
		Assert.Equal(4, Items());
	}

	[Fact]
	public void CollectingAnItemAddsItsPointsByLevelAndSavesThem()
	{
		Played();
		// Ball level 3 pays 4 per item; the next test shows level 2 paying 3.
		PlayerPrefs.SetInt("ballLevel", 3);
		Load("Main");
		Tap(1);
		Assert.Equal(4, Pref("ballPoint"));
		Assert.Equal(0, Manager.itemArray[0]);
		// The pref is saved at the tap, but the label and the removed item need time.
		Wait(2);
		Assert.Equal("4", Text("ballPointTxt"));
		Assert.Equal(0, Find("item1").transform.childCount);
	}

	[Fact]
	public void LevelingUpTheBallSpendsPointsAndRaisesPointsPerItem()
	{
		Played();
		PlayerPrefs.SetInt("ballPoint", 100);
		Load("Main");
		LevelUpWindow w = Get<LevelUpWindow>();
		// Slot 1 is the ball: level 1, needs division 8, costs 6 points.
		w.SetText(1);
		Assert.True(Shown("LevelUpWindow"));
		Assert.Equal(new[] { "ボールレベルアップ", "1", "8", "6" }, new[] { Text("TypeTxt"), Text("LevelTxt"), Text("NeedRankTxt"), Text("NeedPointTxt") });
		Assert.True(Enabled("YesBtn"));
		// Level 2 costs 100 - 6 = 94 points left and raises the next cost to 18.
		w.levelUp();
		Assert.Equal("2", Text("LevelTxt"));
		Assert.Equal("18", Text("NeedPointTxt"));
		Assert.Equal(2, Pref("ballLevel"));
		Assert.Equal(94, Pref("ballPoint"));
		Assert.Equal("Lv:2", Text("ballLevelTxt"));
		w.closeWindow();
		Assert.False(Shown("LevelUpWindow"));
		Wait(1);
		Assert.Equal("94", Text("ballPointTxt"));
		// Level 2 pays 3 per ball, so 94 + 3 = 97.
		Tap(1);
		Assert.Equal(97, Pref("ballPoint"));
	}

	[Fact]
	public void ChangingTheTeamPolicyShowsAndKeepsIt()
	{
		Played();
		Load("Main");
		PolicyWindow p = Get<PolicyWindow>();
		p.showWindow();
		Assert.True(Shown("PolicyWindow"));
		// Policy 6 shows the attack text; policy 7, set in the second test, shows the defence
		// text.
		p.changeTeamPolicy(6);
		Assert.Equal("攻撃重視の打ち勝つ野球", Text("teamPolicy"));
		Assert.Equal(6, M.policyType);
		p.closeWindow();
		Assert.False(Shown("PolicyWindow"));
		// A reload shows the same policy, so the change was saved.
		Load("Main");
		Assert.Equal("攻撃重視の打ち勝つ野球", Text("teamPolicy"));
	}

	[Fact]
	public void TheBonusVideoPaysStadiumPointsByDivisionThenAsksToWait()
	{
		Played();
		// Division 6 pays 150 stadium points for the video; the news test pays 100 without a rank
		// being set.
		PlayerPrefs.SetInt("leagueRank", 6);
		Load("Main");
		Load("Setting");
		Load("Main");
		M.playMovie();
		Assert.Equal("＊動画ボーナス＊", Text("messageTitle"));
		Assert.Equal("スタジアムPを150P受け取りました。", Text("messageBody"));
		Assert.Equal(150, Pref("stadiumPoint"));
		CloseMessage();
		Wait(1);
		Assert.Equal("150", Text("stadiumPointTxt"));
		// The paid bonus greys the button, and asking again gives the wait message.
		Assert.Equal(Color.gray, Get<UButton>("bonusBtn").image.color);
		M.openMovieMessage();
		Assert.EndsWith("後に動画が視聴できるようになります。", Text("messageBody"));
	}

	[Fact]
	public void SharingCopiesTheTextWithTheIdAndPostsIt()
	{
		Played();
		PlayerPrefs.SetString("userID", "u123");
		// Clearing the clipboard first makes the later assert prove the copy was made.
		GUIUtility.systemCopyBuffer = null;
		Load("Main");
		M.share(1);
		Assert.Equal("シェア用定型文をクリップボードにコピーしました。\nペーストしてお使い下さい。", Text("messageBody"));
		CloseMessage();
		// The copy and the post come only after the message is closed and half a second has
		// passed.
		Wait(0.5f);
		Assert.Equal("草野球チームを作ったよ。 #草野球チームを作ろうL \n対戦相手募集中！(ID:u123)", GUIUtility.systemCopyBuffer);
		Assert.Contains("SocialConnector share: 草野球チームを作ったよ。", Log);
		Assert.True(Shown("snsPnl"));
	}

	[Fact]
	public void NewsFromTheServerIsFlaggedShownAndMarkedRead()
	{
		Played();
		string dir = Path.Combine(Application.persistentDataPath, "server");
		Directory.CreateDirectory(dir);
		// The news file is written before Load, so the scene reads it on start.
		File.WriteAllText(Path.Combine(dir, "sysInfo.json"), "[{\"message\":\"秋の大型アップデート\",\"no\":3,\"movieEvent\":2}]");
		Load("Main");
		// movieEvent 2 shows the double bonus label.
		Assert.Equal("ボーナス2倍", Text("bonusDoubleText"));
		Assert.Equal("お知らせがあるよ！\nここをタップしてね！", Text("managerInfo"));
		M.showInfoWindow();
		Assert.Equal("秋の大型アップデート", Text("infoMain"));
		// Reading the news stores its number 3 as infoNo, so the manager goes back to the usual
		// line.
		Assert.Equal(3, Pref("infoNo"));
		M.closeInfoWindow();
		Assert.False(Shown("infoWindow"));
		M.changeManagerMessage();
		Assert.Equal("今日もチームのためにがんばろう！", Text("managerInfo"));
		M.controlScheduleWindow(true);
		Assert.True(Shown("scheduleWindow"));
		M.playMovie();
		Assert.Equal("スタジアムPを100P受け取りました。", Text("messageBody"));
	}

	[Fact]
	public void TheLoginBonusIsPaidOnceADayAndRefreshesTheLabel()
	{
		// No loginDay and not Played, so the first load of the day pays the 50 point login bonus.
		PlayerPrefs.SetInt("firstRun", 1);
		Load("Main");
		Assert.Equal("＊ログインボーナス＊", Text("messageTitle"));
		Assert.Equal("スタジアムPを50P受け取りました。", Text("messageBody"));
		Assert.Equal(50, Pref("stadiumPoint"));
		Assert.Equal(Today, Pref("loginDay"));
		CloseMessage();
		Wait(1);
		Assert.Equal("50", Text("stadiumPointTxt"));
		// A second load on the same day finds loginDay equal to Today and pays nothing more.
		Load("Main");
		Assert.False(Shown("messageWindow"));
		Assert.Equal(50, Pref("stadiumPoint"));
	}

	[Fact]
	public void MenusSwitchAndTheLoadingWindowMovesToTheNextWeek()
	{
		Played();
		// Week 2 is used so that the week-advancing load can be seen going to 3.
		PlayerPrefs.SetInt("month", 6);
		PlayerPrefs.SetInt("week", 2);
		Load("Main");
		M.hiddenMainScreen();
		Wait(1);
		Assert.False(Shown("ballBtn"));
		M.showBackHomeBtn(0);
		M.showTeamScreen(0);
		Wait(1.5f);
		Assert.True(Shown("backHomeBtn") && Shown("eduBtn") && Shown("retireBtn"));
		// Mode 0 only changes scene; coming back from Order shows the team screen again.
		M.openLoadingWindow(0, "Order");
		Wait(1);
		Get<OrderBtn>().OnClick(0);
		Wait(1.5f);
		Assert.Equal("Main", Engine.sceneName);
		Assert.True(Shown("eduBtn") && !Shown("ballBtn"));
		M.hiddenTeamScreen();
		M.showGameScreen(0.3f);
		Wait(1.5f);
		Assert.False(Shown("eduBtn"));
		Assert.True(Shown("entryBtn") && Shown("scoutBtn"));
		M.hiddenGameScreen();
		M.showDrinkScreen(0.3f);
		Wait(1.5f);
		Assert.False(Shown("entryBtn"));
		Assert.True(Shown("backMenuBtn") && Shown("drinkLvl4Btn"));
		M.hiddenDrinkScreen();
		M.hiddenBackHomeBtn(0.3f);
		M.showMainScreen(0);
		Wait(1);
		Assert.False(Shown("drinkLvl1Btn") || Shown("backHomeBtn"));
		Assert.True(Shown("ballBtn"));
		// Back from Setting, the main screen shows, not the team or game screen.
		M.openLoadingWindow(0, "Setting");
		Wait(1);
		Get<Setting>().loadScene("Main");
		Wait(1.5f);
		Assert.True(Shown("ballBtn") && !Shown("eduBtn") && !Shown("entryBtn"));
		// Mode 2 shows the loading image within one frame, then moves the week from 2 to 3.
		M.openLoadingWindow(2, "Main");
		Engine.Frame();
		Assert.True(Shown("loadingImg"));
		Wait(1);
		Assert.Equal(3, Pref("week"));
		Assert.Equal("3", Text("WeekText"));
	}

	[Fact]
	public void ADrinkingPartyChargesPerHeadAndRaisesMotivationAndLiking()
	{
		Played();
		// 1000 points is enough for the full party of 13.
		PlayerPrefs.SetInt("stadiumPoint", 1000);
		Load("Main");
		SelectPlayerWindow w = Get<SelectPlayerWindow>();
		w.showWindow(3);
		Assert.Equal("盛大！焼肉打ち上げ", Text("DrinkText"));
		Assert.Equal("1000P", Text("StadiumPointText"));
		Assert.Equal("草野みなみ", Find("12").transform.FindChild("NameTxt").GetComponent<Text>().text);
		// Thirteen ticked cost 650, 50 per head.
		w.allSelect(true);
		Assert.True(Find("5").GetComponentInChildren<Toggle>().isOn);
		Assert.Equal(new[] { "13", "650" }, new[] { Text("numText"), Text("needPointText") });
		w.allSelect(false);
		// Rows 0, 1 and 12 are ticked, then row 1 is unticked: rows 0 and 12, so 2 heads cost 100.
		foreach (int row in new[] { 0, 1, 12 }) w.onClickScrollBtn(row);
		w.onClickScrollBtn(1);
		Assert.Equal("2", Text("numText"));
		Assert.Equal("100", Text("needPointText"));
		// The party charges the 100 points and closes the window.
		w.exeDrink();
		Assert.False(Shown("window"));
		Assert.Equal(900, Pref("stadiumPoint"));
		Assert.Equal(3, Pref("myManager1"));
		// Attendance after the party: 65 for row 0 and 45 for row 1.
		Assert.Equal(new object[] { 65, 45 }, new[] { Players().Rows[0]["attend"], Players().Rows[1]["attend"] });
		Assert.Equal(new[] { "たまには焼肉だーー！", "カンパーイ！", "ｻﾞﾜｻﾞﾜ・・・。", "山田太郎のやる気が上がった。", "草野みなみの好感度が上がった。" }, Talk());
		// The party completes mission kind 1, id 5.
		Assert.Equal(1, DataBaseManager.executeQuery("player", "SELECT comp FROM mission WHERE kind = 1 AND id = 5").Rows[0]["comp"]);
		Wait(1);
		Assert.Equal("900", Text("stadiumPointTxt"));
		// Slot 9 holds kind 4, which pays 2 stadium points: 900 + 2.
		Tap(9);
		Assert.Equal(902, Pref("stadiumPoint"));

		// the helper ticked in a window closed unused is not in the next party
		w = Get<SelectPlayerWindow>();
		w.showWindow(2);
		w.onClickScrollBtn(12);
		w.closeWindow();
		w.showWindow(3);
		w.onClickScrollBtn(0);
		w.exeDrink();
		// myManager1 staying at 3, with no liking line, shows the helper took no part.
		Assert.Equal(3, Pref("myManager1"));
		Assert.DoesNotContain("草野みなみの好感度が上がった。", Talk());
	}

	[Fact]
	public void TeamPracticeRaisesTeamworkOrPositionsOfThePlayersItNames()
	{
		Played();
		// Attendance of 120 for everyone makes all 12 players join, as the loop checks.
		Sql("UPDATE player SET attend = 120");
		Load("Main");
		DataTable before = Players();
		Get<SelectPlayerWindow>().exePractice();
		List<string> talk = Talk();
		DataTable after = Players();
		Assert.Equal("さぁチームで練習するぞ!!", talk[0]);
		// Teamwork rises by exactly 7 for a player the talk names, and by 0 otherwise; positions
		// change only for those named.
		for (int i = 0; i < 12; i++) {
			string name = (string)before.Rows[i]["name"];
			Assert.Contains(name + "が練習に参加した。", talk);
			int coop = (int)after.Rows[i]["coop"] - (int)before.Rows[i]["coop"];
			Assert.Equal(talk.Contains(name + "の連携が上がった。") ? 7 : 0, coop);
			Assert.Equal(talk.Contains(name + "の守備位置が広がった。"), !after.Rows[i]["utility"].Equals(before.Rows[i]["utility"]));
		}
	}

	[Fact]
	public void TutorialLeadsFromTeamNameThroughItemsToTheFirstLevelUp()
	{
		Load("Main");
		// Tutorial step 0 sends the player to the ChangeName scene; back in Main the next step
		// begins.
		Get<Tutorial>().next();
		Wait(0.5f);
		Assert.Equal("ChangeName", Engine.sceneName);
		Load("Main");
		Assert.StartsWith("チームの準備ができました。", Text("tutorialText"));
		Get<Tutorial>().next();
		Assert.Equal("アイテムをタップしてみよう！", Text("managerMessage"));
		Assert.True(Shown("hand"));
		// Tapping all nine slots earns the points for the next tutorial step.
		for (int i = 1; i <= 9; i++) Tap(i);
		Wait(1.5f);
		Assert.StartsWith("ポイントが貯まりました！", Text("tutorialText"));
		Get<Tutorial>().next();
		Assert.Equal("ボールポイントのレベルを上げてみよう！", Text("managerMessage"));
		LevelUpWindow w = Get<LevelUpWindow>();
		w.SetText(1);
		w.levelUp();
		w.closeWindow();
		Assert.StartsWith("レベルが上がると", Text("tutorialText"));
		Get<Tutorial>().next();
		// After the level-up the tutorial ends on step 5.
		Assert.Equal(5, Tutorial.tutorialNo);
		Assert.Equal("早速試合してみましょ！", Text("managerMessage"));
	}

	[Fact]
	public void AfterScoutingTheSeasonTurnsAndTheNextMainPaysTheSeasonBonus()
	{
		Played();
		// Week 1 of month 12, with 1000 of each point, so scouting can end the season.
		PlayerPrefs.SetInt("month", 12);
		PlayerPrefs.SetInt("week", 1);
		PlayerPrefs.SetInt("myManager", 3);
		foreach (string k in new[] { "ballPoint", "batPoint", "globePoint", "stadiumPoint" }) PlayerPrefs.SetInt(k, 1000);
		Load("Main");
		M.hiddenMainScreen();
		M.showBackHomeBtn(0);
		M.showGameScreen(0);
		M.openLoadingWindow(0, "Scout");
		Wait(1);
		Get<ScoutBtn>("ScoutBtn").OnClick(8);
		Wait(2);
		Get<ScoutBtn>("1").OnClick(5);
		Get<ScoutBtn>("ScoutBtn").OnClick(7);
		Wait(1);
		Assert.Equal("Main", Engine.sceneName);
		Assert.Equal("シーズンお疲れさまでした！", Text("talkText"));
		// The season moves on to 2 and restarts at month 4, week 1.
		Assert.Equal(new[] { 2, 4, 1 }, new[] { Pref("season"), Pref("month"), Pref("week") });
		Assert.False(Manager.scoutEndFlg);
		Talk();
		Wait(1);
		Assert.Equal("＊チーム運営ボーナス＊", Text("messageTitle"));
		// The team bonus comes after the talk closes: 1000 + 40 stadium points.
		Assert.Equal(1040, Pref("stadiumPoint"));
		CloseMessage();
		Wait(1);
		Assert.Equal("1040", Text("stadiumPointTxt"));
		Assert.Equal("＊スカウトレポート＊", Text("messageTitle"));
	}

	[Fact]
	public void PauseAndQuitSaveTheEmptiedSlotsAndTheTime()
	{
		Played();
		Load("Main");
		Tap(1);
		// Pausing saves the emptied slot 1 and a last time within 5 seconds.
		Engine.Pause(true);
		Assert.Equal(0, PlayerPrefsX.GetIntArray("itemArray", 9, 9)[0]);
		Assert.True(Common.getSpan(PlayerPrefs.GetString("lasttime")) < 5);
		Tap(2);
		// Reset runs the quit path, which also saves slot 2 as empty.
		Engine.Reset();
		Assert.Equal(new[] { 0, 0, 2, 1, 3, 2, 1, 1, 4 }, PlayerPrefsX.GetIntArray("itemArray", 9, 9));
		Load("Main");
		// Two emptied slots and a fresh last time: 9 - 2 = 7 items on reload.
		Assert.Equal(7, Items());
	}

	[Fact]
	public void LaterStartRepairsPlayerTypesOnlyAfterAnUpdateFromAnOldVersion()
	{
		Played();
		// The stored version is the current one, so the broken types of ID 48003 stay as seeded.
		PlayerPrefs.SetString("appVersion", "1.3.7");
		Sql("UPDATE player SET pType = -1, bType = 99 WHERE ID = 48003");
		Load("Main");
		Assert.Equal(-1, Players().Rows[2]["pType"]);
		// An older stored version makes the start repair the third row to types 10 and 20 and
		// store the current version.
		PlayerPrefs.SetString("appVersion", "1.1.0");
		Load("Main");
		Assert.Equal(10, Players().Rows[2]["pType"]);
		Assert.Equal(20, Players().Rows[2]["bType"]);
		Assert.Equal("1.3.7", PlayerPrefs.GetString("appVersion"));
	}

	[Fact]
	public void LevelUpIsRefusedWhenPointsOrDivisionFallShortOrAtMax()
	{
		Played();
		// Each level-up falls short in its own way: ball points below the cost of 6, bat level 6
		// below its division, globe at MAX, stadium points 11 below the cost of 12.
		PlayerPrefs.SetInt("ballPoint", 5);
		PlayerPrefs.SetInt("batLevel", 6);
		PlayerPrefs.SetInt("batPoint", 10000);
		PlayerPrefs.SetInt("globeLevel", 30);
		PlayerPrefs.SetInt("stadiumPoint", 11);
		Load("Main");
		LevelUpWindow w = Get<LevelUpWindow>();
		w.SetText(1);
		Assert.False(Enabled("YesBtn"));
		w.SetText(2);
		Assert.Equal("7", Text("NeedRankTxt"));
		Assert.False(Enabled("YesBtn"));
		// The same bat level-up is allowed once the division is 7.
		PlayerPrefs.SetInt("leagueRank", 7);
		w.SetText(2);
		Assert.True(Enabled("YesBtn"));
		w.SetText(3);
		Assert.Equal(new[] { "MAX", "ー" }, new[] { Text("LevelTxt"), Text("NeedPointTxt") });
		Assert.False(Enabled("YesBtn"));
		w.SetText(4);
		Assert.Equal("12", Text("NeedPointTxt"));
		Assert.False(Enabled("YesBtn"));
	}

	[Fact]
	public void GameBonusesArePaidOnceThenTheLoginBonusFollows()
	{
		PlayerPrefs.SetInt("firstRun", 1);
		// The bonuses from the last game: ball gets 10 + 5 = 15, the other three get 5 each, and
		// ballBonus is reset to 0.
		PlayerPrefs.SetInt("ballBonus", 10);
		PlayerPrefs.SetInt("resultBonus", 5);
		Load("Main");
		Assert.Equal("試合ボーナス・大会ボーナスを獲得しました。", Text("messageBody"));
		Assert.Equal(new[] { 15, 5, 5, 5, 0 }, new[] { Pref("ballPoint"), Pref("batPoint"), Pref("globePoint"), Pref("stadiumPoint"), Pref("ballBonus") });
		CloseMessage();
		Wait(1);
		Assert.Equal("15", Text("ballPointTxt"));
		Assert.Equal("＊ログインボーナス＊", Text("messageTitle"));
		CloseMessage();
		Wait(1);
		// The login bonus follows: 5 + 50 = 55 stadium points.
		Assert.Equal("55", Text("stadiumPointTxt"));
		Load("Main");
		Assert.False(Shown("messageWindow"));
		Assert.Equal(15, Pref("ballPoint"));
	}

	[Fact]
	public void ResumeCatchesUpAndKeepsASingleSpawnLoop()
	{
		Played();
		// Empty slots and a last time of now, so the load adds nothing.
		PlayerPrefsX.SetIntArray("itemArray", new int[9]);
		PlayerPrefs.SetString("lasttime", DateTime.Now.ToString());
		Load("Main");
		Assert.Equal(0, Items());
		// The last time is moved back 20 seconds while paused, so resuming makes up 2 items.
		Engine.Pause(true);
		PlayerPrefs.SetString("lasttime", DateTime.Now.AddSeconds(-20).ToString());
		Engine.Pause(false);
		Assert.Equal(2, Items());
		// The 8-second rhythm carries on from the catch-up: 4.5 more reach 24 for the third item,
		// and 3 more stay short of 32.
		Wait(4.5f);
		Assert.Equal(3, Items());
		Wait(3);
		Assert.Equal(3, Items());
	}

	[Fact]
	public void LoadingResetsTheLastGameOrEntersEveryTeamInTheTournament()
	{
		Played();
		// Left over from a last game: TopBot, ready 1 for all players, and ready 3 for ID 48012.
		PlayerPrefs.SetInt("TopBot", 1);
		Sql("UPDATE player SET ready = 1, game_pos = 0");
		Sql("UPDATE player SET ready = 3 WHERE ID = 48012");
		Load("Main");
		// Mode 1 resets TopBot to -1 and ready 1 to ready 0 with game_pos 8, but leaves ready 3 as
		// it is.
		M.openLoadingWindow(1, "Order");
		Wait(1);
		Assert.Equal("Order", Engine.sceneName);
		Assert.Equal(-1, Pref("TopBot"));
		Assert.Equal(new object[] { 0, 8, 3 }, new[] { Players().Rows[0]["ready"], Players().Rows[0]["game_pos"], Players().Rows[11]["ready"] });
		Load("Main");
		// Mode 3 enters every team in the tournament and completes mission kind 5, id 1.
		M.openLoadingWindow(3, "Main");
		Wait(1);
		Assert.Equal(0, DataBaseManager.executeQuery("team", "SELECT * FROM team WHERE tournament = 0").Rows.Count);
		Assert.Equal(1, DataBaseManager.executeQuery("player", "SELECT comp FROM mission WHERE kind = 5 AND id = 1").Rows[0]["comp"]);
	}

	[Fact]
	public void SecretProjectChecksPointsHasNoHelperRowAndAwakensPlayers()
	{
		Played();
		PlayerPrefs.SetInt("stadiumPoint", 300);
		Load("Main");
		SelectPlayerWindow w = Get<SelectPlayerWindow>();
		w.showWindow(4);
		// The type 4 window lists no helper row.
		Assert.Null(Find("12"));
		w.exeDrink();
		foreach (int row in new[] { 0, 1 }) w.onClickScrollBtn(row);
		// Two heads cost more than the 300 points held, so the cost turns red and nothing changes.
		Assert.Equal(Color.red, Get<Text>("needPointText").color);
		w.exeDrink();
		Assert.Equal(300, Pref("stadiumPoint"));
		Assert.Equal(new object[] { 0, 60 }, new[] { Players().Rows[0]["state"], Players().Rows[0]["attend"] });
		Assert.Equal(0, DataBaseManager.executeQuery("player", "SELECT comp FROM mission WHERE kind = 1 AND id = 5").Rows[0]["comp"]);
		Assert.True(Shown("window"));
		w.onClickScrollBtn(1);
		w.exeDrink();
		// One head costs 200: 300 - 200 = 100, and row 0's state goes to 10.
		Assert.Equal(100, Pref("stadiumPoint"));
		Assert.Equal(10, Players().Rows[0]["state"]);
		Assert.Contains("山田太郎が何かに目醒めた！", Talk());
	}

	[Fact]
	public void PracticeWithUnderSixPlayersFailsAndChangesNobody()
	{
		Played();
		// Nobody attends, so only one player turns up, below the six practice needs.
		Sql("UPDATE player SET attend = 0");
		Load("Main");
		Get<SelectPlayerWindow>().exePractice();
		// Teamwork stays at the seeded values of 30 and 25.
		Assert.Equal(new[] { "さぁチームで練習するぞ!!", "・・・。", "1人しか集まらなかった。", "次はもっと人が集まるといいなぁ" }, Talk());
		Assert.Equal(new object[] { 30, 25 }, new[] { Players().Rows[0]["coop"], Players().Rows[1]["coop"] });
	}
}
