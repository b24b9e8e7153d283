-- league.db: 自チームの部のリーグ戦の得点表. no 1 = 自チーム, no k+2 = selectTeams の k 行目.
-- team{s}1 = この行のチームの得点, team{s}2 = 相手(位置 s)の得点. 負の値は未試合.
CREATE TABLE league (
	no INTEGER PRIMARY KEY,
	team11 INTEGER NOT NULL DEFAULT -1, team12 INTEGER NOT NULL DEFAULT -1, team21 INTEGER NOT NULL DEFAULT -1,
	team22 INTEGER NOT NULL DEFAULT -1, team31 INTEGER NOT NULL DEFAULT -1, team32 INTEGER NOT NULL DEFAULT -1,
	team41 INTEGER NOT NULL DEFAULT -1, team42 INTEGER NOT NULL DEFAULT -1, team51 INTEGER NOT NULL DEFAULT -1,
	team52 INTEGER NOT NULL DEFAULT -1, team61 INTEGER NOT NULL DEFAULT -1, team62 INTEGER NOT NULL DEFAULT -1
);
-- league_master: league と同じ列 (下のデータから作る)

INSERT INTO league (no) VALUES (1), (2), (3), (4), (5), (6);
CREATE TABLE league_master AS SELECT * FROM league;
