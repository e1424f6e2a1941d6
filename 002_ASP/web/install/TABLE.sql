CREATE TABLE ad (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_lb varchar(10) NOT NULL DEFAULT '0',
  s_mc nvarchar(200) NULL,
  s_logo nvarchar(500) NULL,
  s_url nvarchar(500) NULL,
  state varchar(10) NOT NULL DEFAULT '1',
  addtime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE bank (
  id int IDENTITY(1,1) PRIMARY KEY,
  name nvarchar(50) NOT NULL,
  BankId nvarchar(200) NULL,
  BankKey nvarchar(200) NULL,
  BankPartner nvarchar(200) NULL
);
CREATE TABLE c (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_lb varchar(10) NOT NULL DEFAULT '0',
  s_mc nvarchar(100) NULL,
  s_details nvarchar(max) NULL
);
CREATE TABLE cp (
  id int IDENTITY(1,1) PRIMARY KEY,
  taobao nvarchar(200) NULL,
  s_mc nvarchar(200) NULL,
  s_lb int NOT NULL DEFAULT 0,
  s_dw int NOT NULL DEFAULT 0,
  s_zl nvarchar(50) NULL,
  s_logo nvarchar(2000) NULL,
  s_sl int NOT NULL DEFAULT 0,
  s_jg1 float NOT NULL DEFAULT 0,
  s_jg float NOT NULL DEFAULT 0,
  ms varchar(10) NOT NULL DEFAULT '0',
  msPrice float NOT NULL DEFAULT 0,
  msTime datetime NULL,
  score varchar(10) NOT NULL DEFAULT '0',
  scores int NOT NULL DEFAULT 0,
  p1 varchar(10) NOT NULL DEFAULT '0',
  s_fre int NOT NULL DEFAULT 0,
  s_details nvarchar(max) NULL,
  kzname nvarchar(200) NULL,
  kzvalue nvarchar(max) NULL,
  hits int NOT NULL DEFAULT 0,
  s_buy int NOT NULL DEFAULT 0,
  s_ck varchar(10) NOT NULL DEFAULT '1',
  addtime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE cpc (
  id int IDENTITY(1,1) PRIMARY KEY,
  upid int NOT NULL DEFAULT 0,
  name nvarchar(100) NULL,
  sort int NOT NULL DEFAULT 0,
  depth int NOT NULL DEFAULT 1
);
CREATE TABLE cpo (
  id int IDENTITY(1,1) PRIMARY KEY,
  ono varchar(100) NULL,
  uid int NOT NULL DEFAULT 0,
  payment nvarchar(50) NULL,
  ship nvarchar(50) NULL,
  state varchar(3) NOT NULL DEFAULT '000',
  moneys float NOT NULL DEFAULT 0,
  oname nvarchar(50) NULL,
  oaddress nvarchar(300) NULL,
  otel nvarchar(50) NULL,
  ophone nvarchar(50) NULL,
  ocode nvarchar(20) NULL,
  invoice varchar(10) NOT NULL DEFAULT '0',
  oyf float NOT NULL DEFAULT 0,
  bz nvarchar(1000) NULL,
  oscore int NOT NULL DEFAULT 0,
  otype varchar(10) NOT NULL DEFAULT '0',
  time1 datetime NOT NULL DEFAULT getdate(),
  time2 datetime NULL,
  time3 datetime NULL,
  time4 datetime NULL,
  fh_sj nvarchar(50) NULL,
  fh_name nvarchar(50) NULL,
  fh_no nvarchar(50) NULL,
  fh_kf nvarchar(50) NULL
);
CREATE TABLE cpos (
  id int IDENTITY(1,1) PRIMARY KEY,
  oid int NOT NULL DEFAULT 0,
  pid int NOT NULL DEFAULT 0,
  pname nvarchar(200) NULL,
  psl int NOT NULL DEFAULT 0,
  pjg float NOT NULL DEFAULT 0,
  pbz nvarchar(200) NULL,
  uid int NOT NULL DEFAULT 0,
  ptime datetime NULL,
  pa int NULL,
  pb int NULL,
  pc int NULL,
  pvalue nvarchar(1000) NULL
);
CREATE TABLE fb (
  id int IDENTITY(1,1) PRIMARY KEY,
  uid int NOT NULL DEFAULT 0,
  s_lb nvarchar(50) NULL,
  s_mc nvarchar(100) NULL,
  s_details nvarchar(max) NULL,
  email nvarchar(200) NULL,
  ip varchar(50) NULL,
  state varchar(10) NOT NULL DEFAULT '0',
  s_answer nvarchar(max) NULL,
  time1 datetime NOT NULL DEFAULT getdate(),
  time2 datetime NULL
);
CREATE TABLE gl (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_mc nvarchar(64) NOT NULL,
  s_mm varchar(64) NOT NULL,
  s_lb varchar(10) NOT NULL DEFAULT '0',
  s_ip nvarchar(500) NULL,
  s_check varchar(10) NULL,
  ip varchar(50) NULL,
  hits int NOT NULL DEFAULT 0,
  LoginTime datetime NULL,
  AddTime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE indexad (
  id int IDENTITY(1,1) PRIMARY KEY,
  alogo nvarchar(500) NULL,
  aurl nvarchar(200) NULL,
  blogo nvarchar(500) NULL,
  burl nvarchar(200) NULL,
  clogo nvarchar(500) NULL,
  cpid nvarchar(200) NULL,
  dlogo nvarchar(500) NULL,
  dpid nvarchar(200) NULL,
  elogo nvarchar(500) NULL,
  eurl nvarchar(200) NULL,
  flogo nvarchar(500) NULL,
  furl nvarchar(200) NULL
);
CREATE TABLE indexlb (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_lb int NOT NULL DEFAULT 0,
  s_mc nvarchar(200) NULL,
  s_logo nvarchar(500) NULL,
  sort int NOT NULL DEFAULT 0,
  s_ys nvarchar(200) NULL
);
CREATE TABLE kefu (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_lb varchar(10) NOT NULL DEFAULT '0',
  s_mc nvarchar(200) NULL,
  s_details nvarchar(200) NULL,
  addtime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE link (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_lb varchar(10) NOT NULL DEFAULT '0',
  s_mc nvarchar(100) NULL,
  s_url nvarchar(500) NULL,
  s_logo nvarchar(500) NULL,
  s_name nvarchar(100) NULL,
  s_email nvarchar(200) NULL,
  s_details nvarchar(max) NULL,
  state varchar(10) NOT NULL DEFAULT '0',
  sort int NOT NULL DEFAULT 0,
  s_p1 varchar(10) NOT NULL DEFAULT '0',
  addtime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE news (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_lb int NOT NULL DEFAULT 0,
  s_mc nvarchar(200) NULL,
  s_ly nvarchar(100) NULL,
  s_logo nvarchar(500) NULL,
  s_details nvarchar(max) NULL,
  recommend varchar(10) NOT NULL DEFAULT '0',
  home varchar(10) NOT NULL DEFAULT '0',
  hits int NOT NULL DEFAULT 0,
  addtime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE newsc (
  id int IDENTITY(1,1) PRIMARY KEY,
  upid int NOT NULL DEFAULT 0,
  name nvarchar(100) NULL,
  sort int NOT NULL DEFAULT 0,
  depth int NOT NULL DEFAULT 1
);
CREATE TABLE pay (
  id int IDENTITY(1,1) PRIMARY KEY,
  uid int NOT NULL DEFAULT 0,
  moneys float NOT NULL DEFAULT 0,
  ono varchar(100) NULL,
  addtime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE pic (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_lb int NOT NULL DEFAULT 0
);
CREATE TABLE picc (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_mc nvarchar(100) NULL
);
CREATE TABLE soso (
  id int IDENTITY(1,1) PRIMARY KEY,
  title nvarchar(100) NULL
);
CREATE TABLE tc (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_mc nvarchar(100) NULL,
  pid varchar(500) NULL,
  pjg varchar(500) NULL,
  s_details nvarchar(max) NULL,
  s_fre int NOT NULL DEFAULT 0,
  state varchar(10) NOT NULL DEFAULT '1'
);
CREATE TABLE u (
  id int IDENTITY(1,1) PRIMARY KEY,
  username nvarchar(50) NOT NULL,
  password varchar(64) NULL,
  email nvarchar(200) NULL,
  state varchar(10) NOT NULL DEFAULT '1',
  ip varchar(50) NULL,
  ul int NOT NULL DEFAULT 1,
  name nvarchar(50) NULL,
  sex nvarchar(10) NULL,
  tel nvarchar(50) NULL,
  phone nvarchar(50) NULL,
  dq1 nvarchar(50) NULL,
  dq2 nvarchar(50) NULL,
  dq3 nvarchar(50) NULL,
  address nvarchar(200) NULL,
  code nvarchar(20) NULL,
  money1 float NOT NULL DEFAULT 0,
  money2 float NOT NULL DEFAULT 0,
  score int NOT NULL DEFAULT 0,
  hits int NOT NULL DEFAULT 0,
  logintime datetime NULL,
  addtime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE udz (
  id int IDENTITY(1,1) PRIMARY KEY,
  uid int NOT NULL DEFAULT 0,
  name nvarchar(50) NULL,
  phone nvarchar(50) NULL,
  tel nvarchar(50) NULL,
  dq1 nvarchar(50) NULL,
  dq2 nvarchar(50) NULL,
  dq3 nvarchar(50) NULL,
  address nvarchar(200) NULL,
  code nvarchar(20) NULL,
  state varchar(10) NOT NULL DEFAULT '0'
);
CREATE TABLE ul (
  id int IDENTITY(1,1) PRIMARY KEY,
  name nvarchar(50) NULL,
  exp float NOT NULL DEFAULT 0,
  zk float NOT NULL DEFAULT 1,
  score float NOT NULL DEFAULT 1
);
CREATE TABLE up (
  id int IDENTITY(1,1) PRIMARY KEY,
  s_mc nvarchar(500) NULL
);
CREATE TABLE us (
  id int IDENTITY(1,1) PRIMARY KEY,
  uid int NOT NULL DEFAULT 0,
  vt nvarchar(50) NULL,
  v varchar(50) NULL,
  bz nvarchar(200) NULL,
  addtime datetime NOT NULL DEFAULT getdate()
);
CREATE TABLE wishlist (
  id int IDENTITY(1,1) PRIMARY KEY,
  uid int NOT NULL DEFAULT 0,
  pid int NOT NULL DEFAULT 0
);
