/*
 * Shows the caller's string as given in a fixed-size label under a set question; OK and Cancel
 * close it with OK or Cancel, and Enter and Escape act as those buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SNMPDeviceConfigControl
{
	/// <summary>
	/// Asks to confirm the removal of the devices named in the string it is given.
	/// </summary>
	public class Remove : System.Windows.Forms.Form
	{
		#region Designer Stuff

		private System.Windows.Forms.Label labelQuestion;
		private System.Windows.Forms.Label labelDevices;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		#endregion Designer Stuff

		public Remove(string name)
		{
			InitializeComponent();
			this.labelDevices.Text = name;
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.labelQuestion = new System.Windows.Forms.Label();
			this.labelDevices = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelQuestion
			// 
			this.labelQuestion.Location = new System.Drawing.Point(16, 16);
			this.labelQuestion.Name = "labelQuestion";
			this.labelQuestion.Size = new System.Drawing.Size(320, 23);
			this.labelQuestion.Text = "Remove the following SNMP device(s)?";
			// 
			// labelDevices
			// 
			this.labelDevices.Location = new System.Drawing.Point(16, 40);
			this.labelDevices.Name = "labelDevices";
			this.labelDevices.Size = new System.Drawing.Size(320, 48);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(176, 96);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(261, 96);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// Remove
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(352, 136);
			this.Controls.Add(this.labelQuestion);
			this.Controls.Add(this.labelDevices);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Remove";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Remove SNMP Device";
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code
	}
}
