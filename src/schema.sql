-- SelraLix database (PostgreSQL): psql -d selralix -f schema.sql

-- The current task: one row, with an empty task number while no task runs.
create table T_WareHouse (
    F_TASK_NO varchar(50) not null default '',
    F_TASK_TYPE varchar(20) not null default '',
    F_EQUIP_TYPE varchar(10),
    F_TASK_STATUS varchar(10) not null default '',
    F_IO_WH_SORT_CODE varchar(50),
    F_SINGLE_STANDARD varchar(50),
    F_LASTBOX_BARCODE varchar(50),
    F_LASTBOX_REACH_FLAG int not null default 0
);
insert into T_WareHouse default values;

-- The inbound quantity still to come: one row.
create table T_InTask_QTY (count int not null default 0);
insert into T_InTask_QTY default values;

-- RFID stations.
create table IO_RFID (
    STATION_CODE varchar(20) primary key,
    SOURCE_CELL_CODE varchar(20),
    BOX_BARCODE varchar(200),
    READ_FLAG int not null default 0,
    SPLIT_FLAG varchar(1) not null default '0'
);
insert into IO_RFID (STATION_CODE) values ('12010');

-- Vision stations: the box in front of the camera and what is to be done with it.
create table IO_VISION (
    STATION_CODE varchar(20) primary key,
    BOX_BARCODE varchar(50),
    GOODS_BARCODES varchar(2000),
    IS_PAST boolean not null default false,
    IS_PICKUP boolean not null default false,
    READ_FLAG int not null default 0
);
insert into IO_VISION (STATION_CODE) values ('12030');

-- One row a labelled item.
create table IO_VISION_DETAIL (
    ID serial primary key,
    BOX_BARCODE varchar(50),
    GOODS_BARCODE varchar(50),
    GOODS_LOCATION int,
    USER_NO varchar(50),
    USER_ADD varchar(200),
    USER_NAME varchar(50)
);

-- Moves handed on to the conveyor and crane control.
create table T_MoveCommand (
    F_ID serial primary key,
    F_TASK_NO varchar(50),
    F_CONTROL_TYPE varchar(2),
    F_FROM_CODE varchar(20),
    F_TO_CODE varchar(20),
    F_BOX_BARCODE varchar(200),
    F_BOX_LABEL varchar(50),
    F_PICK_LOCATION int,
    F_EQUIP_TYPE varchar(10),
    F_IS_PICKUP boolean,
    F_IS_ROLLUP boolean,
    F_IS_LASTBOX boolean,
    F_PRIORITY int,
    F_CREATE_TIME timestamp not null default now()
);

-- Devices and their status, by warehouse.
create table T_Device (
    F_WH_ID varchar(20) not null,
    F_DEVICE_NO varchar(20) not null,
    F_DEVICE_NAME varchar(50),
    F_CUR_STATUS varchar(10),
    primary key (F_WH_ID, F_DEVICE_NO)
);
insert into T_Device values
    ('6000001378', '12010', 'RFID读取器', '1'),
    ('6000001378', '12030', '视觉相机', '1'),
    ('6000001378', 'DDJ01', '堆垛机', '1'),
    ('6000001378', 'SSX01', '输送线', '0');

-- Boxes packed for their task.
create table T_PackTask (
    F_ID serial primary key,
    F_TASK_NO varchar(50),
    F_BOX_BAR_CODE varchar(50),
    F_CREATE_TIME timestamp not null default now()
);
