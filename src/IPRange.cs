/*
 * Holds one IPv4 address range as eight integer octets, four for the start address and four for
 * the end, together with a timeout, a community string and a time value. Two constructors fill the
 * same fields: one takes each octet directly, and the other splits dotted strings and converts
 * each part.
 */
using System;
using System.Windows.Forms;

namespace SNMPDeviceConfigControl
{
    /// <summary>
    /// Summary description for IPRange.
    /// </summary>

    public class IPRange
    {

        public int StartOctet1;
        public int StartOctet2;
        public int StartOctet3;
        public int StartOctet4;
        public int EndOctet1;
        public int EndOctet2;
        public int EndOctet3;
        public int EndOctet4;
        public int CommTimeout;
        public string Community;
        public int Time;

        /// <summary>
        /// Stores every argument as given, so octets outside 0 to 255 are kept unchanged.
        /// </summary>
        public IPRange(int startOct1, int startOct2, int startOct3, int startOct4, int endOct1, int endOct2, int endOct3, int endOct4, int timeout, string community, int time)
        {
            StartOctet1 = startOct1;
            StartOctet2 = startOct2;
            StartOctet3 = startOct3;
            StartOctet4 = startOct4;
            EndOctet1 = endOct1;
            EndOctet2 = endOct2;
            EndOctet3 = endOct3;
            EndOctet4 = endOct4;
            CommTimeout = timeout;
            Community = community;
            Time = time;
        }

        public IPRange(string strStartAddress, string strEndAddress, int iTimeOut, string strCommunity, int iTime)
        {
            // Split with a limit of 4 leaves extra dots in the last token, so "10.0.0.1.5" gives
            // "1.5" and Convert.ToInt32 throws FormatException. An address with fewer than four
            // parts throws IndexOutOfRangeException at the missing index.
            string[] tokenStartAddress = strStartAddress.Split(new Char[] { '.' }, 4);
            StartOctet1 = System.Convert.ToInt32(tokenStartAddress[0]);
            StartOctet2 = System.Convert.ToInt32(tokenStartAddress[1]);
            StartOctet3 = System.Convert.ToInt32(tokenStartAddress[2]);
            StartOctet4 = System.Convert.ToInt32(tokenStartAddress[3]);

            string[] tokenEndAddress = strEndAddress.Split(new Char[] { '.' }, 4);
            EndOctet1 = System.Convert.ToInt32(tokenEndAddress[0]);
            EndOctet2 = System.Convert.ToInt32(tokenEndAddress[1]);
            EndOctet3 = System.Convert.ToInt32(tokenEndAddress[2]);
            EndOctet4 = System.Convert.ToInt32(tokenEndAddress[3]);
            CommTimeout = iTimeOut;
            Community = strCommunity;
            Time = iTime;
        }
    }
}
