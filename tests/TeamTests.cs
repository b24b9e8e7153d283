using System.Data;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Team and match preparation: order, starting line-up, opponent, call-in, retire, training and
/// statistics scenes with ScrollController in its modes; then the line-up checks and position fitness they rest on.
/// </summary>
public class TeamTests : PlayTest
{
	static void Sql(string sql, params object[] values) { DataBaseManager.executeNonQuery("player", sql, values); }

	static DataTable Players() { return DataBaseManager.selectPlayer(); }

	/// <summary>Taps the ScrollBtn of that object (a row is named by its index, its position button "{row}position").</summary>
	static void Tap(string obj) { Get<ScrollBtn>(obj).OnClick(); Engine.Frame(); }

	static string Name(int row) { return Find(row.ToString()).transform.FindChild("NameTxt").GetComponent<Text>().text; }

	static string Pos(int row) { return Find(row + "position").GetComponentInChildren<Text>().text; }

	/// <summary>False when the screen tints the row's position red (unfit).</summary>
	static bool Fit(int row) { return Get<Button>(row + "position").colors.normalColor == Color.white; }

	static string ReadySprite(int row) { return Find(row + "ready").GetComponent<Image>().sprite.name; }

	[Fact]
	public void SwappingTwoRowsAndSavingStoresTheOrder()
	{
		Load("Order");
		Tap("2"); Tap("2"); Tap("0"); // select row 3, tap again to arm the swap, swap with row 1
		Assert.Equal("鈴木大輔", Name(0));
		Assert.Equal("山田太郎", Name(2));
		Assert.Equal("中", Pos(2));
		OrderBtn btn = Get<OrderBtn>();
		btn.OnClick(0);
		Assert.True(Shown("orderRefWindow"));
		btn.OnClick(5);
		btn.OnClick(2);
		Assert.Equal("オーダーを変更しました。", Text("messageBody"));
		DataTable p = Players();
		Assert.Equal("鈴木大輔", p.Rows[0]["name"]);
		Assert.Equal(3, p.Rows[0]["pos"]);
		Assert.Equal("山田太郎", p.Rows[2]["name"]);
		btn.OnClick(0);
		Wait(0.5f);
		Assert.Equal("Main", Engine.sceneName);
	}

	[Fact]
	public void StartingLineUpAsksAboutUnfitPositionsThenStartsTheGame()
	{
		// everyone came; the last game left the 1st batter pitching and the pitcher in centre
		Sql("UPDATE player SET ready = 1, game_pos = CASE seq WHEN 1 THEN 1 WHEN 9 THEN 8 ELSE game_pos END");
		PlayerPrefs.SetInt("presentType", 2);
		myPrefs.SetInt("stadiumPoint", 30);
		Load("GameOrder");
		Assert.Equal(myPrefs.GetInt("TopBot", 0) == 1 ? "先攻" : "後攻", Text("TopBot"));
		Assert.Equal("投", Pos(0));
		Assert.False(Fit(0));
		GameOrderBtn btn = Get<GameOrderBtn>();
		Get<Toggle>("presentTgl").isOn = true;
		btn.valueChanged();
		btn.OnClick(2);
		Assert.True(Shown("ComfirmWindow"));
		btn.OnClick(5);
		Assert.False(Shown("ComfirmWindow"));
		Tap("0position"); Tap("8position");
		Assert.Equal("中", Pos(0));
		Assert.True(Fit(0));
		Tap("11position"); Tap("11position");
		Assert.Equal("控", Pos(11));
		Assert.Equal("11人", Text("numberText"));
		btn.OnClick(1);
		Assert.Equal("DH", Pos(11));
		Assert.Equal("12人", Text("numberText"));
		Tap("2"); Tap("2"); Tap("0");
		Assert.Equal("鈴木大輔", Name(0));
		Tap("0position"); Tap("8position"); // 鈴木大輔 pitches, the pitcher plays first: start anyway
		btn.OnClick(2);
		Assert.True(Shown("ComfirmWindow"));
		btn.OnClick(4);
		Assert.Equal("試合準備中。。。", Text("loadingTitleTxt"));
		Wait(1);
		Assert.Equal("Game", Engine.sceneName);
		DataTable p = DataBaseManager.selectJoinPlayer();
		Assert.Equal("鈴木大輔", p.Rows[0]["name"]);
		Assert.Equal(8, p.Rows[2]["game_pos"]);
		Assert.Equal(6, myPrefs.GetInt("stadiumPoint", -1)); // the gift for 12 at 2P each
		string side = myPrefs.GetInt("TopBot", 0) == 1 ? "先攻" : "後攻";
		Load("GameOrder"); // the side drawn first is shown again; nothing preloaded, back reaches Ready
		Assert.Equal(side, Text("TopBot"));
		Get<Order>().backScene("Ready");
		Wait(1);
		Assert.Equal("Ready", Engine.sceneName);
	}

