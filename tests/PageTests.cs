using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace SNMPDeviceConfigControl.Tests
{
	public class PageTests
	{
		private static string Device(string name, string address, string obj, string description, string mib = "", int configured = 0)
		{
			return "<SNMPDevice DeviceName=\"" + name + "\" Address=\"" + address + "\" DeviceObj=\"" + obj + "\" Description=\"" + description
				+ "\" MIB=\"" + mib + "\" Configured=\"" + configured + "\" DeviceType=\"Router\" SNMPVersion=\"2\" DevicePort=\"161\" CommTimeOut=\"1000\""
				+ " PingRate=\"0\" CommRetries=\"0\" Community=\"public\" MIBFilter=\"\" MaxItemsPerMsg=\"0\" Listen=\"0\" ReadOnly=\"0\""
				+ " WriteOnly=\"0\" ReadWrite=\"0\" Notify=\"0\" Deprecated=\"0\" Obsolete=\"0\"/>";
		}

		private static readonly string TwoDevices = "<SNMP>" + Device("Router1", "192.0.2.1", "1.3.6.1.4.1.9.1.1", "Core router", "", -1)
			+ Device("Switch5", "192.0.2.5", "1.3.6.1.4.1.9.5", "Edge switch") + "</SNMP>";

		/// <summary>
		/// Reads SNMP.dat from disk on every call, so it shows what the page last saved. It returns
		/// null when no entry has that address, and the address goes into the XPath as it stands.
		/// </summary>
		private static XmlElement Saved(PageRun run, string address)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(run.Dat);
			return (XmlElement)doc.SelectSingleNode("//SNMPDevice[@Address='" + address + "']");
		}

		[Fact]
		public void StartLoadsTheDataFileIntoTheListAndSavesItBack()
		{
			// Two MIB paths joined by an encoded CR LF. The MISSING one is expected to be reported
			// by name, and the saved MIB keeps only the other path.
			string mibs = "{dir}/Devices/SAMPLE-MIB.txt&#xD;&#xA;{dir}/Devices/MISSING-MIB";
			string dat = "<SNMP>" + Device("Router1", "192.0.2.1", "1.3.6.1.4.1.9.1.1", "", mibs, -1)
				+ Device("Broken", "192.0.2.7", "1.7", "").Replace("PingRate=\"0\"", "PingRate=\"x\"")
				+ Device("Switch5", "192.0.2.5", "1.3.6.1.4.1.9.5", "Edge switch", "{dir}/Devices/SAMPLE-MIB.txt")
				+ Device("Renamed", "192.0.2.1", "1.3.6.1.4.1.9.1.2", "Filled in") + "</SNMP>";
			PageRun.Run(dat, run =>
			{
				Assert.Equal(2, run.List.Items.Count);
				Assert.Equal(new[] { "Router1", "Yes", "192.0.2.1", "1.3.6.1.4.1.9.1.2", "Filled in" }, run.Row(run.Item("192.0.2.1").Index));
				Assert.Equal(new[] { "Switch5", "No", "192.0.2.5", "1.3.6.1.4.1.9.5", "Edge switch" }, run.Row(run.Item("192.0.2.5").Index));
				Assert.Contains(run.Messages, m => m.Contains("MISSING-MIB"));
				Assert.Contains(run.Messages, m => m.StartsWith("Could not read a device in SNMP.dat") && m.Contains("Broken"));

				// Counts saved entries by splitting on the element's opening text: two entries
				// give three pieces. So the rewritten file holds the merged duplicate as one entry
				// and drops Broken.
				Assert.Equal(2, run.Dat.Split(new[] { "<SNMPDevice" }, StringSplitOptions.None).Length - 1);
				XmlElement router = Saved(run, "192.0.2.1");
				Assert.Equal(run.Dir + "/Devices/SAMPLE-MIB.txt", router.GetAttribute("MIB"));
				Assert.Equal("1.3.6.1.4.1.9.1.2", router.GetAttribute("DeviceObj"));
				Assert.Equal("Filled in", router.GetAttribute("Description"));
			});
		}

		[Fact]
		public void ClickingAColumnHeaderSortsByItAndASecondClickReverses()
		{
			string dat = "<SNMP>" + Device("Bravo", "192.0.2.2", "1.2", "b") + Device("Alpha", "192.0.2.3", "1.3", "a")
				+ Device("Charlie", "192.0.2.1", "1.1", "c") + "</SNMP>";
			PageRun.Run(dat, run =>
			{
				Func<string> names = () => run.List.Items[0].Text + " " + run.List.Items[1].Text + " " + run.List.Items[2].Text;
				// Column 2 is the address (Charlie .1, Bravo .2, Alpha .3), so sorting it gives
				// Charlie Bravo Alpha. Column 0 then sorts by name, and a second click on column 0
				// reverses that order.
				PageRun.Raise(run.List, "OnColumnClick", new ColumnClickEventArgs(2));
				Assert.Equal("Charlie Bravo Alpha", names());
				PageRun.Raise(run.List, "OnColumnClick", new ColumnClickEventArgs(0));
				Assert.Equal("Alpha Bravo Charlie", names());
				PageRun.Raise(run.List, "OnColumnClick", new ColumnClickEventArgs(0));
				Assert.Equal("Charlie Bravo Alpha", names());
			});
		}

		private static Action<Form> DiscoverRange(string start, string end)
		{
			return form =>
			{
				PageRun.Find<TextBox>(form, "textBoxStart").Text = start;
				PageRun.Find<TextBox>(form, "textBoxEnd").Text = end;
				PageRun.Find<NumericUpDown>(form, "numericTimeout").Value = 10;
				PageRun.Find<TextBox>(form, "textBoxCommunity").Text = "public";
				PageRun.Click(form, "buttonOK");
			};
		}

		[Fact]
		public void DiscoveryListsAndSavesTheDevicesThatAnswerInTheRangeOnTheCommunity()
		{
			PageRun.Run(TwoDevices, run =>
			{
				// The page's field button1 is the button that opens the Discover dialog in this
				// test.
				Button discover = (Button)run.Field("button1");
				int completeShown = 0;
				// Answers are used in order: first the range dialog, then the dialog that the
				// finished scan opens.
				run.Then(DiscoverRange("192.0.2.1", "192.0.2.20"));
				run.Then(form =>
				{
					Assert.IsType<DiscoverCompleteDialog>(form);
					completeShown++;
					// Ticked before OK, so the second scan below must leave completeShown at 1 and
					// needs no answer queued for this dialog.
					PageRun.Find<CheckBox>(form, "checkBoxDoNotShow").Checked = true;
					PageRun.Click(form, "buttonOK");
				});
				discover.PerformClick();

				Assert.Equal(1, completeShown);
				// Switch10 is expected to come from network.xml on the public community. The
				// address .12 lies inside the range but must not answer, and .40 lies past the end
				// of the range.
				Assert.Equal(new[] { "Switch10", "Yes", "192.0.2.10", "1.3.6.1.4.1.11.2.3.7.11", "Floor switch" }, run.Row(run.Item("192.0.2.10").Index));
				Assert.NotNull(run.Item("192.0.2.1"));
				Assert.Null(run.Item("192.0.2.12"));
				Assert.Null(run.Item("192.0.2.40"));
				Assert.Equal("Switch10", Saved(run, "192.0.2.10").GetAttribute("DeviceName"));
				Assert.Null(Saved(run, "192.0.2.12"));
				Assert.True(run.Page.ParentForm.ParentForm.Visible);

				// The dialog opens with the range it sent; "Do not show this again" holds.
				string shownStart = null;
				run.Then(form =>
				{
					shownStart = PageRun.Find<TextBox>(form, "textBoxStart").Text;
					DiscoverRange("192.0.2.30", "192.0.2.45")(form);
				});
				discover.PerformClick();
				Assert.Equal("192.0.2.1", shownStart);
				// The second range runs from .30 to .45, so this scan is expected to find .40.
				Assert.NotNull(run.Item("192.0.2.40"));
				Assert.Equal(1, completeShown);
			});
		}

		[Fact]
		public void DiscoveryRefusesAMalformedAddressAndKeepsTheDialogOpen()
		{
			PageRun.Run(TwoDevices, run =>
			{
				bool reopened = false;
				// The start address has only three octets. One message is expected, then the
				// dialog reopens and the second answer cancels it.
				run.Then(DiscoverRange("192.0.2", "192.0.2.20"));
				run.Then(form =>
				{
					reopened = form is Discover;
					PageRun.Click(form, "buttonCancel");
				});
				((Button)run.Field("button1")).PerformClick();

				Assert.True(reopened);
				Assert.Single(run.Messages);
				// The stored range is expected to stay unset, with StartOctet1 at 0 rather than
				// 192.
				IPRange range = (IPRange)run.Field("range");
				Assert.Equal(0, range.StartOctet1);
				Assert.Equal(2, run.List.Items.Count);
			});
		}

		/// <summary>
		/// The port argument is a whole attribute text, so passing an empty string leaves devPort
		/// out, which is what the NoPort entry below relies on.
		/// </summary>
		private static string Link(string address, string name, string port, string mib = "")
		{
			return "<CSnmpDevLink devAddr=\"" + address + "\" name=\"" + name + "\"" + port + " commTimeOut=\"20\" pingRate=\"5\" commRetries=\"2\" maxItemsPerMsg=\"20\""
				+ " listen=\"0\" readOnly=\"-1\" writeOnly=\"0\" readWrite=\"0\" notify=\"0\" deprecated=\"0\" obsolete=\"-1\" community=\"public\" devMIB=\"" + mib + "\" devMIBFilter=\"sys\" description=\"\"/>";
		}

		// Imports the given file through the page's file dialog.
		private static void Import(PageRun run, string config)
		{
			string file = Path.Combine(run.Dir, "legacy.xml");
			File.WriteAllText(file, config);
			// The dialog opens in the run's folder; elsewhere it may first say that its folder is missing.
			((OpenFileDialog)run.Field("openFileDialog1")).InitialDirectory = run.Dir;
			// Types the path into the file dialog's editable combo box and presses Open later
			// through BeginInvoke, so the dialogs that the import then opens get answered too.
			run.Then(form =>
			{
				foreach (Control control in form.Controls)
					if (control.GetType() == typeof(ComboBox) && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown)
						control.Text = file;
				foreach (Control control in form.Controls)
					if (control is Button && control.Text == "Open")
						form.BeginInvoke(new MethodInvoker(((Button)control).PerformClick));
			});
			((Button)run.Field("btnImportConfig")).PerformClick();
		}

		[Fact]
		public void ImportTakesTheSettingsOfEachAnsweringDevice()
		{
			string mib = "{dir}/Devices/SAMPLE-MIB.txt";
			PageRun.Run("<SNMP>" + Device("Router1", "192.0.2.1", "1.3.6.1.4.1.9.1.1", "Core router", mib, -1) + "</SNMP>", run =>
			{
				// FloorSwitch on port 1161 is expected to answer. Ghost at .99 is expected to fail
				// with the single message checked below, and nothing else may be reported.
				Import(run, "<Config>" + Link("192.0.2.10", "FloorSwitch", " devPort=\"1161\"", run.Dir + "/Devices/SAMPLE-MIB.txt")
					+ Link("192.0.2.99", "Ghost", " devPort=\"161\"") + "</Config>");

				Assert.Equal(new[] { "Failed to import SNMP device at address [192.0.2.99].  Please make sure the device is reachable and configurable." }, run.Messages);
				Assert.Null(run.Item("192.0.2.99"));
				// The name comes from the import file, while DeviceObj and Description are
				// expected to come from the device's answer.
				Assert.Equal(new[] { "FloorSwitch", "Yes", "192.0.2.10", "1.3.6.1.4.1.11.2.3.7.11", "Floor switch" }, run.Row(run.Item("192.0.2.10").Index));
				XmlElement saved = Saved(run, "192.0.2.10");
				// Each setting is the import file's value under its capitalised name: devPort
				// 1161, pingRate 5, readOnly and obsolete -1, devMIBFilter sys.
				Assert.Equal("1161", saved.GetAttribute("DevicePort"));
				Assert.Equal("5", saved.GetAttribute("PingRate"));
				Assert.Equal("2", saved.GetAttribute("CommRetries"));
				Assert.Equal("20", saved.GetAttribute("MaxItemsPerMsg"));
				Assert.Equal("-1", saved.GetAttribute("ReadOnly"));
				Assert.Equal("-1", saved.GetAttribute("Obsolete"));
				Assert.Equal("sys", saved.GetAttribute("MIBFilter"));
				Assert.Equal(run.Dir + "/Devices/SAMPLE-MIB.txt", saved.GetAttribute("MIB"));
				Assert.True(run.Page.ParentForm.ParentForm.Visible);
			});
		}

		[Fact]
		public void ImportStopsAtCancelAndWithAMessageOnAnEntryWithoutPort()
		{
			PageRun.Run(TwoDevices, run =>
			{
				// Cancel pressed while the server waits on a silent first device stops the import there.
				string said = null;
				// CancelProgress needs a thread of its own, because this thread stays inside
				// Import until the page's dialogs close.
				Thread cancel = new Thread(() => said = run.CancelProgress());
				cancel.Start();
				// Raising the first entry's timeout from 20 to 3000 keeps the server busy long
				// enough for Cancel to arrive before Printer at .40 is reached.
				Import(run, "<Config>" + Link("192.0.2.99", "Silent", " devPort=\"161\"").Replace("commTimeOut=\"20\"", "commTimeOut=\"3000\"")
					+ Link("192.0.2.40", "Printer", " devPort=\"161\"") + "</Config>");
				cancel.Join();

				Assert.Equal("Discovery Cancelled", said);
				Assert.Null(run.Item("192.0.2.40"));
				Assert.Null(Saved(run, "192.0.2.40"));
				Assert.True(run.Page.ParentForm.ParentForm.Visible);

				// FloorSwitch is expected to be taken, then the entry without devPort is expected
				// to stop the import with a message.
				Import(run, "<Config>" + Link("192.0.2.10", "FloorSwitch", " devPort=\"1161\"") + Link("192.0.2.40", "NoPort", "") + "</Config>");

				Assert.Contains(run.Messages, m => m.EndsWith("The import was stopped."));
				// trd is the page's worker thread. It must end within 5 seconds so that the run's
				// Dispose does not wait on it.
				Assert.True(((Thread)run.Field("trd")).Join(5000));
				Assert.True(run.Page.ParentForm.ParentForm.Visible);
				Assert.Equal("FloorSwitch", run.Item("192.0.2.10").Text);
				Assert.Null(run.Item("192.0.2.40"));
			});
		}

		private static void DoubleClick(PageRun run, ListViewItem item)
		{
			item.Selected = true;
			PageRun.Raise(run.List, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			PageRun.Raise(run.List, "OnDoubleClick", EventArgs.Empty);
		}

		[Fact]
		public void DoubleClickEditsTheDeviceAndRefusesADuplicateName()
		{
			PageRun.Run(TwoDevices, run =>
			{
				run.Then(form =>
				{
					// The edit dialog is expected to open on Switch5's address. The name, the
					// description and Configured are then changed.
					Assert.Equal("192.0.2.5", PageRun.Find<TextBox>(form, "textBoxAddress").Text);
					PageRun.Find<TextBox>(form, "textBoxDeviceName").Text = "Switch-A";
					PageRun.Find<TextBox>(form, "textBoxDescription").Text = "Edited";
					PageRun.Find<CheckBox>(form, "checkBoxConfigured").Checked = true;
					PageRun.Click(form, "buttonOK");
				});
				DoubleClick(run, run.Item("192.0.2.5"));

				Assert.Equal(new[] { "Switch-A", "Yes", "192.0.2.5", "1.3.6.1.4.1.9.5", "Edited" }, run.Row(run.Item("192.0.2.5").Index));
				XmlElement saved = Saved(run, "192.0.2.5");
				Assert.Equal("Switch-A", saved.GetAttribute("DeviceName"));
				Assert.Equal("Edited", saved.GetAttribute("Description"));
				// A ticked box is saved as -1, the same value that is listed as Yes.
				Assert.Equal("-1", saved.GetAttribute("Configured"));

				int opened = 0;
				// Queued twice. The first pass offers the taken name Router1 and presses OK, which
				// is expected to be refused with a message and to reopen the dialog. The second
				// pass presses Cancel.
				Action<Form> duplicate = form =>
				{
					opened++;
					PageRun.Find<TextBox>(form, "textBoxDeviceName").Text = "Router1";
					PageRun.Click(form, opened == 1 ? "buttonOK" : "buttonCancel");
				};
				run.Then(duplicate);
				run.Then(duplicate);
				// Clears the selection so that only .5 is selected when the double click arrives.
				run.List.SelectedItems.Clear();
				DoubleClick(run, run.Item("192.0.2.5"));

				Assert.Equal(2, opened);
				Assert.Contains("Device Name already exists", run.Messages);
				Assert.Equal("Switch-A", run.Item("192.0.2.5").Text);

				// The refused name is gone with the Cancel: the next save, here a removal, keeps the old one.
				run.List.SelectedItems.Clear();
				run.Item("192.0.2.1").Selected = true;
				// Removal asks for confirmation, and this answer presses OK.
				run.Then(form => PageRun.Click(form, "buttonOK"));
				((Button)run.Field("removeDevLink")).PerformClick();
				Assert.Null(Saved(run, "192.0.2.1"));
				Assert.Equal("Switch-A", Saved(run, "192.0.2.5").GetAttribute("DeviceName"));
			});
		}

		[Fact]
		public void RemoveTakesTheSelectedDevicesOrElseTheFocusedOne()
		{
			string dat = "<SNMP>" + Device("A", "192.0.2.1", "1.1", "a") + Device("B", "192.0.2.2", "1.2", "b")
				+ Device("C", "192.0.2.3", "1.3", "c") + "</SNMP>";
			PageRun.Run(dat, run =>
			{
				Button remove = (Button)run.Field("removeDevLink");
				string named = null;
				Action<Form> confirm = form =>
				{
					named = PageRun.Find<Label>(form, "labelDevices").Text;
					PageRun.Click(form, "buttonOK");
				};
				// With two rows selected, the confirmation is expected to name A and C, and both
				// must leave the list and the file.
				run.Item("192.0.2.1").Selected = true;
				run.Item("192.0.2.3").Selected = true;
				run.Then(confirm);
				remove.PerformClick();

				Assert.Contains("A", named);
				Assert.Contains("C", named);
				Assert.Equal("B", ((ListViewItem)Assert.Single(run.List.Items)).Text);
				Assert.Null(Saved(run, "192.0.2.1"));
				Assert.Null(Saved(run, "192.0.2.3"));
				Assert.NotNull(Saved(run, "192.0.2.2"));

				run.List.SelectedItems.Clear();
				// With nothing selected, pressing Delete is expected to remove the focused row.
				// labelDevices then reads "B" followed by two spaces.
				run.List.FocusedItem = run.Item("192.0.2.2");
				run.Then(confirm);
				PageRun.Raise(run.List, "OnKeyDown", new KeyEventArgs(Keys.Delete));

				Assert.Equal("B  ", named);
				Assert.Empty(run.List.Items);
				Assert.Null(Saved(run, "192.0.2.2"));
			});
		}
	}
}
