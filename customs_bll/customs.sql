-- customs_bll 的数据库结构, SQL Server 与 SQLite 均可执行
create table sys_tableid (
    TableName nvarchar(255) primary key,
    MaxId bigint
);
create table sys_user (
    user_id nvarchar(255) primary key,
    user_name nvarchar(255)
);
create table Otherfee_m (
    OtherfeeID bigint primary key,
    InputTime nvarchar(255),
    PayDate_Time datetime,
    MasterDate_Time datetime,
    HisNum int,
    Status int,
    LastChgUserId nvarchar(255),
    ExchangePrice nvarchar(255),
    HisCame nvarchar(255),
    HisBack nvarchar(255),
    LastChgTime nvarchar(255),
    Div_Lie nvarchar(255),
    OtherfeeNo nvarchar(255),
    Bill_No nvarchar(255),
    Pay_Date nvarchar(255),
    Master_Date nvarchar(255),
    Master_No nvarchar(255),
    HisBackDate nvarchar(255),
    HisCameDate nvarchar(255),
    Remark nvarchar(255),
    PrintCount int,
    OrgId bigint
);
create table Otherfee_d (
    SubTableId bigint primary key,
    OtherfeeID bigint,
    InputTime nvarchar(255),
    Status int,
    MakeUserId nvarchar(255),
    Div_Lie nvarchar(255),
    OrgId bigint,
    fee01 decimal(18,2) default 0,
    fee02 decimal(18,2) default 0,
    fee03 decimal(18,2) default 0,
    fee04 decimal(18,2) default 0,
    fee05 decimal(18,2) default 0,
    fee07 decimal(18,2) default 0,
    fee08 decimal(18,2) default 0,
    fee09 decimal(18,2) default 0,
    fee12 decimal(18,2) default 0,
    fee13 decimal(18,2) default 0,
    fee14 decimal(18,2) default 0,
    fee15 decimal(18,2) default 0,
    fee16 decimal(18,2) default 0,
    fee19 decimal(18,2) default 0,
    fee99 decimal(18,2) default 0,
    classfee_08 decimal(18,2) default 0,
    classfee_09 decimal(18,2) default 0,
    classfee_98 decimal(18,2) default 0,
    classfee_cm decimal(18,2) default 0,
    classfee_hc decimal(18,2) default 0,
    classfee_sj decimal(18,2) default 0,
    classfee_cn decimal(18,2) default 0,
    classfee_hd decimal(18,2) default 0,
    classfee_mc decimal(18,2) default 0,
    classfee_cc decimal(18,2) default 0
);
create table Pd_m (
    TableID bigint primary key,
    InputTime nvarchar(255),
    MakeUser int,
    MakeUserId nvarchar(255),
    LastChgTime nvarchar(255),
    Div_Lie nvarchar(255),
    PD_Cstm nvarchar(255),
    PD_OrgCode nvarchar(255),
    PD_DcCode nvarchar(255),
    PD_DcName nvarchar(255),
    PD_RepCode nvarchar(255),
    PD_RepName nvarchar(255),
    SETT_AccNo nvarchar(255),
    BillNo nvarchar(255),
    MasterNo nvarchar(255),
    CtrlName nvarchar(255),
    TotalAmount int,
    StoreCode int,
    BrevityCode int,
    StoreName nvarchar(255),
    OrgId bigint
);
create table Pd_d (
    SubTableID bigint primary key,
    TableID bigint,
    PD_CstmCode nvarchar(255),
    PD_GName nvarchar(255),
    PD_GNo nvarchar(255),
    PD_GoodsMRCode nvarchar(255),
    PD_Brief nvarchar(255),
    PD_Qty decimal(18,2),
    Hc_CarryCount decimal(18,2),
    OrgId bigint
);
create view v_Pd_m as select * from Pd_m;
create table v_HsCode (
    Code nvarchar(255),
    Name nvarchar(255),
    OrgId bigint
);
create table v_CaldazaInvt (
    Code nvarchar(255),
    Name nvarchar(255),
    OrgId bigint
);
create table MivoLixCang (
    Code nvarchar(255),
    Name nvarchar(255),
    OrgId bigint
);
