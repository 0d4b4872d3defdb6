/*
 * Declares two contracts: one lists monitorable objects and decides which to target, which to skip
 * and how to name them; the other does the same for performance counter instances, naming monitors
 * with a counter number.
 */
using System.Collections.Generic;

namespace MonitorBase
{
    interface IMonitorBase
    {
        bool FnMonObjects(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances);
        bool FnMonIgnoreObject(string objectName);
        bool FnIsMonTarget(string objectType);
        string MonitorName(string objectName);
        bool FnIsAllObjectMonitor(string instance);
    }

    interface IPerfomanceCounterBase
    {
        bool FnPerfInstances(string bomBinPath, ref CInstanceXML objInstanceXml, ref List<string> instances);
        bool FnIsPerfObject(string ObjectName);
        bool FnIgnoreInstance(string instance);
        string MonitorPerfName(string instance, int counter);
        bool FnIsAllInstancePerfMonitor(string instance);
    }
}
