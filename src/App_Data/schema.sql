-- The site's database (SQLite, in the place of the Access file). start.sh creates App_Data/kehu.db from it.
-- Dates are text, as the pages write them.
CREATE TABLE company (id INTEGER PRIMARY KEY AUTOINCREMENT, comname TEXT, dianhua TEXT, dizhi TEXT);
CREATE TABLE usertab (id INTEGER PRIMARY KEY AUTOINCREMENT, useName TEXT, usepass TEXT, isou INTEGER DEFAULT 1, bumen TEXT);
CREATE TABLE bumen (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT);
-- biao: the user's id; chakan: the ids of the departments the user may see, as "|1|2"
CREATE TABLE quan (id INTEGER PRIMARY KEY AUTOINCREMENT, biao TEXT, chakan TEXT);
CREATE TABLE customer (id INTEGER PRIMARY KEY AUTOINCREMENT, customName TEXT, dizhi TEXT, dianhua TEXT, fax TEXT, wz TEXT, email TEXT, lyuan TEXT, sheng TEXT, dshi TEXT, lianxiren TEXT, xiansheng TEXT, zhiwu TEXT, shouji TEXT, klei TEXT, xingp TEXT, youb TEXT, zhuy TEXT, content TEXT, tjren TEXT, sj TEXT DEFAULT (datetime('now','localtime')));
CREATE TABLE delcustomer (id INTEGER PRIMARY KEY AUTOINCREMENT, customName TEXT, dizhi TEXT, dianhua TEXT, fax TEXT, wz TEXT, email TEXT, lyuan TEXT, sheng TEXT, dshi TEXT, lianxiren TEXT, xiansheng TEXT, zhiwu TEXT, shouji TEXT, klei TEXT, xingp TEXT, youb TEXT, zhuy TEXT, content TEXT, tjren TEXT, sj TEXT);
CREATE TABLE qita (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, namelei TEXT);
CREATE TABLE city (id INTEGER PRIMARY KEY AUTOINCREMENT, cityname TEXT, cityxia TEXT);
-- biaoshi: 'gs' an appointment with the customer gongsi (its id), 'gr' a personal schedule entry
CREATE TABLE yuyue (id INTEGER PRIMARY KEY AUTOINCREMENT, yulei TEXT, title TEXT, content TEXT, yusj TEXT, txri INTEGER, yyren TEXT, gongsi TEXT, biaoshi TEXT, sj TEXT DEFAULT (datetime('now','localtime')));
CREATE TABLE rizhi (id INTEGER PRIMARY KEY AUTOINCREMENT, title TEXT, content TEXT, fujian TEXT, gonggao TEXT, sj TEXT DEFAULT (datetime('now','localtime')));
CREATE TABLE hetong (id INTEGER PRIMARY KEY AUTOINCREMENT, gongsi TEXT);
CREATE TABLE gendan (id INTEGER PRIMARY KEY AUTOINCREMENT, gongsi TEXT);
CREATE TABLE newlxr (id INTEGER PRIMARY KEY AUTOINCREMENT, gongsi TEXT);

INSERT INTO company (comname, dianhua, dizhi) VALUES ('示例公司', '020-12345678', '广州市天河区');
INSERT INTO bumen (name) VALUES ('销售部');
INSERT INTO usertab (useName, usepass, isou, bumen) VALUES ('admin', 'admin', 1, '销售部');
INSERT INTO city (cityname, cityxia) VALUES ('广东', '广州,深圳,珠海');
INSERT INTO qita (name, namelei) VALUES ('电话', '客户来源'), ('网络', '客户来源'), ('朋友介绍', '客户来源'),
  ('经理', '职位'), ('职员', '职位'),
  ('潜在客户', '客户类型'), ('正式客户', '客户类型'),
  ('★', '星级评定'), ('★★', '星级评定'), ('★★★', '星级评定'), ('★★★★', '星级评定'), ('★★★★★', '星级评定'), ('VIP', '星级评定'),
  ('电话拜访', '预约类型'), ('上门拜访', '预约类型');
