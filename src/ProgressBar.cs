using System;
using System.Drawing;
using System.Windows.Forms;

namespace SNMPDeviceConfigControl
{
	/// <summary>
	/// Shows the progress of a discovery or an import. The dialog runs on the page's worker
	/// thread while SetValue and Complete come from the UI thread, so they store what they are
	/// given and ask the dialog's thread to show it; what comes before it shows is shown on Load.
	/// </summary>
	public class ProgressBar : System.Windows.Forms.Form
	{
		#region Designer Stuff

		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label labelTimeRemaining;
		private System.Windows.Forms.Button buttonCancel;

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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.labelTimeRemaining = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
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
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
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
			// Kept apart from the centre of the screen, where the page's message boxes show during
			// an import, so that windows of the two threads don't cover each other.
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
			this.Load += new System.EventHandler(this.ProgressBar_Load);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code

		// The dialog runs on the page's worker thread while the page's windows live on the UI
		// thread, so it runs a message loop of this thread's own until it closes, and never enables
		// or disables the UI thread's windows as a modal dialog does with the windows it blocks.
		public new DialogResult ShowDialog(IWin32Window owner)
		{
			Application.Run(this);
			return this.DialogResult;
		}

		public void SetValue(int value)
		{
			newValue = value;
			ShowLater();
		}

		public void Complete()
		{
			completed = true;
			ShowLater();
		}

		// What came before the dialog had a window is shown now.
		private void ProgressBar_Load(object sender, System.EventArgs e)
		{
			ShowLater();
		}

		private void ShowLater()
		{
			try
			{
				if (this.IsHandleCreated)
					this.BeginInvoke(new MethodInvoker(this.ShowProgress));
			}
			catch (InvalidOperationException)
			{
				// The dialog has closed meanwhile; there is nothing left to show.
			}
		}

		private void ShowProgress()
		{
			if (this.IsDisposed)
				return;
			ShowValue();
			if (completed)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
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
