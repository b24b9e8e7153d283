-- team.db: 48チーム (8部 x 6チーム). no 48 が自チーム (最初は8部).
-- division 現在の部, last_division/last_rank 前回リーグ終了時の部と順位, tournament 大会 1出場中 0敗退/不参加,
-- sec 合計(win+lose+draw+point)の暗号文. 順位は team_rank ビューの rank (勝点, 勝数, no の順).
CREATE TABLE team (
	no INTEGER PRIMARY KEY, name TEXT NOT NULL, ini TEXT NOT NULL, division INTEGER NOT NULL,
	win INTEGER NOT NULL DEFAULT 0, lose INTEGER NOT NULL DEFAULT 0, draw INTEGER NOT NULL DEFAULT 0,
	point INTEGER NOT NULL DEFAULT 0, last_division INTEGER NOT NULL DEFAULT 0, last_rank INTEGER NOT NULL DEFAULT 0,
	tournament INTEGER NOT NULL DEFAULT 0, sec TEXT
);
CREATE VIEW team_rank AS SELECT t.*, 1 + (SELECT COUNT(*) FROM team o WHERE o.division = t.division AND
	(o.point > t.point OR (o.point = t.point AND (o.win > t.win OR (o.win = t.win AND o.no < t.no))))) AS rank FROM team t;
-- team_master: team と同じ列 (下のデータから作る)

-- 47の相手チーム (no 1..6 が1部, 7..12 が2部 ... 43..47 が8部) と自チーム48. 名前 = 地名 + 愛称 (no の順に6種を巡回).
CREATE TEMP TABLE place (n TEXT, ini TEXT);
INSERT INTO place VALUES ('青葉','青'),('桜台','桜'),('港南','港'),('緑町','緑'),('北浜','北'),('東山','東'),
	('西原','西'),('南風','南'),('朝日','朝'),('若葉','若'),('星川','星'),('白浜','白'),('富士見','富'),('松原','松'),
	('竹林','竹'),('梅田','梅'),('大森','大'),('小山','小'),('川口','川'),('本町','本'),('新田','新'),('古川','古'),
	('高台','高'),('中央','中'),('旭','旭'),('日の出','日'),('月見','月'),('花園','花'),('泉','泉'),('岬','岬'),
	('岩倉','岩'),('石橋','石'),('金沢','金'),('銀河','銀'),('鉄橋','鉄'),('宮下','宮'),('神田','神'),('平野','平'),
	('丘の上','丘'),('谷口','谷'),('杉並','杉'),('柳町','柳'),('稲荷','稲'),('港北','北'),('栄','栄'),('光','光'),('虹ヶ丘','虹');
CREATE TEMP TABLE suffix (n TEXT);
INSERT INTO suffix VALUES ('クラブ'),('ベアーズ'),('ドルフィンズ'),('イーグルス'),('スターズ'),('レッズ');
INSERT INTO team (no, name, ini, division)
	SELECT p.rowid, p.n || s.n, p.ini, (p.rowid - 1) / 6 + 1 FROM place p JOIN suffix s ON s.rowid = (p.rowid - 1) % 6 + 1;
INSERT INTO team (no, name, ini, division) VALUES (48, 'ホームランズ', 'ホ', 8);
UPDATE team SET last_division = division;
CREATE TABLE team_master AS SELECT * FROM team;
