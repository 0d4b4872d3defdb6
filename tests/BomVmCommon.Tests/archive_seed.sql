-- A small test archive for bom6_archive.sql: source computer BOMSRV, instance VMINST01,
-- the host esx01 (TargetName '') and the guests vm-guest01 and vm-guest02, 2026-11-01 00:00 to 2026-11-02 23:40 UTC.
-- Inventory and storage every 6 hours (k = 0..7), performance samples every 20 minutes (i = 0..143).

INSERT INTO T_AM_Target VALUES
    ('BOMSRV', 'VMINST01', '', 'esx01'),
    ('BOMSRV', 'VMINST01', 'vm-guest01', 'vm-guest01'),
    ('BOMSRV', 'VMINST01', 'vm-guest02', 'vm-guest02');

-- Properties (value '{k}' = the scan number), present in scans first_k..last_k
INSERT INTO T_AM_InventoryJournal
SELECT 'BOMSRV', 'VMINST01', p.target, timestamptz '2026-11-01 00:00+00' + k * interval '6 hours', p.name, replace(p.value, '{k}', k::text)
FROM generate_series(0, 7) k CROSS JOIN (VALUES
    ('', 'config.product.name', 'VMware ESXi', 0, 7),
    ('', 'config.product.version', '6.7.0', 0, 7),
    ('', 'config.name', 'esx01', 0, 7),
    ('', 'hardware.vendor', 'Example Computers', 0, 7),
    ('', 'hardware.model', 'EX-2000', 0, 7),
    ('', 'hardware.cpuModel', 'Example CPU 2.40GHz', 0, 7),
    ('', 'hardware.cpuMhz', '2400', 0, 7),
    ('', 'hardware.numCpuPkgs', '2', 0, 7),
    ('', 'hardware.numCpuCores', '8', 0, 7),
    ('', 'hardware.numCpuThreads', '16', 0, 7),
    ('', 'hardware.numNics', '2', 0, 7),
    ('', 'runtime.isMaintenanceMode', '0', 0, 7),
    ('', 'hardware.memorySize', '68719476736', 0, 7),
    ('', 'runtime.powerState', '1', 0, 7),
    ('', 'network.consoleVnic.0.spec.ip.ipAddress', '192.0.2.10', 0, 7),
    ('', 'network.vnic.0.spec.ip.ipAddress', '192.0.2.11', 0, 7),
    ('', 'cpuStatusInfo.0.sensorType', 'プロセッサ', 0, 7),
    ('', 'cpuStatusInfo.0.name', 'CPU1', 0, 7),
    ('', 'cpuStatusInfo.0.status', '標準', 0, 7),
    ('', 'memoryStatusInfo.0.sensorType', 'メモリ', 0, 7),
    ('', 'memoryStatusInfo.0.name', 'DIMM A1', 0, 7),
    ('', 'memoryStatusInfo.0.status', '標準', 0, 7),
    ('', 'storageStatusInfo.0.sensorType', 'ストレージ', 0, 7),
    ('', 'storageStatusInfo.0.name', 'Disk 0', 0, 7),
    ('', 'storageStatusInfo.0.status', '標準', 0, 7),
    ('', 'numericSensorInfo.0.sensorType', 'ファン', 0, 7),
    ('', 'numericSensorInfo.0.name', 'FAN1', 0, 7),
    ('', 'numericSensorInfo.0.status', '標準', 0, 7),
    ('', 'numericSensorInfo.0.currentReading', '3{k}00 RPM', 0, 7),
    ('', 'numericSensorInfo.1.sensorType', '温度', 0, 7),
    ('', 'numericSensorInfo.1.name', 'CPU1 Temp', 0, 7),
    ('', 'numericSensorInfo.1.status', '標準', 0, 6),
    ('', 'numericSensorInfo.1.status', '警告', 7, 7),
    ('', 'numericSensorInfo.1.currentReading', '4{k} C', 0, 7),
    ('vm-guest01', 'config.name', 'vm-guest01', 0, 7),
    ('vm-guest01', 'config.guestFullName', 'Debian GNU/Linux 12 (64-bit)', 0, 7),
    ('vm-guest01', 'config.version', 'vmx-14', 0, 7),
    ('vm-guest01', 'config.numCpu', '2', 0, 7),
    ('vm-guest01', 'config.memorySizeMB', '4096', 0, 7),
    ('vm-guest01', 'runtime.memoryOverhead', '41943040', 0, 7),
    ('vm-guest01', 'guest.toolsStatus', '3', 0, 7),
    ('vm-guest01', 'guest.hostName', 'guest01.example.com', 0, 7),
    ('vm-guest01', 'runtime.powerState', '1', 0, 7),
    ('vm-guest01', 'storage.committed', '21474836480', 0, 7),
    ('vm-guest01', 'storage.unshared', '21474836480', 0, 7),
    ('vm-guest01', 'storage.uncommitted', '10737418240', 0, 7),
    ('vm-guest01', 'guest.net.0.network', 'VM Network', 0, 7),
    ('vm-guest01', 'guest.net.0.ipAddress.0', '192.0.2.21', 0, 7),
    ('vm-guest02', 'config.name', 'vm-guest02', 0, 7),
    ('vm-guest02', 'config.guestFullName', 'Microsoft Windows Server 2019 (64-bit)', 0, 7),
    ('vm-guest02', 'config.version', 'vmx-14', 0, 7),
    ('vm-guest02', 'config.numCpu', '4', 0, 7),
    ('vm-guest02', 'config.memorySizeMB', '8192', 0, 3),
    ('vm-guest02', 'config.memorySizeMB', '16384', 4, 7),
    ('vm-guest02', 'runtime.memoryOverhead', '83886080', 0, 7),
    ('vm-guest02', 'guest.toolsStatus', '3', 0, 7),
    ('vm-guest02', 'guest.hostName', 'guest02.example.com', 0, 7),
    ('vm-guest02', 'runtime.powerState', '1', 0, 5),
    ('vm-guest02', 'runtime.powerState', '0', 6, 7),
    ('vm-guest02', 'storage.committed', '42949672960', 0, 7),
    ('vm-guest02', 'storage.unshared', '42949672960', 0, 7),
    ('vm-guest02', 'storage.uncommitted', '21474836480', 0, 7)
) p(target, name, value, first_k, last_k)
WHERE k BETWEEN p.first_k AND p.last_k;

