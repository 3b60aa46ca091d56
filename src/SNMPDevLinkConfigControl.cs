/*
 * Edits one SNMPDevice. The constructor loads every shown field of the device into the controls,
 * and OK writes the editable ones back before closing with OK. Address, object identifier, device
 * type and SNMP version are read-only here and are never written back. The MIB paths are stored as
 * one CRLF-separated string and shown one per line. Browse opens in the Devices folder under
 * installPath and appends the chosen files.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SNMPDeviceConfigControl
{
	/// <summary>
	/// Shows the settings of one SNMP device for viewing and editing. OK copies the edited
	/// values into the SNMPDevice it was given; Cancel leaves the device as it was.
	/// </summary>
	public class SNMPDevLinkConfigControl : System.Windows.Forms.Form
	{
		#region Designer Stuff

		private System.Windows.Forms.Label labelDeviceName;
		private System.Windows.Forms.TextBox textBoxDeviceName;
		private System.Windows.Forms.Label labelAddress;
		private System.Windows.Forms.TextBox textBoxAddress;
		private System.Windows.Forms.Label labelDeviceObj;
		private System.Windows.Forms.TextBox textBoxDeviceObj;
		private System.Windows.Forms.Label labelDeviceType;
		private System.Windows.Forms.TextBox textBoxDeviceType;
		private System.Windows.Forms.Label labelSNMPVersion;
		private System.Windows.Forms.TextBox textBoxSNMPVersion;
		private System.Windows.Forms.Label labelCommunity;
		private System.Windows.Forms.TextBox textBoxCommunity;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelMIBFilter;
		private System.Windows.Forms.TextBox textBoxMIBFilter;
		private System.Windows.Forms.Label labelMIB;
		private System.Windows.Forms.TextBox textBoxMIB;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Label labelDevicePort;
		private System.Windows.Forms.NumericUpDown numericDevicePort;
		private System.Windows.Forms.Label labelCommTimeOut;
		private System.Windows.Forms.NumericUpDown numericCommTimeOut;
		private System.Windows.Forms.Label labelPingRate;
		private System.Windows.Forms.NumericUpDown numericPingRate;
		private System.Windows.Forms.Label labelCommRetries;
		private System.Windows.Forms.NumericUpDown numericCommRetries;
		private System.Windows.Forms.Label labelMaxItemsPerMsg;
		private System.Windows.Forms.NumericUpDown numericMaxItemsPerMsg;
		private System.Windows.Forms.CheckBox checkBoxConfigured;
		private System.Windows.Forms.CheckBox checkBoxListen;
		private System.Windows.Forms.CheckBox checkBoxReadOnly;
		private System.Windows.Forms.CheckBox checkBoxWriteOnly;
		private System.Windows.Forms.CheckBox checkBoxReadWrite;
		private System.Windows.Forms.CheckBox checkBoxNotify;
		private System.Windows.Forms.CheckBox checkBoxDeprecated;
		private System.Windows.Forms.CheckBox checkBoxObsolete;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialogMIB;

		#endregion Designer Stuff

		private SNMPDevice link;
		private string installPath;

		/// <summary>
		/// link.MIB must not be null, since it is split below. installPath is used only as the
		/// starting folder for Browse.
		/// </summary>
		public SNMPDevLinkConfigControl(SNMPDevice link, string installPath)
		{
			InitializeComponent();
			this.link = link;
			this.installPath = installPath;

			textBoxDeviceName.Text = link.DeviceName;
			textBoxAddress.Text = link.Address;
			textBoxDeviceObj.Text = link.DeviceObj;
			textBoxDeviceType.Text = link.DeviceType;
			textBoxSNMPVersion.Text = link.SNMPVersion;
			textBoxCommunity.Text = link.Community;
			textBoxDescription.Text = link.Description;
			textBoxMIBFilter.Text = link.MIBFilter;
			// One MIB path a line
			textBoxMIB.Lines = link.MIB.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
			// All five numeric controls are widened to the full int range, so any stored int can
			// be shown without setting Value throwing.
			numericDevicePort.Value = link.DevicePort;
			numericCommTimeOut.Value = link.CommTimeOut;
			numericPingRate.Value = link.PingRate;
			numericCommRetries.Value = link.CommRetries;
			numericMaxItemsPerMsg.Value = link.MaxItemsPerMsg;
			// The flags are stored as -1 for true and 0 for false; any other value shows ticked.
			checkBoxConfigured.Checked = link.Configured != 0;
			checkBoxListen.Checked = link.Listen != 0;
			checkBoxReadOnly.Checked = link.ReadOnly != 0;
			checkBoxWriteOnly.Checked = link.WriteOnly != 0;
			checkBoxReadWrite.Checked = link.ReadWrite != 0;
			checkBoxNotify.Checked = link.Notify != 0;
			checkBoxDeprecated.Checked = link.Deprecated != 0;
			checkBoxObsolete.Checked = link.Obsolete != 0;
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.labelDeviceName = new System.Windows.Forms.Label();
			this.textBoxDeviceName = new System.Windows.Forms.TextBox();
			this.labelAddress = new System.Windows.Forms.Label();
			this.textBoxAddress = new System.Windows.Forms.TextBox();
			this.labelDeviceObj = new System.Windows.Forms.Label();
			this.textBoxDeviceObj = new System.Windows.Forms.TextBox();
			this.labelDeviceType = new System.Windows.Forms.Label();
			this.textBoxDeviceType = new System.Windows.Forms.TextBox();
			this.labelSNMPVersion = new System.Windows.Forms.Label();
			this.textBoxSNMPVersion = new System.Windows.Forms.TextBox();
			this.labelCommunity = new System.Windows.Forms.Label();
			this.textBoxCommunity = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelMIBFilter = new System.Windows.Forms.Label();
			this.textBoxMIBFilter = new System.Windows.Forms.TextBox();
			this.labelMIB = new System.Windows.Forms.Label();
			this.textBoxMIB = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.labelDevicePort = new System.Windows.Forms.Label();
			this.numericDevicePort = new System.Windows.Forms.NumericUpDown();
			this.labelCommTimeOut = new System.Windows.Forms.Label();
			this.numericCommTimeOut = new System.Windows.Forms.NumericUpDown();
			this.labelPingRate = new System.Windows.Forms.Label();
			this.numericPingRate = new System.Windows.Forms.NumericUpDown();
			this.labelCommRetries = new System.Windows.Forms.Label();
			this.numericCommRetries = new System.Windows.Forms.NumericUpDown();
			this.labelMaxItemsPerMsg = new System.Windows.Forms.Label();
			this.numericMaxItemsPerMsg = new System.Windows.Forms.NumericUpDown();
			this.checkBoxConfigured = new System.Windows.Forms.CheckBox();
			this.checkBoxListen = new System.Windows.Forms.CheckBox();
			this.checkBoxReadOnly = new System.Windows.Forms.CheckBox();
			this.checkBoxWriteOnly = new System.Windows.Forms.CheckBox();
			this.checkBoxReadWrite = new System.Windows.Forms.CheckBox();
			this.checkBoxNotify = new System.Windows.Forms.CheckBox();
			this.checkBoxDeprecated = new System.Windows.Forms.CheckBox();
			this.checkBoxObsolete = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.openFileDialogMIB = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericDevicePort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCommTimeOut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPingRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCommRetries)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericMaxItemsPerMsg)).BeginInit();
			this.SuspendLayout();
			// 
			// labelDeviceName
			// 
			this.labelDeviceName.Location = new System.Drawing.Point(16, 16);
			this.labelDeviceName.Name = "labelDeviceName";
			this.labelDeviceName.Size = new System.Drawing.Size(112, 20);
			this.labelDeviceName.Text = "Device Name";
			this.labelDeviceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDeviceName
			// 
			this.textBoxDeviceName.Location = new System.Drawing.Point(136, 16);
			this.textBoxDeviceName.Name = "textBoxDeviceName";
			this.textBoxDeviceName.Size = new System.Drawing.Size(200, 20);
			this.textBoxDeviceName.TabIndex = 0;
			// 
			// labelAddress
			// 
			this.labelAddress.Location = new System.Drawing.Point(16, 44);
			this.labelAddress.Name = "labelAddress";
			this.labelAddress.Size = new System.Drawing.Size(112, 20);
			this.labelAddress.Text = "IP Address";
			this.labelAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxAddress
			// 
			this.textBoxAddress.Location = new System.Drawing.Point(136, 44);
			this.textBoxAddress.Name = "textBoxAddress";
			this.textBoxAddress.Size = new System.Drawing.Size(200, 20);
			this.textBoxAddress.TabIndex = 1;
			this.textBoxAddress.ReadOnly = true;
			// 
			// labelDeviceObj
			// 
			this.labelDeviceObj.Location = new System.Drawing.Point(16, 72);
			this.labelDeviceObj.Name = "labelDeviceObj";
			this.labelDeviceObj.Size = new System.Drawing.Size(112, 20);
			this.labelDeviceObj.Text = "Object Identifier";
			this.labelDeviceObj.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDeviceObj
			// 
			this.textBoxDeviceObj.Location = new System.Drawing.Point(136, 72);
			this.textBoxDeviceObj.Name = "textBoxDeviceObj";
			this.textBoxDeviceObj.Size = new System.Drawing.Size(200, 20);
			this.textBoxDeviceObj.TabIndex = 2;
			this.textBoxDeviceObj.ReadOnly = true;
			// 
			// labelDeviceType
			// 
			this.labelDeviceType.Location = new System.Drawing.Point(16, 100);
			this.labelDeviceType.Name = "labelDeviceType";
			this.labelDeviceType.Size = new System.Drawing.Size(112, 20);
			this.labelDeviceType.Text = "Device Type";
			this.labelDeviceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDeviceType
			// 
			this.textBoxDeviceType.Location = new System.Drawing.Point(136, 100);
			this.textBoxDeviceType.Name = "textBoxDeviceType";
			this.textBoxDeviceType.Size = new System.Drawing.Size(200, 20);
			this.textBoxDeviceType.TabIndex = 3;
			this.textBoxDeviceType.ReadOnly = true;
			// 
			// labelSNMPVersion
			// 
			this.labelSNMPVersion.Location = new System.Drawing.Point(16, 128);
			this.labelSNMPVersion.Name = "labelSNMPVersion";
			this.labelSNMPVersion.Size = new System.Drawing.Size(112, 20);
			this.labelSNMPVersion.Text = "SNMP Version";
			this.labelSNMPVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxSNMPVersion
			// 
			this.textBoxSNMPVersion.Location = new System.Drawing.Point(136, 128);
			this.textBoxSNMPVersion.Name = "textBoxSNMPVersion";
			this.textBoxSNMPVersion.Size = new System.Drawing.Size(200, 20);
			this.textBoxSNMPVersion.TabIndex = 4;
			this.textBoxSNMPVersion.ReadOnly = true;
			// 
			// labelCommunity
			// 
			this.labelCommunity.Location = new System.Drawing.Point(16, 156);
			this.labelCommunity.Name = "labelCommunity";
			this.labelCommunity.Size = new System.Drawing.Size(112, 20);
			this.labelCommunity.Text = "Community";
			this.labelCommunity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxCommunity
			// 
			this.textBoxCommunity.Location = new System.Drawing.Point(136, 156);
			this.textBoxCommunity.Name = "textBoxCommunity";
			this.textBoxCommunity.Size = new System.Drawing.Size(200, 20);
			this.textBoxCommunity.TabIndex = 5;
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(16, 184);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(112, 20);
			this.labelDescription.Text = "Description";
			this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(136, 184);
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(200, 20);
			this.textBoxDescription.TabIndex = 6;
			// 
			// labelMIBFilter
			// 
			this.labelMIBFilter.Location = new System.Drawing.Point(16, 212);
			this.labelMIBFilter.Name = "labelMIBFilter";
			this.labelMIBFilter.Size = new System.Drawing.Size(112, 20);
			this.labelMIBFilter.Text = "MIB Filter";
			this.labelMIBFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxMIBFilter
			// 
			this.textBoxMIBFilter.Location = new System.Drawing.Point(136, 212);
			this.textBoxMIBFilter.Name = "textBoxMIBFilter";
			this.textBoxMIBFilter.Size = new System.Drawing.Size(200, 20);
			this.textBoxMIBFilter.TabIndex = 7;
			// 
			// labelMIB
			// 
			this.labelMIB.Location = new System.Drawing.Point(16, 268);
			this.labelMIB.Name = "labelMIB";
			this.labelMIB.Size = new System.Drawing.Size(112, 20);
			this.labelMIB.Text = "MIB Files";
			this.labelMIB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxMIB
			// 
			this.textBoxMIB.Location = new System.Drawing.Point(136, 268);
			this.textBoxMIB.Name = "textBoxMIB";
			this.textBoxMIB.Size = new System.Drawing.Size(440, 80);
			this.textBoxMIB.TabIndex = 8;
			this.textBoxMIB.Multiline = true;
			this.textBoxMIB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(584, 268);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(88, 23);
			this.buttonBrowse.TabIndex = 9;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// labelDevicePort
			// 
			this.labelDevicePort.Location = new System.Drawing.Point(360, 16);
			this.labelDevicePort.Name = "labelDevicePort";
			this.labelDevicePort.Size = new System.Drawing.Size(136, 20);
			this.labelDevicePort.Text = "Port";
			this.labelDevicePort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericDevicePort
			// 
			this.numericDevicePort.Location = new System.Drawing.Point(504, 16);
			this.numericDevicePort.Name = "numericDevicePort";
			this.numericDevicePort.Size = new System.Drawing.Size(168, 20);
			this.numericDevicePort.TabIndex = 10;
			this.numericDevicePort.Maximum = int.MaxValue;
			this.numericDevicePort.Minimum = int.MinValue;
			// 
			// labelCommTimeOut
			// 
			this.labelCommTimeOut.Location = new System.Drawing.Point(360, 44);
			this.labelCommTimeOut.Name = "labelCommTimeOut";
			this.labelCommTimeOut.Size = new System.Drawing.Size(136, 20);
			this.labelCommTimeOut.Text = "Timeout (ms)";
			this.labelCommTimeOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericCommTimeOut
			// 
			this.numericCommTimeOut.Location = new System.Drawing.Point(504, 44);
			this.numericCommTimeOut.Name = "numericCommTimeOut";
			this.numericCommTimeOut.Size = new System.Drawing.Size(168, 20);
			this.numericCommTimeOut.TabIndex = 11;
			this.numericCommTimeOut.Maximum = int.MaxValue;
			this.numericCommTimeOut.Minimum = int.MinValue;
			// 
			// labelPingRate
			// 
			this.labelPingRate.Location = new System.Drawing.Point(360, 72);
			this.labelPingRate.Name = "labelPingRate";
			this.labelPingRate.Size = new System.Drawing.Size(136, 20);
			this.labelPingRate.Text = "Ping Rate";
			this.labelPingRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericPingRate
			// 
			this.numericPingRate.Location = new System.Drawing.Point(504, 72);
			this.numericPingRate.Name = "numericPingRate";
			this.numericPingRate.Size = new System.Drawing.Size(168, 20);
			this.numericPingRate.TabIndex = 12;
			this.numericPingRate.Maximum = int.MaxValue;
			this.numericPingRate.Minimum = int.MinValue;
			// 
			// labelCommRetries
			// 
			this.labelCommRetries.Location = new System.Drawing.Point(360, 100);
			this.labelCommRetries.Name = "labelCommRetries";
			this.labelCommRetries.Size = new System.Drawing.Size(136, 20);
			this.labelCommRetries.Text = "Retries";
			this.labelCommRetries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericCommRetries
			// 
			this.numericCommRetries.Location = new System.Drawing.Point(504, 100);
			this.numericCommRetries.Name = "numericCommRetries";
			this.numericCommRetries.Size = new System.Drawing.Size(168, 20);
			this.numericCommRetries.TabIndex = 13;
			this.numericCommRetries.Maximum = int.MaxValue;
			this.numericCommRetries.Minimum = int.MinValue;
			// 
			// labelMaxItemsPerMsg
			// 
			this.labelMaxItemsPerMsg.Location = new System.Drawing.Point(360, 128);
			this.labelMaxItemsPerMsg.Name = "labelMaxItemsPerMsg";
			this.labelMaxItemsPerMsg.Size = new System.Drawing.Size(136, 20);
			this.labelMaxItemsPerMsg.Text = "Max Items per Message";
			this.labelMaxItemsPerMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericMaxItemsPerMsg
			// 
			this.numericMaxItemsPerMsg.Location = new System.Drawing.Point(504, 128);
			this.numericMaxItemsPerMsg.Name = "numericMaxItemsPerMsg";
			this.numericMaxItemsPerMsg.Size = new System.Drawing.Size(168, 20);
			this.numericMaxItemsPerMsg.TabIndex = 14;
			this.numericMaxItemsPerMsg.Maximum = int.MaxValue;
			this.numericMaxItemsPerMsg.Minimum = int.MinValue;
			// 
			// checkBoxConfigured
			// 
			this.checkBoxConfigured.Location = new System.Drawing.Point(360, 156);
			this.checkBoxConfigured.Name = "checkBoxConfigured";
			this.checkBoxConfigured.Size = new System.Drawing.Size(150, 20);
			this.checkBoxConfigured.TabIndex = 15;
			this.checkBoxConfigured.Text = "Enabled";
			// 
			// checkBoxListen
			// 
			this.checkBoxListen.Location = new System.Drawing.Point(360, 184);
			this.checkBoxListen.Name = "checkBoxListen";
			this.checkBoxListen.Size = new System.Drawing.Size(150, 20);
			this.checkBoxListen.TabIndex = 16;
			this.checkBoxListen.Text = "Listen";
			// 
			// checkBoxReadOnly
			// 
			this.checkBoxReadOnly.Location = new System.Drawing.Point(360, 212);
			this.checkBoxReadOnly.Name = "checkBoxReadOnly";
			this.checkBoxReadOnly.Size = new System.Drawing.Size(150, 20);
			this.checkBoxReadOnly.TabIndex = 17;
			this.checkBoxReadOnly.Text = "Read Only";
			// 
			// checkBoxWriteOnly
			// 
			this.checkBoxWriteOnly.Location = new System.Drawing.Point(360, 240);
			this.checkBoxWriteOnly.Name = "checkBoxWriteOnly";
			this.checkBoxWriteOnly.Size = new System.Drawing.Size(150, 20);
			this.checkBoxWriteOnly.TabIndex = 18;
			this.checkBoxWriteOnly.Text = "Write Only";
			// 
			// checkBoxReadWrite
			// 
			this.checkBoxReadWrite.Location = new System.Drawing.Point(520, 156);
			this.checkBoxReadWrite.Name = "checkBoxReadWrite";
			this.checkBoxReadWrite.Size = new System.Drawing.Size(150, 20);
			this.checkBoxReadWrite.TabIndex = 19;
			this.checkBoxReadWrite.Text = "Read/Write";
			// 
			// checkBoxNotify
			// 
			this.checkBoxNotify.Location = new System.Drawing.Point(520, 184);
			this.checkBoxNotify.Name = "checkBoxNotify";
			this.checkBoxNotify.Size = new System.Drawing.Size(150, 20);
			this.checkBoxNotify.TabIndex = 20;
			this.checkBoxNotify.Text = "Notify";
			// 
			// checkBoxDeprecated
			// 
			this.checkBoxDeprecated.Location = new System.Drawing.Point(520, 212);
			this.checkBoxDeprecated.Name = "checkBoxDeprecated";
			this.checkBoxDeprecated.Size = new System.Drawing.Size(150, 20);
			this.checkBoxDeprecated.TabIndex = 21;
			this.checkBoxDeprecated.Text = "Deprecated";
			// 
			// checkBoxObsolete
			// 
			this.checkBoxObsolete.Location = new System.Drawing.Point(520, 240);
			this.checkBoxObsolete.Name = "checkBoxObsolete";
			this.checkBoxObsolete.Size = new System.Drawing.Size(150, 20);
			this.checkBoxObsolete.TabIndex = 22;
			this.checkBoxObsolete.Text = "Obsolete";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(512, 364);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 23;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(597, 364);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 24;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Text = "Cancel";
			// 
			// openFileDialogMIB
			// 
			this.openFileDialogMIB.Filter = "MIB files|*.*";
			this.openFileDialogMIB.Multiselect = true;
			// 
			// SNMPDevLinkConfigControl
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(688, 404);
			this.Controls.Add(this.labelDeviceName);
			this.Controls.Add(this.textBoxDeviceName);
			this.Controls.Add(this.labelAddress);
			this.Controls.Add(this.textBoxAddress);
			this.Controls.Add(this.labelDeviceObj);
			this.Controls.Add(this.textBoxDeviceObj);
			this.Controls.Add(this.labelDeviceType);
			this.Controls.Add(this.textBoxDeviceType);
			this.Controls.Add(this.labelSNMPVersion);
			this.Controls.Add(this.textBoxSNMPVersion);
			this.Controls.Add(this.labelCommunity);
			this.Controls.Add(this.textBoxCommunity);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelMIBFilter);
			this.Controls.Add(this.textBoxMIBFilter);
			this.Controls.Add(this.labelMIB);
			this.Controls.Add(this.textBoxMIB);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.labelDevicePort);
			this.Controls.Add(this.numericDevicePort);
			this.Controls.Add(this.labelCommTimeOut);
			this.Controls.Add(this.numericCommTimeOut);
			this.Controls.Add(this.labelPingRate);
			this.Controls.Add(this.numericPingRate);
			this.Controls.Add(this.labelCommRetries);
			this.Controls.Add(this.numericCommRetries);
			this.Controls.Add(this.labelMaxItemsPerMsg);
			this.Controls.Add(this.numericMaxItemsPerMsg);
			this.Controls.Add(this.checkBoxConfigured);
			this.Controls.Add(this.checkBoxListen);
			this.Controls.Add(this.checkBoxReadOnly);
			this.Controls.Add(this.checkBoxWriteOnly);
			this.Controls.Add(this.checkBoxReadWrite);
			this.Controls.Add(this.checkBoxNotify);
			this.Controls.Add(this.checkBoxDeprecated);
			this.Controls.Add(this.checkBoxObsolete);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SNMPDevLinkConfigControl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SNMP Device Configuration";
			((System.ComponentModel.ISupportInitialize)(this.numericDevicePort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCommTimeOut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericPingRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCommRetries)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericMaxItemsPerMsg)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Component Designer generated code

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			// Set before each showing, from the install path given to the constructor.
			openFileDialogMIB.InitialDirectory = Path.Combine(installPath, "Devices");
			if (openFileDialogMIB.ShowDialog(this) == DialogResult.OK)
			{
				// Existing lines are kept and the chosen files appended after them. Multiselect
				// lets one pass add several files, and a file already listed is added again.
				ArrayList lines = new ArrayList(textBoxMIB.Lines);
				lines.AddRange(openFileDialogMIB.FileNames);
				textBoxMIB.Lines = (string[])lines.ToArray(typeof(string));
			}
		}

		/// <summary>
		/// Only the editable fields are read back, with no checks on their content; text in the
		/// read-only boxes is ignored.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			link.DeviceName = textBoxDeviceName.Text;
			link.Community = textBoxCommunity.Text;
			link.Description = textBoxDescription.Text;
			link.MIBFilter = textBoxMIBFilter.Text;
			// CRLF is the separator the constructor splits on. Empty entries are dropped on load:
			// stored "a.mib\r\n\r\nb.mib" shows as two lines and saves as "a.mib\r\nb.mib". Blank
			// lines typed in the box are saved, and are dropped at the next load.
			link.MIB = String.Join("\r\n", textBoxMIB.Lines);
			// The control ranges keep each value within int, so the casts cannot overflow.
			link.DevicePort = (int)numericDevicePort.Value;
			link.CommTimeOut = (int)numericCommTimeOut.Value;
			link.PingRate = (int)numericPingRate.Value;
			link.CommRetries = (int)numericCommRetries.Value;
			link.MaxItemsPerMsg = (int)numericMaxItemsPerMsg.Value;
			// Writing -1 means a flag stored as any other nonzero value, say 1, shows ticked and
			// is saved as -1 even when left untouched.
			link.Configured = checkBoxConfigured.Checked ? -1 : 0;
			link.Listen = checkBoxListen.Checked ? -1 : 0;
			link.ReadOnly = checkBoxReadOnly.Checked ? -1 : 0;
			link.WriteOnly = checkBoxWriteOnly.Checked ? -1 : 0;
			link.ReadWrite = checkBoxReadWrite.Checked ? -1 : 0;
			link.Notify = checkBoxNotify.Checked ? -1 : 0;
			link.Deprecated = checkBoxDeprecated.Checked ? -1 : 0;
			link.Obsolete = checkBoxObsolete.Checked ? -1 : 0;
			// The dialog closes with OK only after link has been fully updated.
			this.DialogResult = DialogResult.OK;
		}
	}
}
