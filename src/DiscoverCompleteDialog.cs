/*
 * Shows a fixed completion message whose OK button closes it with DialogResult.OK; the caller then
 * reads the check box through DoNotShow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SNMPDeviceConfigControl
{
	/// <summary>
	/// Tells that discovery is complete; its check box asks not to be shown again.
	/// </summary>
	public class DiscoverCompleteDialog : System.Windows.Forms.Form
	{
		#region Designer Stuff

		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.CheckBox checkBoxDoNotShow;
		private System.Windows.Forms.Button buttonOK;

		#endregion Designer Stuff

		public DiscoverCompleteDialog()
		{
			InitializeComponent();
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.checkBoxDoNotShow = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(16, 16);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(320, 40);
			this.labelMessage.Text = "Discovery is complete. The devices found are shown in the SNMP Device List.";
			// 
			// checkBoxDoNotShow
			// 
			this.checkBoxDoNotShow.Location = new System.Drawing.Point(16, 64);
			this.checkBoxDoNotShow.Name = "checkBoxDoNotShow";
			this.checkBoxDoNotShow.Size = new System.Drawing.Size(200, 24);
			this.checkBoxDoNotShow.TabIndex = 1;
			this.checkBoxDoNotShow.Text = "Do not show this again";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(261, 96);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// DiscoverCompleteDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(352, 136);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.checkBoxDoNotShow);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiscoverCompleteDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Discovery Complete";
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code

		public bool DoNotShow()
		{
			// Reports the box as the user left it, so call this after ShowDialog returns and
			// before the form is disposed.
			return checkBoxDoNotShow.Checked;
		}
	}
}