	[Fact]
	public void OpponentInfoShowsTheWeeksOpponentAndItsRoster()
	{
		Load("Enemy");
		Assert.Equal("稲荷クラブ", Text("EnemyName"));
		Assert.Equal("0勝0負0分 暫定1位", Text("LeagueRank"));
		Assert.Equal("EFEEE", string.Concat(new[] { "pitcher", "batter", "defense", "run", "coop" }.Select(n => Find(n).GetComponent<Image>().sprite.name)));
		Assert.Equal("伊藤", Name(0));
		Tap("3");
		Assert.Equal("佐々木 <size=27>(32)</size>", Text("nameText"));
		Assert.Equal("左翼", Text("utilityText"));
	}

	[Fact]
	public void CallingInAPlayerAsksHimAgainAndStoresTheAnswer()
	{
		Sql("UPDATE player SET attend = 0"); // on the first count only the captain (48001) comes
		Load("Ready");
		Assert.Equal("joinImg", ReadySprite(0));
		Assert.Equal("DeclineImg", ReadySprite(4));
		Assert.Equal(1, PlayerPrefs.GetInt("initCalcFlg", 0));
		Sql("UPDATE player SET attend = 120 WHERE ID = 48005"); // raised past 100 (parties): he always comes
		Load("Ready");
		Assert.Equal("DeclineImg", ReadySprite(4));
		Tap("4");
		Assert.Equal(120, Get<ScrollController>().player.Rows[4]["attend"]); // the status display caps no attend
		Assert.True(Get<Button>("callBtn").interactable);
		Get<Ready>().callPlayer();
		Engine.Frame();
		Assert.Equal("joinImg", ReadySprite(4));
		Assert.Equal(1, Players().Rows[4]["ready"]);
		Assert.False(Get<Button>("callBtn").interactable);
	}

	[Fact]
	public void RetiringAStarterRemovesHimAndHandsHisPositionOn()
	{
		Load("Retire");
		Assert.Equal("12人", Text("numberText"));
		Tap("2");
		Assert.Equal("11人", Text("numberText"));
		Assert.Equal("retireImg", ReadySprite(2));
		ScrollController sc = Get<ScrollController>();
		sc.confirmWindow();
		Assert.True(Shown("confirmWindow"));
		sc.saveRetire();
		Engine.Frame();
		Assert.False(Shown("confirmWindow"));
		Assert.Equal("鈴木大輔がチームを離れました。", Text("messageBody"));
		Assert.Equal("高橋誠", Name(2));
		DataTable p = Players();
		Assert.Equal(11, p.Rows.Count);
		Assert.Equal(3, p.Rows[2]["seq"]);
		Assert.Equal("加藤亮", p.Rows[8]["name"]);
		Assert.Equal(3, p.Rows[8]["pos"]);
	}

	[Fact]
	public void TrainingShowsTheTappedPlayersStatus()
	{
		Load("Education");
		Tap("3posReady");
		Assert.Equal("高橋誠 (35)", Text("nameText"));
		Assert.Equal("守備:外野\n走力:30 肩力:30 連携:35 出席:35\n球速:80 制球:15 変化:15\nミート:30 パワー:40 守備力:30 送球:30",
			Text("statusText"));
	}