-- Datastores of the host and drives of the guests: used = base + k GiB
INSERT INTO T_AM_HostStorageJournal
SELECT 'BOMSRV', 'VMINST01', d.target, timestamptz '2026-11-01 00:00+00' + k * interval '6 hours', d.name,
       d.capacity - (d.used + k) * 1073741824::bigint, d.capacity, d.type
FROM generate_series(0, 7) k CROSS JOIN (VALUES
    ('', 'datastore1', 536870912000, 100, 'VMFS'),
    ('', 'datastore2', 1073741824000, 400, 'VMFS'),
    ('vm-guest01', '/', 53687091200, 10, '2'),
    ('vm-guest02', 'C:\', 107374182400, 40, '2'),
    ('vm-guest02', 'D:\', 107374182400, 20, '2')
) d(target, name, capacity, used, type);

-- Counters (the viewer's default ids): on every target, instance '' ; cpu.usage also per core on the host
INSERT INTO T_PF_PerformanceCounter
SELECT 'BOMSRV', 'VMINST01', t.target, c.id, i.instance, c.name, c.grp, c.unit, 'average'
FROM (VALUES (''), ('vm-guest01'), ('vm-guest02')) t(target)
CROSS JOIN (VALUES
    (1, 'usage', 'cpu', '%'), (5, 'usagemhz', 'cpu', 'MHz'),
    (65537, 'usage', 'mem', '%'), (65541, 'granted', 'mem', 'KB'), (65545, 'active', 'mem', 'KB'),
    (65549, 'shared', 'mem', 'KB'), (65582, 'vmmemctl', 'mem', 'KB'), (65591, 'swapped', 'mem', 'KB'),
    (65611, 'consumed', 'mem', 'KB'), (65621, 'compressed', 'mem', 'KB'),
    (131073, 'usage', 'disk', 'KBps'), (131078, 'read', 'disk', 'KBps'), (131079, 'write', 'disk', 'KBps'),
    (196609, 'usage', 'net', 'KBps'), (196614, 'received', 'net', 'KBps'), (196615, 'transmitted', 'net', 'KBps')
) c(id, name, grp, unit)
CROSS JOIN (VALUES (''), ('0'), ('1')) i(instance)
WHERE i.instance = '' OR (t.target = '' AND c.id = 1);

-- Samples: value = (counter id % 50) + (target number * 10) + (i % 6)
INSERT INTO T_PF_CounterDetailedData
SELECT SourceComputer, InstanceId, TargetName, CounterId, Instance, timestamptz '2026-11-01 00:00+00' + i * interval '20 minutes',
       CounterId % 50 + (CASE TargetName WHEN '' THEN 0 WHEN 'vm-guest01' THEN 10 ELSE 20 END) + i % 6
FROM T_PF_PerformanceCounter CROSS JOIN generate_series(0, 143) i;

INSERT INTO T_PF_HourlyPerformanceValueData
SELECT SourceComputer, InstanceId, TargetName, CounterId, Instance, date_trunc('hour', CollectTime), avg(Value)
FROM T_PF_CounterDetailedData
GROUP BY SourceComputer, InstanceId, TargetName, CounterId, Instance, date_trunc('hour', CollectTime);
