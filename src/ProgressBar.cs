using System;
using System.Drawing;
using System.Windows.Forms;

namespace SNMPDeviceConfigControl
{
	/// <summary>
	/// Shows the progress of a discovery or an import. The dialog runs on the page's worker
	/// thread while SetValue and Complete come from the UI thread, so they only store what they
	/// are given and the dialog's own timer applies it, even when they come before it shows.
	/// </summary>
	public class ProgressBar : System.Windows.Forms.Form
	{
		#region Designer Stuff

		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label labelTimeRemaining;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Timer timerUpdate;
		private System.ComponentModel.IContainer components;

		#endregion Designer Stuff

		private TimeSpan timeRemaining;
		private volatile int newValue = 0;
		private volatile bool completed = false;

		public ProgressBar(int maximum, TimeSpan timeRemaining, string title)
		{
			InitializeComponent();
			this.progressBar1.Maximum = maximum;
			this.timeRemaining = timeRemaining;
			this.Text = title;
			ShowValue();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.labelTimeRemaining = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.timerUpdate = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 16);
			this.progressBar1.Minimum = 0;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(320, 23);
			// 
			// labelTimeRemaining
			// 
			this.labelTimeRemaining.Location = new System.Drawing.Point(16, 48);
			this.labelTimeRemaining.Name = "labelTimeRemaining";
			this.labelTimeRemaining.Size = new System.Drawing.Size(320, 23);
			this.labelTimeRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(261, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "Cancel";
			// 
			// timerUpdate
			// 
			this.timerUpdate.Interval = 100;
			this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
			// 
			// ProgressBar
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(352, 120);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.labelTimeRemaining);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressBar";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.ProgressBar_Load);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code

		public void SetValue(int value)
		{
			newValue = value;
		}

		public void Complete()
		{
			completed = true;
		}

		private void ProgressBar_Load(object sender, System.EventArgs e)
		{
			// The timer belongs to the thread that shows the dialog.
			timerUpdate.Start();
		}

		private void timerUpdate_Tick(object sender, System.EventArgs e)
		{
			ShowValue();
			if (completed)
			{
				timerUpdate.Stop();
				this.DialogResult = DialogResult.OK;
			}
		}

		private void ShowValue()
		{
			int value = Math.Max(progressBar1.Minimum, Math.Min(newValue, progressBar1.Maximum));
			progressBar1.Value = value;
			// The time remaining falls in proportion as the value nears the maximum.
			TimeSpan left = progressBar1.Maximum > 0
				? TimeSpan.FromSeconds(timeRemaining.TotalSeconds * (progressBar1.Maximum - value) / progressBar1.Maximum)
				: TimeSpan.Zero;
			labelTimeRemaining.Text = "Time remaining: " + left.ToString(@"hh\:mm\:ss");
		}
	}
}
