#!/usr/bin/env python3
# Makes the data tables that the first scene (src/UpdateInitialize.cs) loads from
# src/StreamingAssets, in the form src/ByteArray.cs reads: an int row count and an int column
# count (4 bytes, big-endian), then every cell row by row as a 2-byte big-endian byte length and
# UTF-8 bytes. Rows 0 and 1 are headers (column names, column types) that every reader skips.
# Literal rows come from rows.tsv beside this script; the tables below are made by formula.
# Run: python3 tables/maketables.py  (then it reads every file back to check it).
import os
import struct

HERE = os.path.dirname(os.path.abspath(__file__))
OUT = os.path.join(HERE, "..", "src", "StreamingAssets")
AREAS = 6		# checkpoint areas, 6 places of 5 enemies each
PAGES = 10		# matrix pages; page p has p areas of 5 enemies
LEVELS = 60		# exp rows; levels used must stay below this (the client reads level+1)


def read_tsv(path):
	tables = {}
	rows = None
	for line in open(path, encoding="utf-8"):
		line = line.rstrip("\n")
		if not line or line.startswith("#"):
			continue
		if line.startswith("[") and line.endswith("]"):
			rows = tables[line[1:-1]] = []
		else:
			rows.append(line.split("\t"))
	return tables


def skills(rows):
	# Each skill line with a Grade above 0 gets levels 1 to 5 under consecutive ids.
	out = rows[:2]
	for r in rows[2:]:
		levels = 5 if int(r[4]) > 0 else 1
		for lv in range(1, levels + 1):
			s = list(r)
			effect = int(r[11]) + 10 * (lv - 1)
			s[0] = str(int(r[0]) + lv - 1)
			s[5] = str(lv)
			s[11] = str(effect)
			s[7] = r[7].replace("{e}", str(effect))
			out.append(s)
	return out


def exp():
	rows = [["Level", "Card", "Player", "Perception"], ["int", "int", "int", "int"]]
	for lv in range(1, LEVELS + 1):
		rows.append([str(lv), str(50 * (lv - 1)), str(100 * (lv - 1)), str(30 * lv)])
	return rows


def copynpc():
	rows = [["Id", "Name", "Uiresource", "Headresource"], ["int", "string", "int", "int"]]
	ids = list(range(1, 30 * AREAS + 1)) + list(range(361, 361 + 5 * PAGES * (PAGES + 1) // 2))
	for i in ids:
		res = (i - 1) % 11 + 1
		name = ("山贼" if i < 361 else "守阵") + str(i)
		rows.append([str(i), name, str(res), str(res)])
	return rows


def copy4ui():
	rows = [["Id", "Name", "X", "Y"], ["int", "string", "int", "int"]]
	for i in range(1, 6 * AREAS + 1):
		place = (i - 1) % 6 + 1
		rows.append([str(i), "关卡" + str(i), str(-300 + 120 * (place - 1)), str(-100 + 80 * (place % 2))])
	return rows


def czdrop():
	rows = [["Id", "Name", "Drop1", "Drop2", "Drop3"], ["int", "string", "int", "int", "int"]]
	for i in range(1, PAGES * (PAGES + 1) // 2 + 1):
		rows.append([str(i), "阵法掉落" + str(i), str(36 + (i - 1) % 12), "59" if i % 2 else "0", "1"])
	return rows


def write(name, rows):
	cols = len(rows[0])
	data = bytearray(struct.pack(">ii", len(rows), cols))
	for r in rows:
		assert len(r) == cols, (name, r)
		for cell in r:
			b = cell.encode("utf-8")
			data += struct.pack(">H", len(b)) + b
	with open(os.path.join(OUT, name + ".bin"), "wb") as f:
		f.write(data)


def read(name):
	# Reads a file back as ByteArray does.
	b = open(os.path.join(OUT, name + ".bin"), "rb").read()
	rc, cc = struct.unpack_from(">ii", b, 0)
	pos = 8
	rows = []
	for _ in range(rc):
		row = []
		for _ in range(cc):
			n = struct.unpack_from(">H", b, pos)[0]
			row.append(b[pos + 2:pos + 2 + n].decode("utf-8"))
			pos += 2 + n
		rows.append(row)
	assert pos == len(b), name
	return rows


def check(t):
	# Every cell parses as its reader parses it; ids are unique; the ids that tables and scripts
	# name exist.
	for name, rows in t.items():
		for r in rows[2:]:
			for cell, kind in zip(r, rows[1]):
				if kind == "int":
					int(cell)
				elif kind == "float":
					float(cell)
		keys = [r[0] for r in rows[2:]]
		if name not in ("bannedlist", "tips"):
			assert len(keys) == len(set(keys)), name
	col = lambda name, i: {int(r[0]): r[i] for r in t[name][2:]}
	props = col("prop", 4)
	cards = col("card", 7)
	skill = col("skill", 4)
	for pid, r in {int(r[0]): r for r in t["prop"][2:]}.items():
		int(r[11])			# Prop(PropBin) parses every Somedata
		if r[4] == "5":
			assert int(r[11]) in skill, pid
		if r[4] == "6":
			assert int(r[11]) in cards and len(r[1]) > 4, pid
		if r[4] == "2":
			assert r[11] == r[16] and r[16] in "123", pid
	for i in list(range(36, 58)) + [1, 59, 60, 102, 104, 1000, 1001]:
		assert i in props, i
	for sid in skill:
		assert sid + 1 in skill or skill[sid] == "0", sid
	for cid, target in cards.items():
		assert int(target) == 0 or int(target) in cards, cid
	for r in t["tujian"][2:]:
		assert all(int(c) in cards for c in [r[0]] + r[3:6] if int(c) > 0), r
	for r in t["shop"][2:]:
		assert int(r[3]) in props and (r[5] == "0" or int(r[5]) in props), r
	assert 67 in col("shop", 1) and 68 in col("shop", 1)
	for r in t["task"][2:]:
		assert all(int(c) in props for c in (r[10], r[12]) if int(c) > 0), r
	logins = col("loginReward", 1)
	assert sorted(logins) == list(range(1, 22)) and "0" in logins.values()
	assert all(int(i) in props for i in logins.values() if int(i) > 0)
	for r in t["czdrop"][2:]:
		assert all(int(c) in props for c in r[2:5] if int(c) > 0), r
	prices = col("price", 4)
	for i in list(range(0, 8)) + list(range(9, 22)) + list(range(24, 36)) + [64, 65, 66, 70, 71, 72, 73, 77]:
		assert i in prices, i
	vips = sorted(int(r[1]) for r in t["vip"][2:])
	assert vips == list(range(len(vips)))
	assert sorted(col("mainhelp", 1)) == list(range(1, len(t["mainhelp"]) - 1))
	assert sorted(col("dialogue", 1)) == list(range(1, len(t["dialogue"]) - 1))
	assert sorted(col("exp", 1)) == list(range(1, LEVELS + 1))
	assert all(w and w == w.lower() for w in [r[0] for r in t["bannedlist"][2:]])


def main():
	t = read_tsv(os.path.join(HERE, "rows.tsv"))
	t["skill"] = skills(t["skill"])
	t["exp"] = exp()
	t["copynpc"] = copynpc()
	t["copy4ui"] = copy4ui()
	t["czdrop"] = czdrop()
	check(t)
	os.makedirs(OUT, exist_ok=True)
	for name, rows in t.items():
		write(name, rows)
		assert read(name) == rows, name
		print("%s.bin: %d rows" % (name, len(rows) - 2))


main()
