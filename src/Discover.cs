/*
 * Lets the user edit a discovery range held in an IPRange shared with the caller. Each time the
 * dialog becomes visible it refills its fields from that range. OK first builds a new IPRange from
 * the fields. Only if that succeeds are the values copied back, iNumberOfDevices set and the
 * dialog closed with OK. A bad entry shows a message and leaves both the shared range and the
 * dialog as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SNMPDeviceConfigControl
{
	/// <summary>
	/// Asks for the address range, timeout and community of a discovery. OK copies the values
	/// into the IPRange given to the constructor, which the page then sends to the server.
	/// </summary>
	public class Discover : System.Windows.Forms.Form
	{
		#region Designer Stuff

		private System.Windows.Forms.Label labelStart;
		private System.Windows.Forms.Label labelEnd;
		private System.Windows.Forms.Label labelTimeout;
		private System.Windows.Forms.Label labelCommunity;
		private System.Windows.Forms.TextBox textBoxStart;
		private System.Windows.Forms.TextBox textBoxEnd;
		private System.Windows.Forms.NumericUpDown numericTimeout;
		private System.Windows.Forms.TextBox textBoxCommunity;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		#endregion Designer Stuff

		// The range the page sends to the server; OK writes the entered values into it.
		public IPRange rangePointer;
		// The number of addresses from start to end inclusive.
		public int iNumberOfDevices;

		/// <summary>
		/// InitializeComponent must run first so the controls exist; rangePointer is read only once
		/// the dialog becomes visible.
		/// </summary>
		public Discover(IPRange range)
		{
			InitializeComponent();
			rangePointer = range;
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.labelStart = new System.Windows.Forms.Label();
			this.labelEnd = new System.Windows.Forms.Label();
			this.labelTimeout = new System.Windows.Forms.Label();
			this.labelCommunity = new System.Windows.Forms.Label();
			this.textBoxStart = new System.Windows.Forms.TextBox();
			this.textBoxEnd = new System.Windows.Forms.TextBox();
			this.numericTimeout = new System.Windows.Forms.NumericUpDown();
			this.textBoxCommunity = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericTimeout)).BeginInit();
			this.SuspendLayout();
			// 
			// labelStart
			// 
			this.labelStart.Location = new System.Drawing.Point(16, 16);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new System.Drawing.Size(120, 23);
			this.labelStart.Text = "Start IP Address";
			this.labelStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxStart
			// 
			this.textBoxStart.Location = new System.Drawing.Point(144, 16);
			this.textBoxStart.Name = "textBoxStart";
			this.textBoxStart.Size = new System.Drawing.Size(160, 20);
			this.textBoxStart.TabIndex = 0;
			// 
			// labelEnd
			// 
			this.labelEnd.Location = new System.Drawing.Point(16, 48);
			this.labelEnd.Name = "labelEnd";
			this.labelEnd.Size = new System.Drawing.Size(120, 23);
			this.labelEnd.Text = "End IP Address";
			this.labelEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxEnd
			// 
			this.textBoxEnd.Location = new System.Drawing.Point(144, 48);
			this.textBoxEnd.Name = "textBoxEnd";
			this.textBoxEnd.Size = new System.Drawing.Size(160, 20);
			this.textBoxEnd.TabIndex = 1;
			// 
			// labelTimeout
			// 
			this.labelTimeout.Location = new System.Drawing.Point(16, 80);
			this.labelTimeout.Name = "labelTimeout";
			this.labelTimeout.Size = new System.Drawing.Size(120, 23);
			this.labelTimeout.Text = "Timeout (ms)";
			this.labelTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericTimeout
			// 
			this.numericTimeout.Location = new System.Drawing.Point(144, 80);
			this.numericTimeout.Maximum = int.MaxValue;
			this.numericTimeout.Name = "numericTimeout";
			this.numericTimeout.Size = new System.Drawing.Size(160, 20);
			this.numericTimeout.TabIndex = 2;
			// 
			// labelCommunity
			// 
			this.labelCommunity.Location = new System.Drawing.Point(16, 112);
			this.labelCommunity.Name = "labelCommunity";
			this.labelCommunity.Size = new System.Drawing.Size(120, 23);
			this.labelCommunity.Text = "Community";
			this.labelCommunity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxCommunity
			// 
			this.textBoxCommunity.Location = new System.Drawing.Point(144, 112);
			this.textBoxCommunity.Name = "textBoxCommunity";
			this.textBoxCommunity.Size = new System.Drawing.Size(160, 20);
			this.textBoxCommunity.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(144, 152);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(229, 152);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// Discover
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(320, 192);
			this.Controls.Add(this.labelStart);
			this.Controls.Add(this.textBoxStart);
			this.Controls.Add(this.labelEnd);
			this.Controls.Add(this.textBoxEnd);
			this.Controls.Add(this.labelTimeout);
			this.Controls.Add(this.numericTimeout);
			this.Controls.Add(this.labelCommunity);
			this.Controls.Add(this.textBoxCommunity);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Discover";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Discover SNMP Devices";
			this.VisibleChanged += new System.EventHandler(this.Discover_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.numericTimeout)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Component Designer generated code

		// Each time the dialog opens it shows the range as it stands.
		private void Discover_VisibleChanged(object sender, System.EventArgs e)
		{
			// VisibleChanged also fires when the dialog hides; returning then keeps the fields
			// from being refilled as it closes.
			if (!this.Visible)
				return;
			textBoxStart.Text = rangePointer.StartOctet1 + "." + rangePointer.StartOctet2 + "." + rangePointer.StartOctet3 + "." + rangePointer.StartOctet4;
			textBoxEnd.Text = rangePointer.EndOctet1 + "." + rangePointer.EndOctet2 + "." + rangePointer.EndOctet3 + "." + rangePointer.EndOctet4;
			// CommTimeout must lie in the control's range of 0 to int.MaxValue, or setting Value
			// throws.
			numericTimeout.Value = rangePointer.CommTimeout;
			textBoxCommunity.Text = rangePointer.Community;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			IPRange entered;
			try
			{
				// Any exception from building the range is taken as a bad address. The dialog has
				// no field for Time, so the current range's value is carried over.
				entered = new IPRange(textBoxStart.Text, textBoxEnd.Text, (int)numericTimeout.Value, textBoxCommunity.Text, rangePointer.Time);
			}
			catch (Exception)
			{
				MessageBox.Show(this, "Please enter the start and end addresses as four numbers separated by dots.", "Invalid IP Address");
				// Returning without setting DialogResult keeps the dialog open for correction.
				return;
			}

			// The copy starts only after the whole entry was accepted, so a bad entry leaves no
			// part of the shared range changed.
			rangePointer.StartOctet1 = entered.StartOctet1;
			rangePointer.StartOctet2 = entered.StartOctet2;
			rangePointer.StartOctet3 = entered.StartOctet3;
			rangePointer.StartOctet4 = entered.StartOctet4;
			rangePointer.EndOctet1 = entered.EndOctet1;
			rangePointer.EndOctet2 = entered.EndOctet2;
			rangePointer.EndOctet3 = entered.EndOctet3;
			rangePointer.EndOctet4 = entered.EndOctet4;
			rangePointer.CommTimeout = entered.CommTimeout;
			rangePointer.Community = entered.Community;

			// The four octets read as one 32-bit number, as the server walks the range.
			long start = ((long)entered.StartOctet1 << 24) + (entered.StartOctet2 << 16) + (entered.StartOctet3 << 8) + entered.StartOctet4;
			long end = ((long)entered.EndOctet1 << 24) + (entered.EndOctet2 << 16) + (entered.EndOctet3 << 8) + entered.EndOctet4;
			iNumberOfDevices = (int)(end - start + 1);

			// Setting DialogResult closes the shown dialog and hands OK back to the caller.
			this.DialogResult = DialogResult.OK;
		}
	}
}