	[Fact]
	public void StatisticsSortAndSwitchBetweenCareerAndSeason()
	{
		Sql("UPDATE player SET ab_career = 10, hit_career = 4 WHERE ID = 48012");
		Sql("UPDATE player SET hr_career = 5, hr = 3 WHERE ID = 48003");
		Sql("UPDATE player SET hr_career = 4, hr = 4 WHERE ID = 48005");
		Load("Individual");
		Assert.Equal("打率", Text("SortTypeTxt"));
		Assert.Equal("山本隆", Name(0));
		Assert.Equal(".400", Text("ValueTxt1"));
		Tap("1");
		Assert.Equal(".000", Text("ValueTxt1"));
		Individual ind = Get<Individual>();
		TeamBtn team = Get<TeamBtn>();
		ind.showSortWindow();
		Assert.True(Shown("sortWindow"));
		team.OnClick(5);
		ind.hideSortWindow();
		Assert.False(Shown("sortWindow"));
		Assert.Equal("本塁打", Text("SortTypeTxt"));
		Assert.Equal(new[] { "鈴木大輔", "田中翔太" }, new[] { Name(0), Name(1) });
		Tap("0");
		Assert.Equal("5", Text("ValueTxt6"));
		team.OnClick(10); // season: the same player, the list keeps its order
		Assert.Equal("3", Text("ValueTxt6"));
		Assert.Equal(new Color(1f, 1f, 1f, 1f), Get<Button>("seasonBtn").image.color);
		Assert.Equal(new[] { "鈴木大輔", "田中翔太" }, new[] { Name(0), Name(1) });
		Tap("1");
		Assert.Equal("4", Text("ValueTxt6"));
		ind.showSortWindow();
		ind.hideSortWindow(); // no pick: list and detail re-read in season order
		Assert.Equal(new[] { "田中翔太", "鈴木大輔" }, new[] { Name(0), Name(1) });
		Tap("1");
		Assert.Equal("3", Text("ValueTxt6"));
		team.OnClick(9);
		Assert.Equal("5", Text("ValueTxt6"));
		Assert.Equal(new[] { "田中翔太", "鈴木大輔" }, new[] { Name(0), Name(1) });
		Tap("0");
		Assert.Equal("4", Text("ValueTxt6"));
	}

	[Fact]
	public void OrderSaveRefusesAStarterWithoutPositionAndADoubleTapBenchesAPlayer()
	{
		Load("Order");
		Tap("0position"); Tap("9position");
		Assert.Equal("DH", Pos(0));
		Assert.Equal("中", Pos(9));
		OrderBtn btn = Get<OrderBtn>();
		btn.OnClick(2);
		Assert.Equal("DH（守備につかない選手）は10番以降の選手に設定してください。", Text("messageBody"));
		Assert.Equal(8, Players().Rows[0]["pos"]);
		Get<MessageController>().closeWindow();
		btn.OnClick(1);
		Assert.Equal("中", Pos(0));
		Tap("10position"); Tap("10position");
		Assert.Equal("控", Pos(10));
		btn.OnClick(2);
		Assert.Equal("オーダーを変更しました。", Text("messageBody"));
		Assert.Equal(-1, Players().Rows[10]["pos"]);
	}

	/// <summary>Swapping two positions on the order screen tints each row by Common.isCheckPosition.</summary>
	[Theory]
	[InlineData(5, 8, false, false)] // catcher-only to pitcher, pitcher to catcher
	[InlineData(2, 6, true, false)]  // any infielder fits 2B; a 2B-only player not 1B
	[InlineData(7, 3, false, true)]  // right-only at left; any outfielder at right
	[InlineData(0, 9, true, false)]  // DH fits anyone; a pitcher in centre doesn't
	public void PositionSwapTintsUnfitPositions(int a, int b, bool fitA, bool fitB)
	{
		Load("Order");
		Tap(a + "position"); Tap(b + "position");
		Assert.Equal(fitA, Fit(a));
		Assert.Equal(fitB, Fit(b));
		for (int i = 0; i < 12; i++) if (i != a && i != b) Assert.True(Fit(i));
	}

