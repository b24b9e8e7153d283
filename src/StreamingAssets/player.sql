-- player.db: 自チームの選手, スカウト候補, ミッション, レジェンド, 名前リスト
-- player: ID 48001 が主人公. seq 打順・並び順(1..), pos 守備位置 (1..9, 0 守備なし(DH・控え), -1 出場しない),
-- ready 0未定 1参加 2不参加 3退団, attention 注目選手 1, utility 守備適性5桁 (万 常に1, 千 投手, 百 捕手,
-- 十 内野 1全部/3..6その位置, 一 外野 1全部/7..9その位置), state 10以上=覚醒, hand/bat 0右 1左 2両,
-- no 作業用(0), pType 10..15 (10 投手不適), bType 20..25, game_seq/game_pos 試合のオーダー, sec 能力合計の暗号文.
-- 能力: run arm coop attend (共通), speed(球速) control break (投手), contact power defense throw (野手).
-- 成績: 打者 ab hit double triple hr sb rbi so / 投手 p_game p_win p_lose p_out(アウト数) p_er(自責点) p_h p_hr p_k p_bb,
-- *_career は通算.
CREATE TABLE player (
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
-- player_master: 開始時の12人 (player と同じ列, 下のデータから作る)

-- scout: スカウト候補 (slot 0..2). name 以外は AES.EncryptRJ256(値, 列名の小文字) の暗号文 (pType は "ptype").
CREATE TABLE scout (
	slot INTEGER PRIMARY KEY, ID TEXT, name TEXT, age TEXT, seq TEXT, utility TEXT, state TEXT, hand TEXT, bat TEXT,
	attend TEXT, coop TEXT, pType TEXT, bType TEXT, run TEXT, arm TEXT, speed TEXT, control TEXT, break TEXT,
	contact TEXT, power TEXT, defense TEXT, throw TEXT
);

-- mission: kind と id の組で特定 (compMissionSimple(kind, id)). message 達成時の文, type 報酬の種類 (1ボール 2バット 3グローブ 4スタジアム),
-- point 報酬ポイント, comp 0未達成 1達成 2報酬受取済. sec は合計の暗号文.
CREATE TABLE mission (
	no INTEGER PRIMARY KEY, kind INTEGER NOT NULL, id INTEGER NOT NULL, title TEXT NOT NULL, message TEXT NOT NULL,
	type INTEGER NOT NULL, point INTEGER NOT NULL, comp INTEGER NOT NULL DEFAULT 0, sec TEXT
);
-- mission_master: mission と同じ列

-- legend: dispFlg 0非表示 1条件のみ表示 2達成, rank 1..3. sec は合計の暗号文.
CREATE TABLE legend (
	no INTEGER PRIMARY KEY, title TEXT NOT NULL, conditions TEXT NOT NULL, rank INTEGER NOT NULL,
	dispFlg INTEGER NOT NULL DEFAULT 0, sec TEXT
);
-- legend_master: legend と同じ列

-- names: getNewName(id) の名前 (id 1..662)
CREATE TABLE names (id INTEGER PRIMARY KEY, name TEXT NOT NULL);

-- 開始時の12人. seq 1..9 が先発 (pos 1..9), 10..12 は控え (pos 0). 投手以外は pType 10 (球速80 制球15 変化15).
INSERT INTO player (ID, name, age, seq, pos, utility, hand, bat, attend, coop, pType, bType,
	run, arm, speed, control, break, contact, power, defense, throw) VALUES
	(48001, '山田太郎', 24,  1, 8, 10001, 0, 1, 60, 30, 10, 20, 45, 40,  80, 15, 15, 40, 30, 40, 35),
	(48002, '佐藤健一', 31,  2, 6, 10060, 0, 0, 45, 25, 10, 22, 40, 35,  80, 15, 15, 35, 20, 40, 35),
	(48003, '鈴木大輔', 28,  3, 3, 10010, 1, 1, 40, 20, 10, 23, 25, 30,  80, 15, 15, 35, 45, 25, 25),
	(48004, '高橋誠',   35,  4, 7, 10001, 0, 0, 35, 35, 10, 23, 30, 30,  80, 15, 15, 30, 40, 30, 30),
	(48005, '田中翔太', 22,  5, 5, 10050, 0, 0, 50, 15, 10, 21, 35, 40,  80, 15, 15, 30, 30, 35, 40),
	(48006, '伊藤浩二', 42,  6, 2, 10100, 0, 0, 30, 40, 10, 20, 20, 40,  80, 15, 15, 25, 25, 40, 35),
	(48007, '渡辺拓也', 26,  7, 4, 10040, 0, 2, 45, 25, 10, 22, 40, 30,  80, 15, 15, 30, 20, 35, 30),
	(48008, '中村修',   38,  8, 9, 10009, 0, 0, 30, 30, 10, 20, 30, 35,  80, 15, 15, 25, 25, 30, 30),
	(48009, '小林直樹', 29,  9, 1, 11000, 0, 0, 40, 25, 11, 20, 25, 40, 110, 35, 30, 20, 20, 25, 25),
	(48010, '加藤亮',   33, 10, 0, 11000, 1, 1, 35, 30, 13, 20, 20, 35, 100, 40, 35, 20, 15, 20, 20),
	(48011, '吉田和也', 45, 11, 0, 10010, 0, 0, 25, 45, 10, 22, 15, 25,  80, 15, 15, 30, 20, 30, 25),
	(48012, '山本隆',   52, 12, 0, 10001, 0, 0, 20, 50, 10, 20, 15, 20,  80, 15, 15, 25, 25, 20, 20);
UPDATE player SET game_seq = seq, game_pos = pos, attention = (ID = 48001);
CREATE TABLE player_master AS SELECT * FROM player;

INSERT INTO mission (no, kind, id, title, message, type, point) VALUES
	( 1, 1, 1, 'チュートリアルを終える',   'チュートリアル達成！ボールポイント100Pを獲得しました。', 1, 100),
	( 2, 1, 2, 'オーダーを変更する',       'オーダー変更達成！バットポイント100Pを獲得しました。', 2, 100),
	( 3, 1, 3, '試合に出場する',           '初試合達成！グローブポイント100Pを獲得しました。', 3, 100),
	( 4, 1, 4, '練習をする',               '練習達成！スタジアムポイント100Pを獲得しました。', 4, 100),
	( 5, 1, 5, '打ち上げをする',           '打ち上げ達成！スタジアムポイント100Pを獲得しました。', 4, 100),
	( 6, 1, 6, 'スカウトに成功する',       'スカウト成功達成！スタジアムポイント200Pを獲得しました。', 4, 200),
	( 7, 2, 1, 'リーグ戦で1勝する',        '初勝利達成！ボールポイント200Pを獲得しました。', 1, 200),
	( 8, 2, 2, 'リーグ戦で10勝する',       '10勝達成！バットポイント500Pを獲得しました。', 2, 500),
	( 9, 3, 1, '7部リーグに昇格する',      '昇格達成！グローブポイント500Pを獲得しました。', 3, 500),
	(10, 3, 2, '1部リーグに昇格する',      '1部昇格達成！スタジアムポイント2000Pを獲得しました。', 4, 2000),
	(11, 4, 1, 'アイテムのレベルを5にする', 'レベル5達成！ボールポイント300Pを獲得しました。', 1, 300),
	(12, 5, 1, '大会に出場する',           '大会出場達成！スタジアムポイント300Pを獲得しました。', 4, 300),
	(13, 5, 2, '大会で優勝する',           '大会優勝達成！スタジアムポイント3000Pを獲得しました。', 4, 3000),
	(14, 7, 1, 'レジェンドを1つ達成する',  'レジェンド達成！バットポイント300Pを獲得しました。', 2, 300),
	(15, 7, 2, 'レジェンドを10個達成する', 'レジェンド10個達成！スタジアムポイント1000Pを獲得しました。', 4, 1000);
CREATE TABLE mission_master AS SELECT * FROM mission;

INSERT INTO legend (no, title, conditions, rank, dispFlg) VALUES
	( 1, '三冠王',         '1シーズンで打率・本塁打・打点がチーム1位', 1, 1),
	( 2, '完全試合',       '1人の走者も出さずに勝つ', 1, 0),
	( 3, 'ノーヒットノーラン', '安打を許さずに勝つ', 1, 0),
	( 4, 'サイクルヒット', '1試合で単打・二塁打・三塁打・本塁打を打つ', 2, 0),
	( 5, '20勝投手',       '1シーズンで20勝する', 2, 1),
	( 6, '盗塁王',         '1シーズンで30盗塁する', 2, 1),
	( 7, '本塁打王',       '1シーズンで30本塁打を打つ', 2, 1),
	( 8, '首位打者',       '打率4割でシーズンを終える', 2, 0),
	( 9, '奪三振マシーン', '1試合で15個の三振を奪う', 3, 0),
	(10, '大逆転',         '5点差をひっくり返して勝つ', 3, 1),
	(11, 'サヨナラ勝ち',   'サヨナラで勝つ', 3, 1),
	(12, '1部優勝',        '1部リーグで優勝する', 1, 1);
CREATE TABLE legend_master AS SELECT * FROM legend;

-- 名前 662件 = 姓 x 名 (先頭から 662件)
CREATE TEMP TABLE fam (n TEXT);
INSERT INTO fam VALUES ('佐藤'),('鈴木'),('高橋'),('田中'),('伊藤'),('渡辺'),('山本'),('中村'),('小林'),('加藤'),
	('吉田'),('山田'),('佐々木'),('山口'),('松本'),('井上'),('木村'),('林'),('斎藤'),('清水'),
	('山崎'),('森'),('池田'),('橋本'),('阿部'),('石川'),('山下'),('中島'),('石井'),('小川');
CREATE TEMP TABLE giv (n TEXT);
INSERT INTO giv VALUES ('翔'),('大輝'),('拓海'),('健太'),('翔太'),('蓮'),('陸'),('悠斗'),('大和'),('隼人'),
	('亮'),('誠'),('剛'),('修'),('浩'),('聡'),('学'),('勇気'),('一郎'),('次郎'),('和也'),('直人'),('雄太');
INSERT INTO names SELECT (f.rowid - 1) * 23 + g.rowid, f.n || g.n FROM fam f, giv g WHERE (f.rowid - 1) * 23 + g.rowid <= 662;
