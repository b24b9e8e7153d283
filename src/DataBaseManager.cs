/*
 * Wraps SQLite access for four database files. Every public method goes through executeQuery or
 * executeBatch, which open a fresh connection per call, bind values through command as @p0, @p1
 * and so on, and close it when done. open first builds a missing database from the matching
 * StreamingAssets script. Reads pass through fill, which copies rows into a DataTable with 64-bit
 * integers narrowed to Int32. Writes always run inside a transaction, and scout rows are stored
 * encrypted column by column, then decrypted when joinScoutPlayer moves them into the player
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// SQLite のデータ層. player.db / enemy.db / team.db / league.db を persistentDataPath に置き,
/// 無ければ StreamingAssets の同名 .sql から作る. 整数列は Int32 で返す.
/// </summary>
public static class DataBaseManager
{
	/// <summary>自チームのチーム番号</summary>
	private const int MY_TEAM = 48;

	/// <summary>スカウト候補の暗号化する列 (鍵は列名の小文字)</summary>
	private static readonly string[] scoutColumns = {
		"ID", "age", "state", "hand", "bat", "utility", "run", "arm", "coop", "attend", "seq", "pType",
		"speed", "control", "break", "bType", "contact", "power", "defense", "throw"
	};

	//---共通

	/// <summary>SELECT を実行して結果を返す. 値は @p0, @p1 ... に入る.</summary>
	public static DataTable executeQuery(string db, string sql, params object[] values)
	{
		// DbException failures from opening, running or reading are rethrown as the global
		// SqliteException with only the message; other exception types pass through unchanged.
		try {
			using (SqliteConnection con = open(db))
			using (SqliteCommand cmd = command(con, sql, values))
			using (SqliteDataReader reader = cmd.ExecuteReader()) {
				// fill reads every row before the reader, command and connection are disposed, so
				// the returned table stays usable after the connection closes.
				return fill(reader);
			}
		} catch (DbException e) {
			throw new global::SqliteException(e.Message);
		}
	}

	/// <summary>更新系 SQL を実行する. 値は @p0, @p1 ... に入る.</summary>
	public static void executeNonQuery(string db, string sql, params object[] values)
	{
		// A single statement is sent as a one-row batch, so it also runs inside a transaction and
		// shares the error handling of executeBatch.
		executeBatch(db, sql, new List<object[]> { values });
	}

	/// <summary>同じ SQL を行ごとの値で1トランザクション内に実行する</summary>
	private static void executeBatch(string db, string sql, List<object[]> rows)
	{
		try {
			using (SqliteConnection con = open(db))
			using (SqliteTransaction tr = con.BeginTransaction()) {
				// Each row gets its own command with the same SQL; if any row fails, Commit is
				// never reached and disposing the uncommitted transaction discards the earlier
				// rows too.
				foreach (object[] values in rows) {
					using (SqliteCommand cmd = command(con, sql, values)) {
						cmd.ExecuteNonQuery();
					}
				}
				tr.Commit();
			}
		} catch (DbException e) {
			throw new global::SqliteException(e.Message);
		}
	}

	/// <summary>DB を開く. ファイルが無ければ StreamingAssets/db.sql で作る.</summary>
	private static SqliteConnection open(string db)
	{
		// Each database is its own file under persistentDataPath, e.g. db "team" opens team.db.
		string path = Path.Combine(Application.persistentDataPath, db + ".db");
		// Existence is checked before Open, because opening a missing SQLite file creates an empty
		// one.
		bool create = !File.Exists(path);
		SqliteConnection con = new SqliteConnection("Data Source=" + path + ";Version=3;");
		con.Open();
		if (create) {
			try {
				// The whole .sql script runs as one command inside one transaction; null values
				// skip parameter binding.
				using (SqliteTransaction tr = con.BeginTransaction())
				using (SqliteCommand cmd = command(con, File.ReadAllText(Path.Combine(Application.streamingAssetsPath, db + ".sql")), null)) {
					cmd.ExecuteNonQuery();
					tr.Commit();
				}
			} catch {
				// The half-built file is removed so the next open runs the creation script again
				// instead of finding an incomplete database.
				con.Dispose();
				File.Delete(path);
				throw;
			}
		}
		return con;
	}

	private static SqliteCommand command(SqliteConnection con, string sql, object[] values)
	{
		SqliteCommand cmd = con.CreateCommand();
		cmd.CommandText = sql;
		if (values != null) {
			for (int i = 0; i < values.Length; i++) {
				// Names follow array position, so values[0] binds @p0; null is bound as
				// DBNull.Value so it reaches SQL as NULL.
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			}
		}
		return cmd;
	}

	/// <summary>結果を DataTable にする. 整数は Int32, 実数は double, 文字列はそのまま.</summary>
	private static DataTable fill(SqliteDataReader reader)
	{
		DataTable table = new DataTable();
		Type[] types = new Type[reader.FieldCount];
		// A column whose declared type comes back as object is typed later from its first non-null
		// value.
		for (int i = 0; i < types.Length; i++) types[i] = reader.GetFieldType(i);
		List<object[]> rows = new List<object[]>();
		while (reader.Read()) {
			object[] values = new object[types.Length];
			reader.GetValues(values);
			for (int i = 0; i < values.Length; i++) {
				// Narrowing lets callers cast cells straight to int, as selectTeamRanking does; a
				// value outside the Int32 range makes Convert.ToInt32 throw.
				if (values[i] is long) values[i] = Convert.ToInt32(values[i]);
				// Because the narrowing runs first, an integer column typed this way becomes
				// Int32; a column that is NULL in every row stays typed object.
				if (types[i] == typeof(object) && !(values[i] is DBNull)) types[i] = values[i].GetType();
			}
			rows.Add(values);
		}
		for (int i = 0; i < types.Length; i++) {
			// Columns are added only after all rows are read, because object-typed columns only
			// settle once a non-null value is seen; long columns are declared as int to match the
			// narrowed cells.
			table.Columns.Add(reader.GetName(i), types[i] == typeof(long) ? typeof(int) : types[i]);
		}
		foreach (object[] values in rows) table.Rows.Add(values);
		return table;
	}

	//---自チームの選手 (player.db)

	/// <summary>選手を全件削除 (スカウト候補も消す)</summary>
	public static void deleteAllPlayer()
	{
		executeNonQuery("player", "DELETE FROM player");
		executeNonQuery("player", "DELETE FROM scout");
	}

	/// <summary>開始時の選手を登録</summary>
	public static void initPlayerSet()
	{
		// INSERT ... SELECT * copies master rows by column position, so player and player_master
		// need the same column order; the other init methods rely on the same rule.
		executeNonQuery("player", "INSERT INTO player SELECT * FROM player_master");
	}

	/// <summary>全選手 (seq 順)</summary>
	public static DataTable selectPlayer()
	{
		return executeQuery("player", "SELECT * FROM player ORDER BY seq");
	}

	/// <summary>参加する選手 (ready 1, game_seq 順)</summary>
	public static DataTable selectJoinPlayer()
	{
		return executeQuery("player", "SELECT * FROM player WHERE ready = 1 ORDER BY game_seq");
	}

	/// <summary>打順と守備位置 (seq, pos) を保存</summary>
	public static void updOrderPlayer(DataTable player)
	{
		// Every row of the given table is written in one transaction, so a failure leaves the
		// whole order unchanged.
		updRows("UPDATE player SET seq = @p0, pos = @p1 WHERE ID = @p2", player, "seq", "pos");
	}

	/// <summary>試合の打順と守備位置 (game_seq, game_pos) を保存</summary>
	public static void updGameOrder(DataTable player)
	{
		updRows("UPDATE player SET game_seq = @p0, game_pos = @p1 WHERE ID = @p2", player, "game_seq", "game_pos");
	}

	private static void updRows(string sql, DataTable player, string seq, string pos)
	{
		List<object[]> rows = new List<object[]>();
		foreach (DataRow row in player.Rows) {
			// Values are ordered to match @p0, @p1 and @p2 in the SQL passed in: order value,
			// position value, then ID.
			rows.Add(new object[] { row[seq], row[pos], row["ID"] });
		}
		executeBatch("player", sql, rows);
	}

	/// <summary>試合の打順と守備位置を通常のオーダーに戻す</summary>
	public static void updDefaultOrder()
	{
		// Copies each player's regular seq and pos into the game columns, discarding any game-only
		// order.
		executeNonQuery("player", "UPDATE player SET game_seq = seq, game_pos = pos");
	}

	public static void updPlayerReady(string id, int ready)
	{
		// ready 1 is what selectJoinPlayer filters on and 3 is what deleteRetirePlayer removes.
		executeNonQuery("player", "UPDATE player SET ready = @p0 WHERE ID = @p1", ready, id);
	}

	/// <summary>退団 (ready 3) の選手を削除</summary>
	public static void deleteRetirePlayer()
	{
		executeNonQuery("player", "DELETE FROM player WHERE ready = 3");
	}

	/// <summary>やる気を加算</summary>
	public static void updPlayerAttend(string id, int add)
	{
		// The addition happens in SQL, so a negative add lowers the value, and no bounds are
		// applied; updPlayerCoop works the same way.
		executeNonQuery("player", "UPDATE player SET attend = attend + @p0 WHERE ID = @p1", add, id);
	}

	public static void updPlayerState(string id, int state)
	{
		executeNonQuery("player", "UPDATE player SET state = @p0 WHERE ID = @p1", state, id);
	}

	/// <summary>協調性を加算</summary>
	public static void updPlayerCoop(string id, int add)
	{
		executeNonQuery("player", "UPDATE player SET coop = coop + @p0 WHERE ID = @p1", add, id);
	}

	public static void updPlayerUtility(string id, int utility)
	{
		executeNonQuery("player", "UPDATE player SET utility = @p0 WHERE ID = @p1", utility, id);
	}

	public static void updPlayerName(string id, string name)
	{
		executeNonQuery("player", "UPDATE player SET name = @p0 WHERE ID = @p1", name, id);
	}

	/// <summary>注目選手フラグ (id が null なら何もしない)</summary>
	public static void updPlayerAttention(string id, int flg)
	{
		executeNonQuery("player", "UPDATE player SET attention = @p0 WHERE ID = @p1", flg, id);
	}

	public static void updPlayerPtype(string id, int pType)
	{
		executeNonQuery("player", "UPDATE player SET pType = @p0 WHERE ID = @p1", pType, id);
	}

	public static void updPlayerBtype(string id, int bType)
	{
		executeNonQuery("player", "UPDATE player SET bType = @p0 WHERE ID = @p1", bType, id);
	}

	//---チェックサム (合計値. 暗号文は各表の sec 列)

	/// <summary>選手の能力合計 (ID, checkSum; seq 順)</summary>
	public static DataTable selectPlayerAbilityTotal()
	{
		// checkSum is the plain sum of eleven ability columns per player; the matching sec value
		// is written separately through updPlayerAbilityTotal.
		return executeQuery("player", "SELECT ID, run + arm + coop + attend + speed + control + break + contact + power + defense + throw AS checkSum FROM player ORDER BY seq");
	}

	public static void updPlayerAbilityTotal(string id, string sec)
	{
		executeNonQuery("player", "UPDATE player SET sec = @p0 WHERE ID = @p1", sec, id);
	}

	/// <summary>レジェンドの合計 (no, checkSum)</summary>
	public static DataTable selectLegendTotal()
	{
		// no is part of the sum, e.g. no 3, rank 2, dispFlg 1 gives 6.
		return executeQuery("player", "SELECT no, no + rank + dispFlg AS checkSum FROM legend ORDER BY no");
	}

	public static void updLegendTotal(int no, string sec)
	{
		executeNonQuery("player", "UPDATE legend SET sec = @p0 WHERE no = @p1", sec, no);
	}

	/// <summary>ミッションの合計 (no, id, checkSum)</summary>
	public static DataTable selectMissionTotal()
	{
		// e.g. kind 1, id 2, point 10, comp 0 gives 13.
		return executeQuery("player", "SELECT no, id, kind + id + point + comp AS checkSum FROM mission ORDER BY no");
	}

	public static void updMissionTotal(int no, string sec)
	{
		executeNonQuery("player", "UPDATE mission SET sec = @p0 WHERE no = @p1", sec, no);
	}

	/// <summary>チームの合計 (no, checkSum)</summary>
	public static DataTable selectTeamTotal()
	{
		// e.g. win 5, lose 3, draw 1, point 16 gives 25.
		return executeQuery("team", "SELECT no, win + lose + draw + point AS checkSum FROM team ORDER BY no");
	}

	public static void updTeamTotal(int no, string sec)
	{
		executeNonQuery("team", "UPDATE team SET sec = @p0 WHERE no = @p1", sec, no);
	}

	//---スカウト (player.db の scout)

	/// <summary>スカウト候補 (slot 順). name 以外は暗号文.</summary>
	public static DataTable selectScoutPlayer()
	{
		return executeQuery("player", "SELECT * FROM scout ORDER BY slot");
	}

	/// <summary>スカウト候補を1人登録 (name 以外は列名の小文字を鍵に暗号化)</summary>
	public static void createScoutPlayer(string ID, int slot, string name, int age, int state, int hand, int bat,
		int utility, int run, int arm, int coop, int attend, int seq, int pType, int speed, int control, int breaks,
		int bType, int contact, int power, int defense, int throws)
	{
		// plain must list values in exactly the order of scoutColumns, since index i pairs each
		// value with its column name and key; slot and name are appended unencrypted after them.
		object[] plain = { ID, age, state, hand, bat, utility, run, arm, coop, attend, seq, pType,
			speed, control, breaks, bType, contact, power, defense, throws };
		object[] values = new object[plain.Length + 2];
		for (int i = 0; i < plain.Length; i++) {
			// Every value, numbers included, is encrypted as its string form.
			values[i] = AES.EncryptRJ256(plain[i].ToString(), scoutColumns[i].ToLower());
		}
		values[plain.Length] = slot;
		values[plain.Length + 1] = name;
		// Column list and placeholders come from the same counts: 20 encrypted columns plus slot
		// and name give @p0 to @p21.
		executeNonQuery("player", "INSERT INTO scout (" + string.Join(", ", scoutColumns) + ", slot, name) VALUES (" + parameters(values.Length) + ")", values);
	}

	private static string parameters(int count)
	{
		string[] names = new string[count];
		for (int i = 0; i < count; i++) names[i] = "@p" + i;
		return string.Join(", ", names);
	}

	/// <summary>スカウト候補を削除 (-1 全件, それ以外はその slot 以外)</summary>
	public static void deleteScoutPlayer(int slot)
	{
		if (slot == -1) {
			executeNonQuery("player", "DELETE FROM scout");
		} else {
			executeNonQuery("player", "DELETE FROM scout WHERE slot <> @p0", slot);
		}
	}

	/// <summary>残っているスカウト候補を復号して選手に加え, 候補を消す (1件残ると Scout は「スカウト中」で発掘を止める)</summary>
	public static void joinScoutPlayer()
	{
		List<object[]> rows = new List<object[]>();
		foreach (DataRow row in selectScoutPlayer().Rows) {
			object[] values = new object[scoutColumns.Length + 1];
			for (int i = 0; i < scoutColumns.Length; i++) {
				// Each cell is decrypted with the same key used in createScoutPlayer and parsed as
				// int, so ID too must hold numeric text or int.Parse throws.
				values[i] = int.Parse(AES.DecryptRJ256(row[scoutColumns[i]].ToString(), scoutColumns[i].ToLower()));
			}
			// name was stored in clear text and lands at index 20, bound as @p20.
			values[scoutColumns.Length] = row["name"];
			rows.Add(values);
		}
		// pos and game_pos start at 0, and game_seq reuses @p10, the decrypted seq, since seq sits
		// at index 10 of scoutColumns.
		executeBatch("player", "INSERT INTO player (" + string.Join(", ", scoutColumns) + ", name, pos, game_seq, game_pos) VALUES ("
			+ parameters(scoutColumns.Length + 1) + ", 0, @p10, 0)", rows);
		// Candidates are removed only after the batch insert commits; if the insert throws, they
		// remain.
		deleteScoutPlayer(-1);
	}

	/// <summary>名前リストの名前 (id 1..662)</summary>
	public static string getNewName(int id)
	{
		// Rows[0] throws when no name has that id.
		return executeQuery("player", "SELECT name FROM names WHERE id = @p0", id).Rows[0]["name"].ToString();
	}

	//---ミッション・レジェンド (player.db)

	public static void deleteMission()
	{
		executeNonQuery("player", "DELETE FROM mission");
	}

	public static void initMissionSet()
	{
		executeNonQuery("player", "INSERT INTO mission SELECT * FROM mission_master");
	}

	/// <summary>ミッション (kind, id) を達成にする (未達成のときだけ)</summary>
	public static void compMissionSimple(int kind, int id)
	{
		// The comp = 0 filter makes repeated calls no-ops once the mission is done.
		executeNonQuery("player", "UPDATE mission SET comp = 1 WHERE kind = @p0 AND id = @p1 AND comp = 0", kind, id);
	}

	/// <summary>ミッションの達成メッセージをマスターの内容に直す</summary>
	public static void changeMissionReward()
	{
		// The IN filter leaves missions with no master row untouched; without it the subquery
		// would set their message to NULL.
		executeNonQuery("player", "UPDATE mission SET message = (SELECT m.message FROM mission_master m WHERE m.no = mission.no) WHERE no IN (SELECT no FROM mission_master)");
	}

	public static void deleteLegend()
	{
		executeNonQuery("player", "DELETE FROM legend");
	}

	public static void initLegendSet()
	{
		executeNonQuery("player", "INSERT INTO legend SELECT * FROM legend_master");
	}

	/// <summary>レジェンド一覧 (no 順)</summary>
	public static DataTable selectLegend()
	{
		return executeQuery("player", "SELECT * FROM legend ORDER BY no");
	}

	//---相手チームの選手 (enemy.db)

	public static void deleteEnemy()
	{
		executeNonQuery("enemy", "DELETE FROM enemy");
	}

	public static void initEnemySet()
	{
		executeNonQuery("enemy", "INSERT INTO enemy SELECT * FROM enemy_master");
	}

	public static void updEnemyName(string id, string name)
	{
		// ID is bound as an integer, so the string id is parsed first; non-numeric text throws
		// FormatException.
		executeNonQuery("enemy", "UPDATE enemy SET name = @p0 WHERE ID = @p1", name, int.Parse(id));
	}

	/// <summary>相手チームの選手 (seq 順, player と同じ列)</summary>
	public static DataTable selectEnemyPlayer(int teamNo)
	{
		// Integer division by 1000 maps an ID to its team, e.g. ID 12005 belongs to team 12.
		return executeQuery("enemy", "SELECT * FROM enemy WHERE ID / 1000 = @p0 ORDER BY seq", teamNo);
	}

	//---チーム (team.db)

	public static void deleteTeam()
	{
		executeNonQuery("team", "DELETE FROM team");
	}

	public static void initTeamSet()
	{
		executeNonQuery("team", "INSERT INTO team SELECT * FROM team_master");
	}

	/// <summary>自チーム (rank は部内順位)</summary>
	public static DataRow selectMyTeam()
	{
		// Reads team_rank for its rank column; Rows[0] throws if no row has MY_TEAM.
		return executeQuery("team", "SELECT * FROM team_rank WHERE no = @p0", MY_TEAM).Rows[0];
	}

	public static void updTeamName(string name)
	{
		executeNonQuery("team", "UPDATE team SET name = @p0 WHERE no = @p1", name, MY_TEAM);
	}

	public static void updTeamIni(string ini)
	{
		executeNonQuery("team", "UPDATE team SET ini = @p0 WHERE no = @p1", ini, MY_TEAM);
	}

	/// <summary>その部の自チーム以外のチーム (no 順)</summary>
	public static DataTable selectTeams(int division)
	{
		return executeQuery("team", "SELECT * FROM team_rank WHERE division = @p0 AND no <> @p1 ORDER BY no", division, MY_TEAM);
	}

	/// <summary>チームの部内順位</summary>
	public static int selectTeamRanking(int division, int teamNo)
	{
		// The direct (int) cast works because fill narrowed the SQLite integer to Int32.
		return (int)executeQuery("team", "SELECT rank FROM team_rank WHERE division = @p0 AND no = @p1", division, teamNo).Rows[0]["rank"];
	}

	/// <summary>前回から部が変わったチーム (前の部, 前の順位の順)</summary>
	public static DataTable selectRankUpDownTeam()
	{
		return executeQuery("team", "SELECT last_division, division, no, last_rank, name FROM team WHERE division <> last_division ORDER BY last_division, last_rank");
	}

	/// <summary>今の部と順位を前回の結果として保存</summary>
	public static void updTeamLastResult()
	{
		// The correlated subquery copies each team's current rank from team_rank; since division
		// is copied at the same time, selectRankUpDownTeam finds nothing until divisions change
		// again.
		executeNonQuery("team", "UPDATE team SET last_division = division, last_rank = (SELECT r.rank FROM team_rank r WHERE r.no = team.no)");
	}

	/// <summary>大会の出場チームを初期化 (全チーム出場中)</summary>
	public static void initTournamentTeam()
	{
		executeNonQuery("team", "UPDATE team SET tournament = 1");
	}

	//---リーグ戦の得点 (league.db)

	public static void deleteLeague()
	{
		executeNonQuery("league", "DELETE FROM league");
	}

	public static void initLeagueSet()
	{
		executeNonQuery("league", "INSERT INTO league SELECT * FROM league_master");
	}

	/// <summary>得点表 (行0 自チーム, 行k+1 selectTeams の k 行目)</summary>
	public static DataTable selectLeague()
	{
		return executeQuery("league", "SELECT * FROM league ORDER BY no");
	}

	/// <summary>得点表の teamIdx 行目 (列 team{opponent}1 が相手 opponent との得点)</summary>
	public static DataTable selectGamePoint(int teamIdx, int opponent)
	{
		// Rows are matched by no = teamIdx + 1, so teamIdx 0 reads the row with no 1.
		return executeQuery("league", "SELECT * FROM league WHERE no = @p0", teamIdx + 1);
	}
}
