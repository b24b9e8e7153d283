/// <summary>
/// ゲームの決まり (日程, アイテムのポイント, レベルアップの条件).
/// 日程: 1か月4週, 4月1週から12月1週まで. 春季リーグ 4/1-5/1, 秋季リーグ 10/1-11/1 (各5節, 1節目がエントリー),
/// 入れ替え戦 5/3・11/3, 夏の大会 7/1-8/1 (5回戦, 7/1 がエントリー), 12/1 スカウト.
/// </summary>
public static class SystemParameter
{
	/// <summary>1レベルごとの1アイテムで得るポイント (添字 = レベル - 1)</summary>
	private static readonly int[] pointExe = {
		2, 3, 4, 5, 6, 7, 8, 10, 12, 14, 16, 18, 20, 22, 25,
		28, 31, 34, 38, 42, 46, 50, 55, 60, 65, 70, 76, 82, 90, 100
	};

	/// <summary>
	/// その週の予定. [0] エントリー週 (リーグ1節目・夏の大会1回戦・入れ替え戦), [1] リーグの節 1..5 (0 はリーグ外),
	/// [2] 慰安旅行できる, [3] 練習試合できる, [4] スカウトできる. 1 = 該当.
	/// </summary>
	public static int[] schedule(int month, int week)
	{
		int[] s = new int[5];
		if (month < 4 || month > 12 || week < 1 || week > 4 || (month == 12 && week > 1)) return s;
		int league = (month == 4 || month == 10) ? week : ((month == 5 || month == 11) && week == 1 ? 5 : 0);
		bool playoff = (month == 5 || month == 11) && week == 3;
		s[0] = league == 1 || playoff || (month == 7 && week == 1) ? 1 : 0;
		s[1] = league;
		s[2] = league == 0 && !playoff ? 1 : 0;
		s[3] = league == 0 && !playoff && month != 12 ? 1 : 0;
		s[4] = month == 12 ? 1 : 0;
		return s;
	}

	/// <summary>アイテム1個で得るポイント (添字 = レベル - 1, レベル 1..30)</summary>
	public static int[] getPointExe()
	{
		return (int[])pointExe.Clone();
	}

	/// <summary>レベルアップに必要なポイント (添字 = 今のレベル). スタジアムは2倍.</summary>
	public static int[] getNeedItemPoint(int type)
	{
		int[] need = new int[pointExe.Length];
		for (int level = 1; level < need.Length; level++) {
			need[level] = pointExe[level - 1] * level * 3 * (type == 4 ? 2 : 1);
		}
		return need;
	}

	/// <summary>今のレベルから上げるのに必要な所属リーグ (1..8部, 数字が小さいほど上位, 4レベルごとに1部上)</summary>
	public static int getNeedLeagueRank(int level)
	{
		int rank = 8 - (level - 1) / 4;
		return rank < 1 ? 1 : (rank > 8 ? 8 : rank);
	}
}
