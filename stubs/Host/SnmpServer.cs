// Stand-in for the host's RPC relay and the SNMP server behind it, which can't be had. The
// network is a stand-in too: network.xml in the install folder lists the devices that answer.
using System;
using System.Collections;
using System.IO;
using System.Security;
using System.Threading;
using System.Xml;
using Sauron.Moces;

namespace Host
{
	public class SnmpServer : IConfigControlContainer
	{
		private class Scan
		{
			public volatile int Done;
			public volatile bool Cancelled;
		}

		private static readonly string[] Names = { "GetConfig", "SetConfig", "Discover", "GetDiscoveryProgress", "CancelDiscovery" };
		private static readonly string[] Descriptions = {
			"Returns the server configuration with its install path.",
			"Takes the server configuration.",
			"Starts a scan of an address range for SNMP devices.",
			"Returns how many addresses the current scan has done.",
			"Stops the current scan after the address it is on." };

		private string installPath;
		private Scan current;
		private object fileLock = new object();

		public SnmpServer(string installPath)
		{
			this.installPath = installPath;
		}

		public void RPCGetMethods(ref ArrayList methods, ref ArrayList descriptions)
		{
			methods = new ArrayList(Names);
			descriptions = new ArrayList(Descriptions);
		}

		public void RPCCall(string name, ArrayList inParams, ref ArrayList outParams)
		{
			outParams = new ArrayList();
			switch (name)
			{
				case "GetConfig":
					outParams.Add("<SNMP InstallPath=\"" + SecurityElement.Escape(installPath) + "\"/>");
					break;
				case "SetConfig":
					break;
				case "Discover":
					Discover((string)inParams[0]);
					break;
				case "GetDiscoveryProgress":
					outParams.Add(current == null ? "0" : current.Done.ToString());
					break;
				case "CancelDiscovery":
					if (current != null)
						current.Cancelled = true;
					break;
				default:
					throw new ArgumentException("Unknown RPC call: " + name);
			}
		}

		private void Discover(string request)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(request);
			XmlElement root = doc.DocumentElement;
			long start = Number(root, "Start");
			long end = Number(root, "End");
			int timeout = Convert.ToInt32(root.GetAttribute("Timeout"));
			string community = root.GetAttribute("Community");

			XmlDocument network = new XmlDocument();
			network.Load(Path.Combine(installPath, "network.xml"));

			Scan scan = new Scan();
			current = scan;
			Thread thread = new Thread(delegate ()
			{
				for (long address = start; address <= end && !scan.Cancelled; address++)
				{
					string dotted = (address >> 24) + "." + ((address >> 16) & 255) + "." + ((address >> 8) & 255) + "." + (address & 255);
					XmlElement device = null;
					foreach (XmlElement candidate in network.GetElementsByTagName("Device"))
						if (candidate.GetAttribute("Address") == dotted && candidate.GetAttribute("Community") == community)
							device = candidate;
					// A silent address costs the request's timeout, as on a real network.
					if (device != null)
						Answer(device, timeout, community);
					else
						Thread.Sleep(timeout);
					scan.Done++;
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		// The four octets read as one 32-bit number, as the Discover dialog counts them.
		private static long Number(XmlElement root, string prefix)
		{
			long number = 0;
			for (int i = 1; i <= 4; i++)
				number = (number << 8) + Convert.ToInt32(root.GetAttribute(prefix + "Octet" + i));
			return number;
		}

		// Appends the answering device to SNMP.dat with every attribute the page reads.
		private void Answer(XmlElement device, int timeout, string community)
		{
			lock (fileLock)
			{
				string path = Path.Combine(installPath, "SNMP.dat");
				XmlDocument dat = new XmlDocument();
				if (File.Exists(path) && new FileInfo(path).Length > 0)
					dat.Load(path);
				else
					dat.LoadXml("<SNMP/>");
				XmlElement entry = dat.CreateElement("SNMPDevice");
				foreach (string name in new string[] { "Address", "DeviceObj", "DeviceName", "DeviceType", "SNMPVersion", "Description" })
					entry.SetAttribute(name, device.GetAttribute(name));
				entry.SetAttribute("CommTimeOut", timeout.ToString());
				entry.SetAttribute("Community", community);
				entry.SetAttribute("DevicePort", "161");
				entry.SetAttribute("MIB", "");
				entry.SetAttribute("MIBFilter", "");
				foreach (string name in new string[] { "PingRate", "CommRetries", "MaxItemsPerMsg", "Listen", "ReadOnly", "WriteOnly", "ReadWrite", "Notify", "Deprecated", "Obsolete", "Configured" })
					entry.SetAttribute(name, "0");
				dat.DocumentElement.AppendChild(entry);
				dat.Save(path);
			}
		}
	}
}
