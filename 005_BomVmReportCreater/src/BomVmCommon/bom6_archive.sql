-- bom6_archive: the archive database that ArchiveDbArchiveServer reads (and BomHelperWrap's stand-in).
-- Every row carries the computer that collected it (SourceComputer) and the instance id (InstanceId).
-- TargetName '' is the host; any other name is a guest (virtual machine).

-- 対象マシン一覧
CREATE TABLE T_AM_Target (
    SourceComputer varchar(256) NOT NULL,
    InstanceId     varchar(256) NOT NULL,
    TargetName     varchar(256) NOT NULL,
    DisplayName    varchar(256) NOT NULL
);

-- インベントリ: one full set of properties per target and collection time
CREATE TABLE T_AM_InventoryJournal (
    SourceComputer varchar(256) NOT NULL,
    InstanceId     varchar(256) NOT NULL,
    TargetName     varchar(256) NOT NULL,
    CollectTime    timestamptz  NOT NULL,
    PropertyName   varchar(512) NOT NULL,
    Value          text         NOT NULL
);

-- ストレージ: host datastores (TargetName '') and guest drives
CREATE TABLE T_AM_HostStorageJournal (
    SourceComputer varchar(256) NOT NULL,
    InstanceId     varchar(256) NOT NULL,
    TargetName     varchar(256) NOT NULL,
    CollectTime    timestamptz  NOT NULL,
    Name           varchar(512) NOT NULL,
    FreeSpace      bigint       NOT NULL,
    Capacity       bigint       NOT NULL,
    Type           varchar(16)  NOT NULL
);

-- パフォーマンスカウンタ: one row per counter, target and counter instance ('' = the whole target)
CREATE TABLE T_PF_PerformanceCounter (
    SourceComputer varchar(256) NOT NULL,
    InstanceId     varchar(256) NOT NULL,
    TargetName     varchar(256) NOT NULL,
    CounterId      bigint       NOT NULL,
    Instance       varchar(256) NOT NULL,
    CounterName    varchar(256) NOT NULL,
    GroupName      varchar(256) NOT NULL,
    UnitsString    varchar(64)  NOT NULL,
    Summary        varchar(64)  NOT NULL
);

-- パフォーマンス値: every sample
CREATE TABLE T_PF_CounterDetailedData (
    SourceComputer varchar(256) NOT NULL,
    InstanceId     varchar(256) NOT NULL,
    TargetName     varchar(256) NOT NULL,
    CounterId      bigint       NOT NULL,
    Instance       varchar(256) NOT NULL,
    CollectTime    timestamptz  NOT NULL,
    Value          numeric      NOT NULL
);

-- パフォーマンス値: hourly averages (CollectTime = the start of the hour)
CREATE TABLE T_PF_HourlyPerformanceValueData (
    SourceComputer varchar(256) NOT NULL,
    InstanceId     varchar(256) NOT NULL,
    TargetName     varchar(256) NOT NULL,
    CounterId      bigint       NOT NULL,
    Instance       varchar(256) NOT NULL,
    CollectTime    timestamptz  NOT NULL,
    Value          numeric      NOT NULL
);
