/*
 * Carries the settings of one SNMP device as public string and int fields. Its only constructor
 * copies each of its 23 arguments into the matching field, with no checks or conversion, so
 * whatever the caller passes is what the object holds.
 */
using System;
using System.Windows.Forms;
using System.Security;

namespace SNMPDeviceConfigControl
{
    /// <summary>
    /// Summary description for SNMPDevice.
    /// </summary>
    public class SNMPDevice
    {

        public string DeviceName;
        public string Address;
        public string SNMPVersion;
        public string DeviceObj;
        public string DeviceType;
        public string Description;

        public int DevicePort;
        public int CommTimeOut;
        public int PingRate;
        public int CommRetries;
        public string Community;
        public string MIB;
        public string MIBFilter;
        public int MaxItemsPerMsg;
        public int Listen;
        public int ReadOnly;
        public int WriteOnly;
        public int ReadWrite;
        public int Notify;
        public int Deprecated;
        public int Obsolete;
        public int Configured;

        /// <summary>
        /// Only the constructor argument sets this here, and nothing in this class changes it
        /// later.
        /// </summary>
        public int Dirty;

        /// <summary>
        /// The parameter order differs from the field order. The version, type and description
        /// parameters come after obsolete, and deviceObj sits between configured and dirty.
        /// Positional calls must follow this parameter list, not the field declarations, or values
        /// land in the wrong fields.
        /// </summary>
        public SNMPDevice(string name, string address, int port, int timeout, int ping, int retries, string community, string mib, string filter, int max, int listen, int read, int write, int readwrite, int notify, int deprecated, int obsolete, string version, string type, string description, int configured, string deviceObj, int dirty)
        {
            DeviceName = name;
            Address = address;
            DevicePort = port;
            CommTimeOut = timeout;
            PingRate = ping;
            CommRetries = retries;
            Community = community;
            MIB = mib;
            MIBFilter = filter;
            MaxItemsPerMsg = max;
            Listen = listen;
            ReadOnly = read;
            WriteOnly = write;
            ReadWrite = readwrite;
            Notify = notify;
            Deprecated = deprecated;
            Obsolete = obsolete;
            SNMPVersion = version;
            DeviceObj = deviceObj;
            DeviceType = type;
            Description = description;
            Configured = configured;
            Dirty = dirty;
        }
    }
}