	/// <summary>GameOrderBtn 2 (checkGameOrder): under nine players goes straight to a forfeit game; otherwise
	/// nine in the line-up, then fit positions, are needed.</summary>
	[Theory]
	[InlineData("UPDATE player SET ready = 1 WHERE seq <= 8", true, "Game")]
	[InlineData("UPDATE player SET ready = 1, game_pos = CASE WHEN seq > 8 THEN -1 ELSE game_pos END", false, "スタメンの人数が足りません。")]
	[InlineData("UPDATE player SET ready = 1, game_pos = CASE seq WHEN 1 THEN 1 WHEN 9 THEN 8 ELSE game_pos END", false, "confirm")]
	[InlineData("UPDATE player SET ready = 1", false, "Game")]
	public void CheckGameOrderNeedsNineFitPlayers(string seed, bool forfeit, string outcome)
	{
		Sql(seed);
		Load("GameOrder");
		Assert.Equal(forfeit ? "棄権" : "", Text("okBtn"));
		Assert.Equal(forfeit ? "人数が9人集まりませんでした。\n試合が成立しない為、棄権となります。" : null, Text("messageBody"));
		Get<GameOrderBtn>().OnClick(2);
		Wait(1);
		Assert.Equal(outcome, Engine.sceneName == "Game" ? "Game" : Shown("ComfirmWindow") ? "confirm" : Text("messageBody"));
	}

	[Fact]
	public void GiftNeedsPointsForEveryPlayerInTheLineUpAndIsPaidWhenTheGameStarts()
	{
		Sql("UPDATE player SET ready = 1");
		Sql("UPDATE player SET game_pos = -1 WHERE ID = 48012");
		PlayerPrefs.SetInt("presentType", 10);
		myPrefs.SetInt("stadiumPoint", 109);
		Load("GameOrder");
		Toggle gift = Get<Toggle>("presentTgl");
		gift.isOn = true;
		Get<GameOrderBtn>().valueChanged();
		Assert.False(gift.isOn);
		Assert.Equal("差入れするだけのスタジアムPがありません。", Text("messageBody"));
		myPrefs.SetInt("stadiumPoint", 110);
		Load("GameOrder");
		gift = Get<Toggle>("presentTgl");
		gift.isOn = true;
		Get<GameOrderBtn>().valueChanged();
		Wait(0.5f);
		Assert.Equal("0P", Text("StadiumPointText"));
		Assert.Equal(1, PlayerPrefs.GetInt("presentFlg", 0));
		Get<GameOrderBtn>().OnClick(2);
		Wait(1);
		Assert.Equal("Game", Engine.sceneName);
		Assert.Equal(0, myPrefs.GetInt("stadiumPoint", -1));
	}

	/// <summary>Retire's confirm button (confirmWindow): the first failing check picks error 1, 0 or 2.</summary>
	[Theory]
	[InlineData("", 0, "引退させる選手が選択されていません。")]
	[InlineData("8 9 10 11", 48012, "チームの人数が9人未満になるため、引退させることができません。")]
	[InlineData("11", 48012, "注目選手は引退させることができません。")]
	[InlineData("11", 48011, "confirm")]
	public void RetireConfirmChecksTheMarkedPlayers(string rows, int featured, string outcome)
	{
		Sql("UPDATE player SET attention = 1 WHERE ID = @p0", featured);
		Load("Retire");
		foreach (string row in rows.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)) Tap(row);
		Get<ScrollController>().confirmWindow();
		Assert.Equal(outcome, Shown("errorWindow") ? Text("errorText") : Shown("confirmWindow") ? "confirm" : null);
	}
}
