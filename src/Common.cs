/*
 * Holds the game's shared rules and queries. It turns ability values into ranks and back and
 * decodes the five-digit utility field into playable positions. It formats and sorts batting and
 * pitching records, sums up a team's strength and moves the calendar forward. Progress lives in
 * myPrefs keys and the team, player and mission tables, which it reaches through DataBaseManager,
 * with PlayerPrefs.Save called after its writes. nextWeek sets rankUpDown, which getEnemyTeam
 * later reads to choose the shunting opponent. Both changeOtherShunting and nextWeek can call
 * syncDivision, which copies the team's division into leagueRank and checks the promotion mission.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 各画面で使う共通の決まり. 能力ランクは 1 (G) .. 8 (S):
/// 能力値 0-19 が G, 以後10ごとに1つ上がり 80 以上が S. 球速は 80-89km/h が G, 以後10km/h ごと, 150 以上が S.
/// 守備適性 utility は5桁 (万の位は常に1, 千=投手, 百=捕手, 十=内野 1全部 3..6その位置, 一=外野 1全部 7..9その位置).
/// </summary>
public static class Common
{
	/// <summary>
	/// The team no of the player's own team in the team queries below.
	/// </summary>
	private const int MY_TEAM = 48;
	/// <summary>
	/// Indexed by rank - 1, so rank 1 shows G and rank 8 shows S.
	/// </summary>
	private const string RANKS = "GFEDCBAS";
	/// <summary>
	/// Indexed by position number 0..9, and POSITION_NAMES uses the same indexes.
	/// </summary>
	private static readonly string[] POSITIONS = { "DH", "投", "捕", "一", "二", "三", "遊", "左", "中", "右" };
	private static readonly string[] POSITION_NAMES = { "DH", "投手", "捕手", "一塁", "二塁", "三塁", "遊撃", "左翼", "中堅", "右翼" };
	/// <summary>
	/// Indexed by manager number - 1.
	/// </summary>
	private static readonly string[] MANAGERS = { "草野みなみ", "一条彩音", "桐谷玲", "宮本小夏" };
	/// <summary>
	/// Keeps one Sprite per name, so repeated requests return the same instance.
	/// </summary>
	private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	private static int clamp(int value, int min, int max)
	{
		return value < min ? min : value > max ? max : value;
	}

	//---能力

	/// <summary>能力値のランク 1..8. kind 0 は球速, 1 はそれ以外.</summary>
	public static int getAbilityRank(int kind, int value)
	{
		// For speed, 125 gives (125 - 70) / 10 = 5; for other abilities, 47 gives 4. Results are
		// clamped to 1..8, so a speed of 79 is still rank 1 and 200 is rank 8.
		return clamp(kind == 0 ? (value - 70) / 10 : value / 10, 1, 8);
	}

	/// <summary>ランクの範囲の能力値 (getAbilityRank の逆). kind 0 は球速.</summary>
	public static int getStatusWithRank(int kind, int rank)
	{
		// Picks a random value inside the rank's band: kind 1 and rank 5 give 50..59, because
		// Random.Range excludes 10. Rank 1 yields 10..19 and never 0..9, though both count as rank
		// 1.
		return (kind == 0 ? 70 : 0) + clamp(rank, 1, 8) * 10 + Random.Range(0, 10);
	}

	/// <summary>ランクの表示 (1 G .. 8 S)</summary>
	public static string getRankString(int rank)
	{
		// The rank is clamped, so 0 shows G and 9 shows S.
		return RANKS[clamp(rank, 1, 8) - 1].ToString();
	}

	/// <summary>
	/// 選手タイプによる能力の上限. idx 0 球速, 1 制球, 2 変化 (投手タイプ 10..15), 3 ミート, 4 パワー, 5 守備, 6 送球 (打者タイプ 20..25).
	/// </summary>
	public static int setPlayerLimit(int type, int idx, int value)
	{
		// N leaves that ability uncapped.
		const int N = 999;
		int[] limit;
		switch (type) {
		case 11: limit = new int[] { N, 49, 49 }; break;	//速球派
		case 13: limit = new int[] { 119, N, 59 }; break;	//技巧派
		case 14: limit = new int[] { 119, 59, N }; break;	//変化球派
		case 20: limit = new int[] { N, N, N, 69, 69, 69, 69 }; break;	//万能型
		case 22: limit = new int[] { N, N, N, N, 49, N, N }; break;	//巧打型
		case 23: limit = new int[] { N, N, N, 49, N, N, N }; break;	//強打型
		case 24: limit = new int[] { N, N, N, 49, 49, N, N }; break;	//守備型
		default: return value;
		}
		// Types with no table (10, 12, 15, 21, 25 and any other) pass the value through, and so do
		// indexes past the table's end. Example: type 11, idx 1 (control) and value 60 give 49.
		return idx < limit.Length && value > limit[idx] ? limit[idx] : value;
	}

	/// <summary>選手タイプ名 (投手 10..15, 打者 20..25)</summary>
	public static string getPlayerTypeName(int type)
	{
		switch (type) {
		case 10: return "－";
		case 11: return "速球派";
		case 12: return "エース";
		case 13: return "技巧派";
		case 14: return "変化球派";
		case 15: return "怪物";
		case 20: return "万能型";
		case 21: return "成長型";
		case 22: return "巧打型";
		case 23: return "強打型";
		case 24: return "守備型";
		case 25: return "天才型";
		default: return string.Empty;
		}
	}

	/// <summary>表示前に能力を上限に収める (球速 160km/h, それ以外 100). 行を書き換える.</summary>
	public static void getLimitArmStatus(DataRow row)
	{
		foreach (string col in new string[] { "speed", "run", "arm", "coop", "control", "break", "contact", "power", "defense", "throw" }) {
			int max = col == "speed" ? 160 : 100;
			// Convert.ToInt32 reads whatever numeric type the column holds. The row changes in
			// place, so the caller's table sees the capped values.
			if (System.Convert.ToInt32(row[col]) > max) row[col] = max;
		}
	}

	/// <summary>digit 桁目の数字 (1 = 一の位)</summary>
	public static int getIntDigit(int value, int digit)
	{
		// Example: value 11037 with digit 2 drops one digit to 1103 and returns 3.
		for (int i = 1; i < digit; i++) value /= 10;
		return value % 10;
	}

	/// <summary>守備位置の略称 (-1 控, 0 DH, 1 投 .. 9 右)</summary>
	public static string getPositionString(int pos)
	{
		if (pos == -1) return "控";
		return pos >= 0 && pos <= 9 ? POSITIONS[pos] : string.Empty;
	}

	/// <summary>守れる位置の一覧 (utility から)</summary>
	public static string getUtilityPosition(DataRow row)
	{
		// With utility 11037, the thousands digit 1 adds pitcher, the hundreds digit 0 skips
		// catcher, tens 3 adds first base and ones 7 adds left field, giving 投手・一塁・左翼. Tens digits
		// 0, 2 and 7..9 and ones digits 0 and 2..6 add nothing.
		int utility = System.Convert.ToInt32(row["utility"]);
		List<string> list = new List<string>();
		if (getIntDigit(utility, 4) == 1) list.Add("投手");
		if (getIntDigit(utility, 3) == 1) list.Add("捕手");
		int infield = getIntDigit(utility, 2);
		if (infield == 1) list.Add("内野");
		else if (infield >= 3 && infield <= 6) list.Add(POSITION_NAMES[infield]);
		int outfield = getIntDigit(utility, 1);
		if (outfield == 1) list.Add("外野");
		else if (outfield >= 7) list.Add(POSITION_NAMES[outfield]);
		return list.Count == 0 ? "DH" : string.Join("・", list.ToArray());
	}

	/// <summary>その位置を守れるか (DH・控えは常に true)</summary>
	public static bool isCheckPosition(int pos, int utility)
	{
		// Position 0 and the bench value -1 need no aptitude.
		if (pos <= 0) return true;
		if (pos == 1) return getIntDigit(utility, 4) == 1;
		if (pos == 2) return getIntDigit(utility, 3) == 1;
		// Infield positions 3..6 read the tens digit and outfield positions 7..9 read the ones
		// digit; a digit of 1 covers the whole group. Utility 11037 allows position 3 but not 4,
		// and any position above 9 is false.
		int digit = getIntDigit(utility, pos <= 6 ? 2 : 1);
		return pos <= 9 && (digit == 1 || digit == pos);
	}

	/// <summary>
	/// 打順 (game_seq) に収まっていない選手に, 空いている守備位置 (1..9) を適性のある順に割り当てた一覧 (行の順).
	/// 空きがなければ DH (0).
	/// </summary>
	public static List<int> selectFittestPos(DataTable player)
	{
		// A row whose game_seq lies in 1..row count is in the batting order, and its game_pos is
		// removed from the free list.
		int count = player.Rows.Count;
		List<int> free = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
		List<DataRow> rest = new List<DataRow>();
		foreach (DataRow row in player.Rows) {
			int seq = (int)row["game_seq"];
			if (seq >= 1 && seq <= count) free.Remove((int)row["game_pos"]);
			else rest.Add(row);
		}
		List<int> ret = new List<int>();
		foreach (DataRow row in rest) {
			int utility = (int)row["utility"];
			// Free positions are tried in ascending order. Find returns 0 when none fits, and 0 is
			// never in free, so the row takes the lowest free position instead. If 1..8 are taken,
			// a row that can only play left field still gets 9. Once free is empty, each remaining
			// row gets 0.
			int pos = free.Find(p => isCheckPosition(p, utility));
			if (pos == 0 && free.Count > 0) pos = free[0];
			free.Remove(pos);
			ret.Add(pos);
		}
		return ret;
	}

	/// <summary>投打 (0 右, 1 左, 2 両)</summary>
	public static string getHandBat(int value)
	{
		return value == 0 ? "右" : value == 1 ? "左" : value == 2 ? "両" : string.Empty;
	}

	//---画像 (名前付きの空の画像)

	private static Sprite getSprite(string name)
	{
		Sprite sprite;
		if (!sprites.TryGetValue(name, out sprite)) {
			sprite = new Sprite(name);
			sprites[name] = sprite;
		}
		return sprite;
	}

	/// <summary>選手の能力値のランク画像 (名前はランク G..S)</summary>
	public static Sprite getPlayerAbilitySprite(int value)
	{
		// Player abilities always use the non-speed scale: 64 gives rank 6, shown as B.
		return getSprite(getRankString(getAbilityRank(1, value)));
	}

	/// <summary>チーム能力のランク画像 (名前はランク G..S)</summary>
	public static Sprite getTeamAbilitySprite(int rank)
	{
		return getSprite(getRankString(rank));
	}

	/// <summary>マネージャー (1..4) の画像 (名前はマネージャー名)</summary>
	public static Sprite setManager(int manager)
	{
		return getSprite(getManagerName(manager));
	}

	//---マネージャー

	public static string getManagerName(int manager)
	{
		return manager >= 1 && manager <= 4 ? MANAGERS[manager - 1] : string.Empty;
	}

	/// <summary>マネージャーのひとこと. situation 2 スタメン, 3 オーダー設定, 6 スカウト, 7 メイン画面.</summary>
	public static string setManagerMessage(int manager, int situation)
	{
		// Situation picks the column and manager picks the row, so manager 3 with situation 6
		// returns messages[2][2]. Any other situation or manager gives an empty string.
		int idx = situation == 2 ? 0 : situation == 3 ? 1 : situation == 6 ? 2 : situation == 7 ? 3 : -1;
		if (idx < 0 || manager < 1 || manager > 4) return string.Empty;
		string[][] messages = {
			new string[] { "スタメンを決めて試合に臨もう！", "打順と守備位置を決めようね！赤い守備位置は要注意だよ。", "いい選手が見つかるといいね！", "今日もチームのためにがんばろう！" },
			new string[] { "スタメンを決めて試合に臨みましょう。", "打順と守備位置を整えておきましょうね。", "良いご縁がありますように。", "皆さんのお役に立てるように頑張ります。" },
			new string[] { "相手の情報も確認してから臨んでください。", "適性のある守備位置に就かせてあげてください。", "スカウトの交渉は任せてください。", "チームのサポートは任せてください。" },
			new string[] { "今日は勝てる気がするー。", "打順はなんとなくでいいんじゃないー？", "いい子が来る予感がするー。", "たくさん遊んでねー。" }
		};
		return messages[manager - 1][idx];
	}

	/// <summary>好感度 (0..1) の表示</summary>
	public static string getManagerLike(float like)
	{
		// Checked from the top down, so 0.85 shows 親友.
		if (like >= 1f) return "大好き";
		if (like >= 0.8f) return "親友";
		if (like >= 0.6f) return "信頼";
		if (like >= 0.4f) return "仲良し";
		if (like >= 0.2f) return "顔見知り";
		return "初対面";
	}

	/// <summary>マネージャーの力で出席を補正 (表の中だけ). 2: 全員 +10, 3: 出席上位9人を必ず来る値 (120) に.</summary>
	public static DataTable attendCorrection(DataTable player)
	{
		// An unset myManager counts as 1, which changes nothing. The rows of the passed table are
		// modified, and the same table is returned.
		int manager = myPrefs.GetInt("myManager", 1);
		if (manager == 2) {
			foreach (DataRow row in player.Rows) row["attend"] = (int)row["attend"] + 10;
		} else if (manager == 3) {
			// Rows are sorted by attend, highest first, and the first 9 are raised to at least
			// 120. Values already above 120 are kept.
			DataRow[] rows = player.Select(string.Empty, "attend DESC");
			for (int i = 0; i < rows.Length && i < 9; i++) rows[i]["attend"] = System.Math.Max((int)rows[i]["attend"], 120);
		}
		return player;
	}

	//---成績

	private static string rate(double value)
	{
		// A rate of 1 or more prints 1.000; otherwise the leading zero is dropped, so 1/3 prints
		// .333.
		return value >= 1 ? "1.000" : value.ToString(".000", CultureInfo.InvariantCulture);
	}

	private static int col(DataRow row, string name)
	{
		return System.Convert.ToInt32(row[name]);
	}

	/// <summary>勝率 (.000 形式)</summary>
	public static string getWinAVG(int win, int lose)
	{
		// A record with no decisions prints .000 instead of dividing by zero, and 7 wins with 3
		// losses print .700.
		return win + lose == 0 ? ".000" : rate((double)win / (win + lose));
	}

	private static string avg(DataRow row, string suffix)
	{
		int ab = col(row, "ab" + suffix);
		// No at-bats prints .000, and suffix picks the career or the season columns.
		return ab == 0 ? ".000" : rate((double)col(row, "hit" + suffix) / ab);
	}

	/// <summary>防御率 (7回制: 自責点 x 21 / アウト数). 投球回なしは -.--</summary>
	private static string era(DataRow row, string suffix)
	{
		int outs = col(row, "p_out" + suffix);
		// 21 outs make one 7-inning game, so 3 earned runs over 42 outs give 3 * 21 / 42 = 1.50.
		return outs == 0 ? "-.--" : (col(row, "p_er" + suffix) * 21.0 / outs).ToString("0.00", CultureInfo.InvariantCulture);
	}

	public static string getCareerAVG(DataRow row) { return avg(row, "_career"); }

	public static string getSeasonAVG(DataRow row) { return avg(row, string.Empty); }

	public static string getCareerERA(DataRow row) { return era(row, "_career"); }

	public static string getSeasonERA(DataRow row) { return era(row, string.Empty); }

	/// <summary>並べ替えの名前 (0..8)</summary>
	public static string getSortType(bool pitcher, int type)
	{
		string[] names = pitcher
			? new string[] { "防御率", "試合数", "勝ち", "負け", "勝率", "被安打", "被本塁打", "奪三振", "与四死球" }
			: new string[] { "打率", "打数", "安打", "2塁打", "3塁打", "本塁打", "盗塁", "打点", "三振" };
		return type >= 0 && type < names.Length ? names[type] : string.Empty;
	}

	/// <summary>選手を成績で並べる (防御率は小さい順, 他は大きい順, 同じなら打順)</summary>
	public static DataTable getSortPlayerWithKey(bool pitcher, bool career, int sortType)
	{
		string suffix = career ? "_career" : string.Empty;
		// Null entries mark computed keys: batting average at 0, and for pitchers ERA at 0 and win
		// rate at 4.
		string[] cols = pitcher
			? new string[] { null, "p_game", "p_win", "p_lose", null, "p_h", "p_hr", "p_k", "p_bb" }
			: new string[] { null, "ab", "hit", "double", "triple", "hr", "sb", "rbi", "so" };
		DataTable player = DataBaseManager.selectPlayer();
		// The helper column exists only in this freshly selected table and is dropped from the
		// sorted copy.
		player.Columns.Add("sortKey", typeof(double));
		foreach (DataRow row in player.Rows) {
			double key;
			// Players without data get keys that sort last: -1 for rates sorted high to low, and
			// double.MaxValue for ERA sorted low to high. An out-of-range sortType falls through
			// to ERA for pitchers and to batting average for batters.
			if (sortType > 0 && sortType < cols.Length && cols[sortType] != null) {
				key = col(row, cols[sortType] + suffix);
			} else if (pitcher && sortType == 4) {
				int games = col(row, "p_win" + suffix) + col(row, "p_lose" + suffix);
				key = games == 0 ? -1 : (double)col(row, "p_win" + suffix) / games;
			} else if (pitcher) {
				int outs = col(row, "p_out" + suffix);
				key = outs == 0 ? double.MaxValue : col(row, "p_er" + suffix) * 21.0 / outs;
			} else {
				int ab = col(row, "ab" + suffix);
				key = ab == 0 ? -1 : (double)col(row, "hit" + suffix) / ab;
			}
			row["sortKey"] = key;
		}
		// Only the pitcher ERA key sorts ascending, and ties fall back to seq ascending.
		bool ascending = pitcher && (sortType <= 0 || sortType >= cols.Length);
		player.DefaultView.Sort = "sortKey " + (ascending ? "ASC" : "DESC") + ", seq ASC";
		DataTable sorted = player.DefaultView.ToTable();
		sorted.Columns.Remove("sortKey");
		return sorted;
	}

	/// <summary>列で並べ替えた表 (desc false は昇順)</summary>
	public static DataTable sortDataTableWithKey(DataTable table, string column, bool desc)
	{
		// Brackets let the sort use column names that are keywords or contain spaces. The input
		// table's view keeps this sort, and a new sorted table is returned.
		table.DefaultView.Sort = "[" + column + "]" + (desc ? " DESC" : " ASC");
		return table.DefaultView.ToTable();
	}

	/// <summary>
	/// チーム能力のランク [投手, 打撃, 守備, 走塁, 連携]. 投手は先発 (pos 1) の 球速・制球・変化 の平均ランク,
	/// 他は出場選手 (pos 0 以上) の平均値のランク. 選手がいなければ null.
	/// </summary>
	public static int[] calcSummaryTeamStatus(DataTable player)
	{
		if (player == null || player.Rows.Count == 0) return null;
		// Rows with pos below 0 are left out, but if no row has pos 0 or more, all rows count.
		// With no pos 1 row, those rows also stand in for pitchers.
		DataRow[] fielders = player.Select("pos >= 0");
		if (fielders.Length == 0) fielders = player.Select();
		DataRow[] pitchers = player.Select("pos = 1");
		if (pitchers.Length == 0) pitchers = fielders;
		int pitch = 1;
		foreach (DataRow row in pitchers) {
			int sum = getAbilityRank(0, col(row, "speed")) + getAbilityRank(1, col(row, "control")) + getAbilityRank(1, col(row, "break"));
			// (sum + 1) / 3 rounds the mean of the three ranks: ranks 5, 6 and 4 give 16 / 3 = 5.
			// Using pitch as the lower bound keeps the highest result over all pitchers, starting
			// from 1.
			pitch = clamp((sum + 1) / 3, pitch, 8);
		}
		return new int[] { pitch, averageRank(fielders, "contact", "power"), averageRank(fielders, "defense", "throw"),
			averageRank(fielders, "run"), averageRank(fielders, "coop") };
	}

	private static int averageRank(DataRow[] rows, params string[] cols)
	{
		double sum = 0;
		foreach (DataRow row in rows) {
			foreach (string name in cols) sum += col(row, name);
		}
		// Averages every listed column over every row, rounds with Math.Round (ties to even), then
		// ranks the result. Contact 60 and power 47 on one row give 53.5, which rounds to 54 and
		// ranks 5. rows is not empty here, because calcSummaryTeamStatus falls back to all of its
		// rows.
		return getAbilityRank(1, (int)System.Math.Round(sum / (rows.Length * cols.Length)));
	}

	/// <summary>レジェンドの達成率 (dispFlg 2 の割合, %)</summary>
	public static int getLegendRate(DataTable legend)
	{
		// A truncated integer percentage: 7 of 30 give 700 / 30 = 23.
		return legend.Rows.Count == 0 ? 0 : legend.Select("dispFlg = 2").Length * 100 / legend.Rows.Count;
	}

	/// <summary>最高リーグ成績 (部と順位を (部-1)x6+順位 で保存, 49 は記録なし)</summary>
	public static string getLeague(int value)
	{
		if (value < 1 || value > 48) return "－";
		// Example: 14 gives division 13 / 6 + 1 = 3 and rank 13 % 6 + 1 = 2, shown as 3部 2位, while
		// 7 shows 2部優勝. Values outside 1..48, such as 49, show －.
		int division = (value - 1) / 6 + 1, rank = (value - 1) % 6 + 1;
		return division + "部" + (rank == 1 ? "優勝" : " " + rank + "位");
	}

	/// <summary>最高大会成績 (0 出場なし, 1 1回戦敗退 .. 5 準優勝, 6 優勝)</summary>
	public static string getTournament(int value)
	{
		string[] names = { "－", "1回戦敗退", "ベスト16", "ベスト8", "ベスト4", "準優勝", "優勝" };
		return value >= 0 && value < names.Length ? names[value] : "－";
	}

	//---ポイント・アイテム

	/// <summary>ポイントを保存 (1 ボール, 2 バット, 3 グローブ, 4 スタジアム)</summary>
	public static void savePoint(int type, int value)
	{
		string[] keys = { "ballPoint", "batPoint", "globePoint", "stadiumPoint" };
		// type is clamped, so 0 writes ballPoint and 5 writes stadiumPoint.
		myPrefs.SetInt(keys[clamp(type, 1, 4) - 1], value);
		PlayerPrefs.Save();
	}

	/// <summary>アイテムの種類 (名前 ball 1, bat 2, globe 3, それ以外 4)</summary>
	public static int getItemType(GameObject item)
	{
		string name = item.name;
		// Prefixes are checked in order, and any other name counts as 4.
		return name.StartsWith("ball") ? 1 : name.StartsWith("bat") ? 2 : name.StartsWith("globe") ? 3 : 4;
	}

	/// <summary>右から length 文字</summary>
	public static string SubstringRight(string value, int length)
	{
		return value.Length <= length ? value : value.Substring(value.Length - length);
	}

	/// <summary>保存した日時 (DateTime.ToString) からの経過秒. 空や読めない値は1日前とみなす.</summary>
	public static int getSpan(string savedTime)
	{
		System.DateTime time;
		// 86400 seconds is one day. Parsing uses the current culture, as DateTime.ToString does by
		// default.
		if (string.IsNullOrEmpty(savedTime) || !System.DateTime.TryParse(savedTime, out time)) return 86400;
		double span = (System.DateTime.Now - time).TotalSeconds;
		// A saved time in the future gives 0, and spans beyond int range are capped at
		// int.MaxValue.
		return span < 0 ? 0 : span > int.MaxValue ? int.MaxValue : (int)span;
	}

	/// <summary>チュートリアルを終えていなければ true</summary>
	public static bool isFirstRun()
	{
		// Reads PlayerPrefs directly rather than myPrefs, and only the value 1 counts as finished.
		return PlayerPrefs.GetInt("firstRun", 0) != 1;
	}

	/// <summary>ストアのレビューページを開く</summary>
	public static void review()
	{
		Application.OpenURL("http://app.example/kusayakyu2");
	}

	//---日程・対戦

	/// <summary>夏の大会の回戦 (1..5, 大会週でなければ 0)</summary>
	private static int tournamentRound(int month, int week)
	{
		// July weeks 1..4 are rounds 1..4, and August week 1 is round 5.
		if (month == 7 && week >= 1 && week <= 4) return week;
		return month == 8 && week == 1 ? 5 : 0;
	}

	/// <summary>自チームが夏の大会に勝ち残っているか</summary>
	private static bool isInTournament()
	{
		// The player's team row must exist, and a tournament value of 1 means the team is still in
		// the cup.
		return (int)DataBaseManager.executeQuery("team", "SELECT tournament FROM team WHERE no = @p0", MY_TEAM).Rows[0]["tournament"] == 1;
	}

	/// <summary>エントリー後の公式戦の週か (リーグ2節以降, 勝ち残っている大会の2回戦以降)</summary>
	public static bool isEntry(int month, int week)
	{
		int[] s = SystemParameter.schedule(month, week);
		// s is SystemParameter's schedule for the week. getNowStatus reads s[1] as the league
		// round, s[0] == 1 as the shunting week and s[4] == 1 as scouting. A shunting week returns
		// false before anything else is checked.
		if (s[0] == 1) return false;
		return s[1] > 0 || (tournamentRound(month, week) > 0 && isInTournament());
	}

	/// <summary>スカウトを終えたか (12月1週はスカウトでシーズンが終わる)</summary>
	public static bool isCheckScouting()
	{
		return Manager.scoutEndFlg;
	}

	/// <summary>今の状況 (例: 春季 第2節, 夏の大会 準決勝, 入れ替え戦)</summary>
	public static string getNowStatus(int month, int week)
	{
		int[] s = SystemParameter.schedule(month, week);
		int round = tournamentRound(month, week);
		// The checks run in this order, so a week that is both a league round and a cup week shows
		// the league.
		if (s[1] > 0) return (month <= 5 ? "春季" : "秋季") + " 第" + s[1] + "節";
		if (round > 0) return "夏の大会 " + new string[] { "1回戦", "2回戦", "準々決勝", "準決勝", "決勝" }[round - 1];
		if (s[0] == 1) return "入れ替え戦";
		if (s[4] == 1) return "スカウト";
		return "練習期間";
	}

	/// <summary>
	/// リーグの組み合わせ: 自チームの相手と他の2試合 ([0] が自チームの相手, [1] 対 [2], [3] 対 [4]).
	/// 値は selectTeams の行. 5節で6チームの総当たりになる.
	/// </summary>
	public static int[] getLeagueNum(int month, int week)
	{
		// r is the league round 1..5 turned into 0..4, so round 1 pairs the player with row 0, row
		// 1 with row 4 and row 2 with row 3. Each pair in round r sums to 2r mod 5. Over five
		// rounds every pair of rows meets exactly once, and each row meets the player once.
		int r = clamp(SystemParameter.schedule(month, week)[1], 1, 5) - 1;
		return new int[] { r, (r + 1) % 5, (r + 4) % 5, (r + 2) % 5, (r + 3) % 5 };
	}

	/// <summary>リーグの組み合わせの n 番目 (0..4) のチーム</summary>
	public static DataRow getLeagueEnemyTeam(DataTable teams, int month, int week, int n)
	{
		return teams.Rows[getLeagueNum(month, week)[n]];
	}

	/// <summary>
	/// その週の相手チーム (no, name, division, rank, win, lose, draw): リーグの節は組み合わせの相手,
	/// 入れ替え戦は相手の部の順位のチーム, 勝ち残っている大会は抽選, それ以外は同じ部から週ごとに.
	/// </summary>
	public static DataRow getEnemyTeam(int month, int week, int division)
	{
		DataTable teams = DataBaseManager.selectTeams(division);
		int[] s = SystemParameter.schedule(month, week);
		// A league week returns the round's opponent before the shunting and cup cases are looked
		// at.
		if (s[1] > 0) return getLeagueEnemyTeam(teams, month, week, 0);
		int upDown = myPrefs.GetInt("rankUpDown", 0);
		// A promotion match (1) faces the division above: its rank 6 team if the player finished
		// 1st, else its rank 5 team. A relegation match (2) faces the division below: its rank 1
		// team if the player finished 6th, else its rank 2 team. Division 4, rank 2 with upDown 1
		// meets division 3's rank 5. If no row matches, the later cases run.
		if (s[0] == 1 && tournamentRound(month, week) == 0 && upDown != 0) {
			int rank = DataBaseManager.selectTeamRanking(division, MY_TEAM);
			DataTable t = upDown == 1
				? DataBaseManager.executeQuery("team", "SELECT * FROM team_rank WHERE division = @p0 AND rank = @p1", division - 1, rank == 1 ? 6 : 5)
				: DataBaseManager.executeQuery("team", "SELECT * FROM team_rank WHERE division = @p0 AND rank = @p1", division + 1, rank == 6 ? 1 : 2);
			if (t.Rows.Count > 0) return t.Rows[0];
		}
		if (tournamentRound(month, week) > 0 && isInTournament()) {
			DataTable t = DataBaseManager.executeQuery("team", "SELECT * FROM team_rank WHERE tournament = 1 AND no <> @p0 ORDER BY no", MY_TEAM);
			if (t.Rows.Count > 0) {
				// The seed depends only on season, month and week, so repeated calls in one week
				// pick the same opponent. Season 3, July week 2 seeds 372.
				int seed = myPrefs.GetInt("season", 1) * 100 + month * 10 + week;
				return t.Rows[new System.Random(seed).Next(t.Rows.Count)];
			}
		}
		// Any other week cycles through the division's rows: September week 3 takes (36 + 3) %
		// count, which is row 4 when there are 5 rows.
		return teams.Rows[(month * 4 + week) % teams.Rows.Count];
	}

	/// <summary>相手チームの選手 (打順)</summary>
	public static DataTable getEnemyPlayer(int teamNo)
	{
		return DataBaseManager.selectEnemyPlayer(teamNo);
	}

	/// <summary>前の試合の状態を消す (出欠・先攻後攻・試合オーダー)</summary>
	public static void resetLastGame()
	{
		myPrefs.DeleteKey("initCalcFlg");
		myPrefs.DeleteKey("TopBot");
		PlayerPrefs.Save();
		// Rows with ready 3 keep their value, and every other player's ready becomes 0.
		DataBaseManager.executeNonQuery("player", "UPDATE player SET ready = 0 WHERE ready <> 3");
		DataBaseManager.updDefaultOrder();
	}

	/// <summary>
	/// 入れ替え戦 (league 部 rank 位 対 league2 部 rank2 位, 順位は updTeamLastResult で保存した前回の結果).
	/// 下の部のチームが勝てば部を入れ替える. lowerWin が false なら勝敗は抽選.
	/// </summary>
	public static void changeOtherShunting(bool lowerWin, int league, int rank, int league2, int rank2)
	{
		const string sql = "SELECT no FROM team WHERE last_division = @p0 AND last_rank = @p1";
		DataTable upper = DataBaseManager.executeQuery("team", sql, league, rank);
		DataTable lower = DataBaseManager.executeQuery("team", sql, league2, rank2);
		// Both teams must be found by their previous division and rank, or nothing changes.
		if (upper.Rows.Count == 0 || lower.Rows.Count == 0) return;
		// With lowerWin false, Random.Range(0, 2) returns 0 or 1, so the swap happens about half
		// the time.
		if (!lowerWin && Random.Range(0, 2) == 0) return;
		int upperNo = (int)upper.Rows[0]["no"], lowerNo = (int)lower.Rows[0]["no"];
		// The upper team moves to league2 and the lower team to league. syncDivision runs only
		// when the player's team is one of them.
		DataBaseManager.executeNonQuery("team", "UPDATE team SET division = @p0 WHERE no = @p1", league2, upperNo);
		DataBaseManager.executeNonQuery("team", "UPDATE team SET division = @p0 WHERE no = @p1", league, lowerNo);
		if (upperNo == MY_TEAM || lowerNo == MY_TEAM) syncDivision();
	}

	/// <summary>自チームの部を leagueRank に写す (5部以上でマネージャー2解放, 昇格ミッション)</summary>
	private static void syncDivision()
	{
		int division = (int)DataBaseManager.selectMyTeam()["division"];
		myPrefs.SetInt("leagueRank", division);
		// Division 5 or better sets manager2, and nothing here clears it if the team later drops.
		if (division <= 5) myPrefs.SetInt("manager2", 1);
		PlayerPrefs.Save();
		isCheckMission(3);
	}

	/// <summary>
	/// 次の週へ (month, week を保存). skip が true なら今の大会・リーグの残りを飛ばす.
	/// リーグ1節目に入るとリーグ表と成績を初期化, 入れ替え戦の週は rankUpDown (1 昇格戦, 2 降格戦) を決め,
	/// 夏の大会が終わると勝ち残りを消す.
	/// </summary>
	public static void nextWeek(int month, int week, bool skip)
	{
		// league and cup describe the starting week, so skip only runs past the kind of event the
		// player was in.
		bool league = SystemParameter.schedule(month, week)[1] > 0, cup = tournamentRound(month, week) > 0;
		do {
			// December jumps straight to April week 1 from any week, so January to March never
			// come up.
			if (month == 12) {
				month = 4;
				week = 1;
			} else if (++week > 4) {
				month++;
				week = 1;
			}
		} while (skip && ((league && SystemParameter.schedule(month, week)[1] > 0) || (cup && tournamentRound(month, week) > 0)));
		myPrefs.SetInt("month", month);
		myPrefs.SetInt("week", week);
		int[] s = SystemParameter.schedule(month, week);
		// Entering league round 1 clears and sets up the league again, zeroes every team's record
		// and copies the team's division into leagueRank.
		if (s[1] == 1) {
			DataBaseManager.deleteLeague();
			DataBaseManager.initLeagueSet();
			DataBaseManager.executeNonQuery("team", "UPDATE team SET win = 0, lose = 0, draw = 0, point = 0");
			syncDivision();
		}
		int upDown = 0;
		// A shunting week outside the cup sets rankUpDown from the team's rank: division 3 with
		// rank 6 gives 2. Division 1 never gets 1 and division 8 never gets 2, and any other week
		// resets the flag to 0.
		if (s[0] == 1 && s[1] == 0 && tournamentRound(month, week) == 0) {
			int division = myPrefs.GetInt("leagueRank", 8);
			int rank = DataBaseManager.selectTeamRanking(division, MY_TEAM);
			upDown = division > 1 && rank <= 2 ? 1 : division < 8 && rank >= 5 ? 2 : 0;
		}
		myPrefs.SetInt("rankUpDown", upDown);
		// August week 2 clears every team's cup flag.
		if (month == 8 && week == 2) DataBaseManager.executeNonQuery("team", "UPDATE team SET tournament = 0");
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 新しいシーズン: 季 +1, 予約したマネージャーに交代, 50季で宮本小夏を解放, 今季の大会成績と選手の今季成績を初期化,
	/// シーズン開始ボーナスを予約し, マネージャーが話す.
	/// </summary>
	public static void nextSeason(TalkWindow talkWindow)
	{
		int season = myPrefs.GetInt("season", 1) + 1;
		myPrefs.SetInt("season", season);
		List<string> lines = new List<string> { "シーズンお疲れさまでした！" };
		List<int> faces = new List<int> { 1 };
		// A reserved manager takes over even when it is already the current one, but only a real
		// change adds the greeting line.
		int next = myPrefs.GetInt("nextManager", 0);
		if (next != 0) {
			if (next != myPrefs.GetInt("myManager", 1)) {
				lines.Add("今季からマネージャーを務める" + getManagerName(next) + "です。よろしくお願いします！");
				faces.Add(1);
			}
			myPrefs.SetInt("myManager", next);
			myPrefs.DeleteKey("nextManager");
		}
		// manager4 is set only once, so later seasons add no line.
		if (season >= 50 && myPrefs.GetInt("manager4", 0) == 0) {
			myPrefs.SetInt("manager4", 1);
			lines.Add(getManagerName(4) + "がマネージャーになってくれるみたい！");
			faces.Add(1);
		}
		myPrefs.SetInt("thisTournament", 0);
		// lines and faces grow together and stay the same length, one face value per line.
		lines.Add("第" + season + "季のシーズンが始まります。");
		faces.Add(0);
		lines.Add("今季は" + myPrefs.GetInt("leagueRank", 8) + "部リーグで戦います。がんばろう！");
		faces.Add(1);
		Manager.seasonEndFlg = true;
		PlayerPrefs.Save();
		// Only the season columns are zeroed, and the _career columns are kept. [double] is
		// bracketed so it is read as a column name.
		DataBaseManager.executeNonQuery("player", "UPDATE player SET ab = 0, hit = 0, [double] = 0, triple = 0, hr = 0, sb = 0, rbi = 0, so = 0, "
			+ "p_game = 0, p_win = 0, p_lose = 0, p_out = 0, p_er = 0, p_h = 0, p_hr = 0, p_k = 0, p_bb = 0");
		talkWindow.SetText(lines, faces);
	}

	//---ミッション

	/// <summary>その種類のミッションの条件を確かめて達成にする (3 昇格, 7 レジェンド). 報酬待ちがあれば true.</summary>
	public static bool isCheckMission(int kind)
	{
		if (kind == 3) {
			int division = myPrefs.GetInt("leagueRank", 8);
			// Division 7 or better completes mission (3, 1), and division 1 also completes (3, 2).
			// Kind 7 works the same way with 1 and 10 legends whose dispFlg is 2.
			if (division <= 7) DataBaseManager.compMissionSimple(3, 1);
			if (division == 1) DataBaseManager.compMissionSimple(3, 2);
		} else if (kind == 7) {
			int count = DataBaseManager.selectLegend().Select("dispFlg = 2").Length;
			if (count >= 1) DataBaseManager.compMissionSimple(7, 1);
			if (count >= 10) DataBaseManager.compMissionSimple(7, 2);
		}
		// Whatever kind is passed, the result is whether any mission of that kind has comp 1.
		return (int)DataBaseManager.executeQuery("player", "SELECT COUNT(*) AS n FROM mission WHERE kind = @p0 AND comp = 1", kind).Rows[0]["n"] > 0;
	}

	/// <summary>報酬を受け取っていない達成ミッションがあるか</summary>
	public static bool isCheckMissionComp()
	{
		return (int)DataBaseManager.executeQuery("player", "SELECT COUNT(*) AS n FROM mission WHERE comp = 1").Rows[0]["n"] > 0;
	}
}
