-- enemy.db: 相手チームの選手. ID = チームno * 1000 + 連番 (01001 はチーム1の1人目), 列は player.db の player と同じ.
CREATE TABLE enemy (
	ID INTEGER PRIMARY KEY, name TEXT NOT NULL, age INTEGER NOT NULL, seq INTEGER NOT NULL,
	pos INTEGER NOT NULL DEFAULT -1, ready INTEGER NOT NULL DEFAULT 0, attention INTEGER NOT NULL DEFAULT 0,
	utility INTEGER NOT NULL, state INTEGER NOT NULL DEFAULT 0, hand INTEGER NOT NULL, bat INTEGER NOT NULL,
	attend INTEGER NOT NULL, coop INTEGER NOT NULL, no INTEGER NOT NULL DEFAULT 0,
	pType INTEGER NOT NULL, bType INTEGER NOT NULL, run INTEGER NOT NULL, arm INTEGER NOT NULL,
	speed INTEGER NOT NULL, control INTEGER NOT NULL, break INTEGER NOT NULL,
	contact INTEGER NOT NULL, power INTEGER NOT NULL, defense INTEGER NOT NULL, throw INTEGER NOT NULL,
	game_seq INTEGER NOT NULL DEFAULT -1, game_pos INTEGER NOT NULL DEFAULT -1, sec TEXT,
	ab INTEGER NOT NULL DEFAULT 0, hit INTEGER NOT NULL DEFAULT 0, double INTEGER NOT NULL DEFAULT 0,
	triple INTEGER NOT NULL DEFAULT 0, hr INTEGER NOT NULL DEFAULT 0, sb INTEGER NOT NULL DEFAULT 0,
	rbi INTEGER NOT NULL DEFAULT 0, so INTEGER NOT NULL DEFAULT 0,
	p_game INTEGER NOT NULL DEFAULT 0, p_win INTEGER NOT NULL DEFAULT 0, p_lose INTEGER NOT NULL DEFAULT 0,
	p_out INTEGER NOT NULL DEFAULT 0, p_er INTEGER NOT NULL DEFAULT 0, p_h INTEGER NOT NULL DEFAULT 0,
	p_hr INTEGER NOT NULL DEFAULT 0, p_k INTEGER NOT NULL DEFAULT 0, p_bb INTEGER NOT NULL DEFAULT 0,
	ab_career INTEGER NOT NULL DEFAULT 0, hit_career INTEGER NOT NULL DEFAULT 0, double_career INTEGER NOT NULL DEFAULT 0,
	triple_career INTEGER NOT NULL DEFAULT 0, hr_career INTEGER NOT NULL DEFAULT 0, sb_career INTEGER NOT NULL DEFAULT 0,
	rbi_career INTEGER NOT NULL DEFAULT 0, so_career INTEGER NOT NULL DEFAULT 0,
	p_game_career INTEGER NOT NULL DEFAULT 0, p_win_career INTEGER NOT NULL DEFAULT 0, p_lose_career INTEGER NOT NULL DEFAULT 0,
	p_out_career INTEGER NOT NULL DEFAULT 0, p_er_career INTEGER NOT NULL DEFAULT 0, p_h_career INTEGER NOT NULL DEFAULT 0,
	p_hr_career INTEGER NOT NULL DEFAULT 0, p_k_career INTEGER NOT NULL DEFAULT 0, p_bb_career INTEGER NOT NULL DEFAULT 0
);
-- enemy_master: enemy と同じ列 (下のデータから作る)

-- 12人の型 (k = 連番) x 47チーム. 能力 = 型の値 + 部による強さ (8部 0 .. 1部 +28) + チームごとの差 (0..4).
CREATE TEMP TABLE kind (k INTEGER PRIMARY KEY, pos INTEGER, utility INTEGER, age INTEGER, hand INTEGER, bat INTEGER,
	pType INTEGER, bType INTEGER, run INTEGER, arm INTEGER, speed INTEGER, control INTEGER, break INTEGER,
	contact INTEGER, power INTEGER, defense INTEGER, throw INTEGER);
INSERT INTO kind VALUES
	( 1, 8, 10001, 24, 0, 1, 10, 22, 45, 35,  80, 15, 15, 35, 20, 35, 30),
	( 2, 6, 10060, 27, 0, 0, 10, 22, 40, 35,  80, 15, 15, 30, 20, 40, 35),
	( 3, 3, 10030, 30, 1, 1, 10, 23, 25, 30,  80, 15, 15, 35, 40, 25, 25),
	( 4, 7, 10007, 32, 0, 0, 10, 23, 30, 30,  80, 15, 15, 30, 40, 30, 30),
	( 5, 5, 10050, 26, 0, 0, 10, 21, 35, 40,  80, 15, 15, 30, 30, 30, 35),
	( 6, 2, 10100, 35, 0, 0, 10, 20, 20, 40,  80, 15, 15, 25, 25, 35, 35),
	( 7, 4, 10040, 23, 0, 2, 10, 22, 40, 30,  80, 15, 15, 30, 20, 35, 30),
	( 8, 9, 10009, 38, 0, 0, 10, 20, 30, 35,  80, 15, 15, 25, 25, 30, 30),
	( 9, 1, 11000, 28, 0, 0, 12, 20, 25, 40, 110, 35, 30, 20, 20, 25, 25),
	(10, 0, 11000, 33, 1, 1, 13, 20, 20, 35, 100, 40, 35, 20, 15, 20, 20),
	(11, 0, 10010, 41, 0, 0, 10, 22, 20, 25,  80, 15, 15, 30, 20, 25, 25),
	(12, 0, 10001, 47, 0, 0, 10, 20, 20, 20,  80, 15, 15, 25, 25, 20, 20);
CREATE TEMP TABLE fam (n TEXT);
INSERT INTO fam VALUES ('佐藤'),('鈴木'),('高橋'),('田中'),('伊藤'),('渡辺'),('山本'),('中村'),('小林'),('加藤'),
	('吉田'),('山田'),('佐々木'),('山口'),('松本'),('井上'),('木村'),('林'),('斎藤'),('清水'),
	('山崎'),('森'),('池田'),('橋本'),('阿部'),('石川'),('山下'),('中島'),('石井'),('小川'),('前田');
WITH RECURSIVE t(no) AS (SELECT 1 UNION ALL SELECT no + 1 FROM t WHERE no < 47),
	s(no, k, v) AS (SELECT no, k, (8 - ((no - 1) / 6 + 1)) * 4 + no % 5 FROM t, kind)
INSERT INTO enemy (ID, name, age, seq, pos, utility, hand, bat, attend, coop, pType, bType,
	run, arm, speed, control, break, contact, power, defense, throw)
	SELECT s.no * 1000 + s.k, f.n, d.age, s.k, d.pos, d.utility, d.hand, d.bat, 50, 30, d.pType, d.bType,
		d.run + s.v, d.arm + s.v, d.speed + s.v * (d.pType > 10), d.control + s.v * (d.pType > 10), d.break + s.v * (d.pType > 10),
		d.contact + s.v, d.power + s.v, d.defense + s.v, d.throw + s.v
	FROM s JOIN kind d ON d.k = s.k JOIN fam f ON f.rowid = (s.no * 7 + s.k * 13) % 31 + 1;
-- チーム1の1人目は入門モードの主人公 (自チーム 48001 と同じ名前)
UPDATE enemy SET name = '山田太郎' WHERE ID = 1001;
UPDATE enemy SET game_seq = seq, game_pos = pos;
CREATE TABLE enemy_master AS SELECT * FROM enemy;
