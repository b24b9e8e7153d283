/*
 * Checks the game's rule code against fixed expectations: the week calendar and its season turn,
 * league pairing, ability ranks, position digits, item point tables, encrypted scout rows and the
 * SQLite data layer. Each fact starts from the base class's fresh data folder and reset static
 * state, so what one test writes through myPrefs or the databases never reaches another. Most
 * facts start from the seeded master rows, change them with raw SQL through the helpers below, and
 * read the result back either through the game's own select calls or by counting and summing
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on: calendar, league pairing, ranks, positions, item points, scout rows, data layer.</summary>
public class RuleTests : PlayTest
{
	/// <summary>
	/// Column names of a scout row, in the same order as the value arrays in the scout test; each
	/// name, lowercased, is also the key that decrypts that column.
	/// </summary>
	static readonly string[] scoutCols = { "ID", "age", "state", "hand", "bat", "utility", "run", "arm", "coop", "attend", "seq",
		"pType", "speed", "control", "break", "bType", "contact", "power", "defense", "throw" };

	/// <summary>
	/// Runs a statement on the named database without reading rows; SQL errors surface as
	/// SqliteException, as the data-layer test shows.
	/// </summary>
	static void Sql(string db, string sql) { DataBaseManager.executeNonQuery(db, sql); }

	/// <summary>
	/// Reads the first column of the first row as an int, which suits COUNT and SUM queries.
	/// </summary>
	static int Int(string db, string sql) { return (int)DataBaseManager.executeQuery(db, sql).Rows[0][0]; }

	/// <summary>
	/// Advances the calendar from the given week and reports where it landed as month/week, read
	/// back from myPrefs because nextWeek writes the date there; skip takes the forfeit path.
	/// </summary>
	static string Next(int month, int week, bool skip)
	{
		Common.nextWeek(month, week, skip);
		return myPrefs.GetInt("month", 0) + "/" + myPrefs.GetInt("week", 0);
	}

	/// <summary>
	/// All weeks from 4/1 through 12/1 go into one list of "m/w=flags" strings, so a failing run
	/// shows every mismatched week at once; weeks not in the table expect 00110, which has only the
	/// trip and practice flags set.
	/// </summary>
	[Fact]
	public void ScheduleMarksEntryLeagueAndFreeWeeksOverASeason()
	{
		// [entry, league day, trip, practice, scout]: Main shows spring/tournament/fall/playoff entry by month,
		// greys trip and practice on league and playoff weeks, offers scouting only on 12/1 (the season turn).
		var special = new Dictionary<string, string> {
			{ "4/1", "11000" }, { "4/2", "02000" }, { "4/3", "03000" }, { "4/4", "04000" }, { "5/1", "05000" }, { "5/3", "10000" },
			{ "7/1", "10110" },
			{ "10/1", "11000" }, { "10/2", "02000" }, { "10/3", "03000" }, { "10/4", "04000" }, { "11/1", "05000" }, { "11/3", "10000" },
			{ "12/1", "00101" } };
		var expected = new List<string>();
		var actual = new List<string>();
		for (int m = 4; m <= 12; m++) {
			// December runs only its first week, since 12/1 is where the season turns; every other
			// month has four weeks.
			for (int w = 1; w <= (m == 12 ? 1 : 4); w++) {
				string at = m + "/" + w;
				expected.Add(at + "=" + (special.ContainsKey(at) ? special[at] : "00110"));
				// schedule returns one value per flag, and joining them gives the five-character
				// string; for 7/1 that is 1, 0, 1, 1, 0, written as 10110.
				actual.Add(at + "=" + string.Join("", SystemParameter.schedule(m, w)));
			}
		}
		Assert.Equal(expected, actual);
	}

	[Fact]
	public void NextWeekWritesTheDateSkipsTheRestOfAnEventAndTurnsTheSeason()
	{
		Assert.Equal("4/3", Next(4, 2, false));
		// Week 4 of June rolls over to the first week of the next month, 7/1.
		Assert.Equal("7/1", Next(6, 4, false));
		// forfeit (Setting.abstention): the rest of the league / tournament is skipped
		Assert.Equal("5/2", Next(4, 2, true));
		// Every team is marked as in the tournament first, so the count below shows that skipping
		// out of the tournament from 7/2 both lands on 8/2 and clears each mark.
		Sql("team", "UPDATE team SET tournament = 1");
		Assert.Equal("8/2", Next(7, 2, true));
		Assert.Equal(0, Int("team", "SELECT COUNT(*) FROM team WHERE tournament = 1"));
		// playoff week: the leader of the 8th division plays for promotion (Main: 勝てば昇格)
		Sql("team", "UPDATE team SET point = 3 WHERE no = 48");
		// With three points, team 48 leads; stepping from 5/2 to 5/3 must then write 1 to
		// rankUpDown, and the -1 default tells a missing key apart from a written 0.
		Assert.Equal("5/3", Next(5, 2, false));
		Assert.Equal(1, myPrefs.GetInt("rankUpDown", -1));
		// after scouting the season turns to 4/1: league table and records cleared, division synced
		Sql("league", "UPDATE league SET team21 = 3, team22 = 1 WHERE no = 1");
		Sql("team", "UPDATE team SET win = 4, division = 7 WHERE no = 48");
		Assert.Equal("4/1", Next(12, 1, false));
		Assert.Equal(0, Int("league", "SELECT COUNT(*) FROM league WHERE team21 >= 0"));
		Assert.Equal(0, Int("team", "SELECT SUM(win + point) FROM team"));
		// leagueRank comes out as the 7 that was written into team 48's division.
		Assert.Equal(7, myPrefs.GetInt("leagueRank", 0));
		Assert.Equal(0, myPrefs.GetInt("rankUpDown", -1));
		// After Engine.Reset the date is read back through PlayerPrefs, so this passes only if the
		// myPrefs writes made by nextWeek reached PlayerPrefs.
		Engine.Reset();
		Assert.Equal("4/1", PlayerPrefs.GetInt("month", 0) + "/" + PlayerPrefs.GetInt("week", 0));
	}

	[Fact]
	public void NextSeasonCountsUpChangesManagerAndSpeaksThroughTheTalkWindow()
	{
		// Main is loaded first so that a TalkWindow exists in the scene for nextSeason to speak
		// through.
		Load("Main");
		myPrefs.SetInt("season", 49);
		myPrefs.SetInt("nextManager", 2);
		// Season and career columns both get values, so the turn can be seen zeroing the season
		// counts while the career total is checked on its own.
		Sql("player", "UPDATE player SET ab = 10, hit = 3, p_win = 2, ab_career = 10");
		TalkWindow talk = Get<TalkWindow>();
		Common.nextSeason(talk);
		Assert.Equal(50, myPrefs.GetInt("season", 0));
		Assert.Equal(2, myPrefs.GetInt("myManager", 0));
		Assert.Equal(0, myPrefs.GetInt("nextManager", 0));
		Assert.Equal(1, myPrefs.GetInt("manager4", 0));
		Assert.True(Manager.seasonEndFlg);
		Assert.Equal(0, Int("player", "SELECT SUM(ab + hit + p_win) FROM player"));
		Assert.Equal(120, Int("player", "SELECT SUM(ab_career) FROM player"));
		var lines = new List<string>();
		// The window is stepped at most ten times, so a talk that never closes ends the loop
		// instead of hanging; each shown line is collected before next() moves on.
		for (int i = 0; i < 10 && Shown("TalkWindow"); i++) {
			lines.Add(Text("talkText"));
			talk.next();
		}
		Assert.False(Shown("TalkWindow"));
		Assert.Equal("シーズンお疲れさまでした！", lines[0]);
		Assert.Contains(lines, l => l.Contains(Common.getManagerName(2)));
		Assert.Contains(lines, l => l.Contains("第50季"));
	}

	[Fact]
	public void LeagueDaysPairEveryTwoOfTheSixTeamsOnce()
	{
		// Every division from 1 to 7 returns six teams, while 8 returns five; the pairing below
		// counts a sixth side, -1, as the player's own team, whose rival is slot 0.
		for (int d = 1; d <= 8; d++) Assert.Equal(d == 8 ? 5 : 6, DataBaseManager.selectTeams(d).Rows.Count);
		DataTable teams = DataBaseManager.selectTeams(8);
		Assert.Equal(6, DataBaseManager.selectLeague().Rows.Count);
		foreach (int month in new[] { 4, 10 }) {
			var pairs = new HashSet<string>();
			// Five league days per half season, the four weeks of April or October plus the first
			// week of the next month, with three games each, make 15 pairs: every pair of six
			// teams once, since 6 × 5 / 2 = 15.
			foreach (int[] day in new[] { new[] { month, 1 }, new[] { month, 2 }, new[] { month, 3 }, new[] { month, 4 }, new[] { month + 1, 1 } }) {
				// getLeagueNum returns an ordering of 0 to 4: slot 0 meets the player's team, and
				// slots 1-2 and 3-4 form the other two games.
				int[] n = Common.getLeagueNum(day[0], day[1]);
				Assert.Equal(new[] { 0, 1, 2, 3, 4 }, n.OrderBy(x => x));
				// Pairs are keyed smaller-first, so 2-3 and 3-2 count as one.
				foreach (int[] p in new[] { new[] { -1, n[0] }, new[] { n[1], n[2] }, new[] { n[3], n[4] } })
					pairs.Add(Math.Min(p[0], p[1]) + "-" + Math.Max(p[0], p[1]));
				// Both getLeagueEnemyTeam and getEnemyTeam must pick the same row that the
				// ordering names for that slot.
				for (int k = 0; k < 5; k++) Assert.Equal(teams.Rows[n[k]]["no"], Common.getLeagueEnemyTeam(teams, day[0], day[1], k)["no"]);
				Assert.Equal(teams.Rows[n[0]]["no"], Common.getEnemyTeam(day[0], day[1], 8)["no"]);
			}
			Assert.Equal(15, pairs.Count);
		}
	}

	[Fact]
	public void AbilityRankInvertsStatusWithRankAndKeepsItsBounds()
	{
		// The round trip is repeated twenty times for each rank and kind, which matters if
		// getStatusWithRank returns different values on each call.
		for (int kind = 0; kind <= 1; kind++)
			for (int r = 1; r <= 8; r++)
				for (int i = 0; i < 20; i++) Assert.Equal(r, Common.getAbilityRank(kind, Common.getStatusWithRank(kind, r)));
		// For kind 1, values up to 19 are rank 1 and values from 80 up are rank 8, with 100 still
		// rank 8; ranks 2 to 7 share 20..79 in bands of ten.
		Assert.Equal(new[] { 1, 1, 2, 7, 8, 8 }, new[] { 0, 19, 20, 79, 80, 100 }.Select(v => Common.getAbilityRank(1, v)));
		// Kind 0 is the same ladder shifted up by 70: below 90 is rank 1, 90..149 covers ranks 2
		// to 7, and 150 and above is rank 8.
		Assert.Equal(new[] { 1, 1, 2, 7, 8, 8 }, new[] { 70, 89, 90, 149, 150, 160 }.Select(v => Common.getAbilityRank(0, v)));
		Assert.Equal("GS", Common.getRankString(1) + Common.getRankString(8));
	}

	[Fact]
	public void PositionFitnessReadsTheUtilityDigits()
	{
		// getIntDigit counts from the right: digit 1 of 12345 is 5 and digit 5 is 1.
		Assert.Equal(new[] { 5, 4, 3, 2, 1 }, Enumerable.Range(1, 5).Select(d => Common.getIntDigit(12345, d)));
		Assert.True(Common.isCheckPosition(0, 10000) && Common.isCheckPosition(-1, 10000));
		// Each group reads one digit: position 1 reads the thousands, 2 the hundreds, 3 to 6 the
		// tens and 7 to 9 the units; each failing case sets every other digit, so only the group's
		// own digit counts.
		Assert.True(Common.isCheckPosition(1, 11000));
		Assert.False(Common.isCheckPosition(1, 10111));
		Assert.True(Common.isCheckPosition(2, 10100));
		Assert.False(Common.isCheckPosition(2, 11011));
		for (int p = 3; p <= 6; p++) {
			Assert.True(Common.isCheckPosition(p, 10010));
			Assert.False(Common.isCheckPosition(p, 11101));
		}
		for (int p = 7; p <= 9; p++) {
			Assert.True(Common.isCheckPosition(p, 10001));
			Assert.False(Common.isCheckPosition(p, 11110));
		}
		// A digit that holds a position number instead of 1 admits only that position: a tens
		// digit of 5 fits 5 but not 4, and a units digit of 8 fits 8 but not 7.
		Assert.True(Common.isCheckPosition(5, 10050));
		Assert.False(Common.isCheckPosition(4, 10050));
		Assert.True(Common.isCheckPosition(8, 10008));
		Assert.False(Common.isCheckPosition(7, 10008));
		// the starting line-up shows no red position (Order, GameOrder)
		foreach (DataRow row in DataBaseManager.selectPlayer().Rows)
			Assert.True(Common.isCheckPosition((int)row["pos"], (int)row["utility"]), row["name"] + " at " + row["pos"]);
	}

	[Fact]
	public void ItemPointsGrowWithLevelAndEveryLevelUpHasACost()
	{
		// exe lists the item points for levels 1 to 30, and they must rise at every level.
		int[] exe = SystemParameter.getPointExe();
		Assert.Equal(30, exe.Length);
		Assert.True(exe[0] > 0);
		for (int l = 1; l < 30; l++) Assert.True(exe[l] > exe[l - 1], "item points at level " + (l + 1));
		for (int type = 1; type <= 4; type++) {
			// need[l] is the cost at level l; index 0 is not checked, and from index 1 on the
			// costs must be positive and rising.
			int[] need = SystemParameter.getNeedItemPoint(type);
			Assert.True(need.Length >= 30);
			Assert.True(need[1] > 0);
			for (int l = 2; l < 30; l++) Assert.True(need[l] > need[l - 1], "type " + type + " cost at level " + l);
		}
		// LevelUpWindow asks with the current level: a new team (8th division) may take the first level-up,
		// higher levels ask for higher divisions, the last one for the 1st
		Assert.Equal(8, SystemParameter.getNeedLeagueRank(1));
		// Counting 1 as the highest division, no level asks for a lower division than the level
		// before it, so the requirement never loosens as the level rises.
		for (int l = 2; l < 30; l++) Assert.InRange(SystemParameter.getNeedLeagueRank(l), 1, SystemParameter.getNeedLeagueRank(l - 1));
		Assert.Equal(1, SystemParameter.getNeedLeagueRank(29));
	}

	[Fact]
	public void ScoutCandidatesAreStoredEncryptedAndTheKeptOneJoinsDecrypted()
	{
		var plain = new List<int[]>();
		for (int slot = 0; slot < 3; slot++) {
			// Twenty values in scoutCols order; ID, age and the last column differ by slot, so
			// rows that get mixed up show.
			int[] v = { 48013 + slot, 22 + slot, 3, 1, 2, 11010, 45, 52, 31, 60, 13, 12, 125, 47, 33, 21, 58, 41, 36, 64 + slot };
			plain.Add(v);
			DataBaseManager.createScoutPlayer(v[0].ToString(), slot, "候補" + slot, v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9],
				v[10], v[11], v[12], v[13], v[14], v[15], v[16], v[17], v[18], v[19]);
		}
		DataTable scout = DataBaseManager.selectScoutPlayer();
		Assert.Equal(3, scout.Rows.Count);
		for (int slot = 0; slot < 3; slot++) {
			DataRow row = scout.Rows[slot];
			Assert.Equal("候補" + slot, row["name"]);
			for (int c = 0; c < scoutCols.Length; c++) {
				string stored = row[scoutCols[c]].ToString();
				// Every stored column must differ from its plain number and must decrypt back to
				// it, with the lowercased column name as the key.
				Assert.NotEqual(plain[slot][c].ToString(), stored);
				Assert.Equal(plain[slot][c], int.Parse(AES.DecryptRJ256(stored, scoutCols[c].ToLower())));
			}
		}
		// Passing 1 keeps slot 1 and removes the other candidates, as the single remaining name
		// shows.
		DataBaseManager.deleteScoutPlayer(1);
		scout = DataBaseManager.selectScoutPlayer();
		Assert.Equal("候補1", scout.Rows.Cast<DataRow>().Single()["name"]);
		// a stored value that is no base64 fails alone: the shared key is whole again for the next ones
		Assert.Throws<FormatException>(() => AES.DecryptRJ256("not base64!", "utility"));
		// joinScoutPlayer moves the kept candidate into the player table decrypted, as the
		// thirteenth row, at position 0.
		DataBaseManager.joinScoutPlayer();
		DataTable player = DataBaseManager.selectPlayer();
		Assert.Equal(13, player.Rows.Count);
		DataRow joined = player.Rows[12];
		Assert.Equal("候補1", joined["name"]);
		for (int c = 0; c < scoutCols.Length; c++) Assert.Equal(plain[1][c], (int)joined[scoutCols[c]]);
		Assert.Equal(0, (int)joined["pos"]);
		// no candidate left, else the next season's Scout screen shows "scouting in progress" and locks excavation
		Assert.Empty(DataBaseManager.selectScoutPlayer().Rows);
	}

	[Fact]
	public void BadQueryRaisesSqliteExceptionAndReseedingRestoresTheMasterRows()
	{
		// Errors come through as SqliteException carrying SQLite's own message text.
		var e = Assert.Throws<SqliteException>(() => DataBaseManager.executeQuery("player", "SELECT * FROM nowhere"));
		Assert.Contains("no such table: nowhere", e.Message);
		e = Assert.Throws<SqliteException>(() => DataBaseManager.executeNonQuery("team", "UPDATE team SET nope = 1"));
		Assert.Contains("no such column: nope", e.Message);
		string[][] tables = { new[] { "player", "player" }, new[] { "player", "mission" }, new[] { "player", "legend" },
			new[] { "team", "team" }, new[] { "league", "league" }, new[] { "enemy", "enemy" } };
		// dump writes every row of the six master tables, ordered by the first column, into one
		// string, so a change anywhere fails a single comparison.
		Func<string> dump = () => string.Join("\n", tables.Select(t => string.Join("|", DataBaseManager.executeQuery(t[0], "SELECT * FROM " + t[1] + " ORDER BY 1")
			.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)))));
		string master = dump();
		Sql("player", "UPDATE player SET name = 'x', ready = 3");
		Sql("player", "DELETE FROM player WHERE ID = 48012");
		Sql("player", "UPDATE mission SET comp = 2");
		Sql("player", "UPDATE legend SET dispFlg = 2");
		Sql("team", "UPDATE team SET division = 1, win = 9");
		Sql("league", "UPDATE league SET team11 = 3");
		Sql("enemy", "DELETE FROM enemy WHERE ID = 1001");
		// A scout row is added as well; the scout table is not part of dump, so the check at the
		// end confirms on its own that the reseed empties it.
		DataBaseManager.createScoutPlayer("48013", 0, "候補", 20, 0, 0, 0, 10001, 30, 30, 30, 30, 13, 10, 80, 15, 15, 20, 30, 30, 30, 30);
		Assert.NotEqual(master, dump());
		// Each table is emptied and then seeded again, pair by pair, and the result must match the
		// first dump exactly.
		DataBaseManager.deleteAllPlayer();
		DataBaseManager.initPlayerSet();
		DataBaseManager.deleteTeam();
		DataBaseManager.initTeamSet();
		DataBaseManager.deleteLeague();
		DataBaseManager.initLeagueSet();
		DataBaseManager.deleteMission();
		DataBaseManager.initMissionSet();
		DataBaseManager.deleteLegend();
		DataBaseManager.initLegendSet();
		DataBaseManager.deleteEnemy();
		DataBaseManager.initEnemySet();
		Assert.Equal(master, dump());
		Assert.Empty(DataBaseManager.selectScoutPlayer().Rows);
	}

	[Fact]
	public void SpanSinceASavedTimeCountsMissingAsLongAgo()
	{
		// An empty saved time counts as at least 20 × 21 seconds ago.
		Assert.True(Common.getSpan("") >= 20 * 21);
		// A stamp from five minutes ago, written with DateTime.ToString, is parsed back; the range
		// allows for the fractions of a second the default format drops and for the test's own
		// running time.
		Assert.InRange(Common.getSpan(DateTime.Now.AddSeconds(-300).ToString()), 299, 302);
		// A saved time in the future yields 0 rather than a negative span.
		Assert.Equal(0, Common.getSpan(DateTime.Now.AddHours(1).ToString()));
	}

	[Fact]
	public void TeamStatusRanksFollowThePlayersAndAreNullForNoPlayers()
	{
		// WHERE 0 yields a table with the player columns but no rows, for which the summary is
		// null.
		Assert.Null(Common.calcSummaryTeamStatus(DataBaseManager.executeQuery("player", "SELECT * FROM player WHERE 0")));
		int[] start = Common.calcSummaryTeamStatus(DataBaseManager.selectPlayer());
		Assert.Equal(5, start.Length);
		Assert.All(start, r => Assert.InRange(r, 1, 7));
		// Speed at 160 and every other ability at 100 are past the rank 8 bounds checked above,
		// 150 and 80, so all five summary ranks become 8.
		Sql("player", "UPDATE player SET speed = 160, control = 100, break = 100, contact = 100, power = 100, defense = 100, "
			+ "throw = 100, run = 100, coop = 100");
		Assert.Equal(new[] { 8, 8, 8, 8, 8 }, Common.calcSummaryTeamStatus(DataBaseManager.selectPlayer()));
	}
}
