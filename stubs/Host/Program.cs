// Stand-in for the host configuration program, which can't be had: it loads the page as its
// plug-in would be loaded, in an MDI child window of a main window, and does nothing more.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sauron.Moces;

namespace Host
{
	public class MainWindow : Form
	{
		private IConfigControl page;
		private IConfigControlContainer container;
		private StatusBar statusBar = new StatusBar();

		public MainWindow(IConfigControl page, IConfigControlContainer container)
		{
			this.page = page;
			this.container = container;
			Text = "Host";
			Size = new Size(840, 720);
			IsMdiContainer = true;

			MainMenu menu = new MainMenu();
			foreach (string title in page.GetMenuTitles())
			{
				MenuItem top = menu.MenuItems.Add(title);
				foreach (string item in page.GetMenuItems(title))
				{
					string name = item;
					top.MenuItems.Add(name, delegate { page.OnMenuClick(top.Text, name); });
				}
			}
			Menu = menu;
			statusBar.Text = page.GetStatusBarText();
			Controls.Add(statusBar);

			Form child = new Form();
			child.Text = page.GetDescription();
			child.Icon = new Icon(new MemoryStream(Convert.FromBase64String(page.GetIcon())));
			Control control = (Control)page;
			child.ClientSize = control.Size;
			control.Dock = DockStyle.Fill;
			child.Controls.Add(control);
			child.MdiParent = this;
			child.Show();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			page.ConfigControlContainer = container;
			page.Start();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!page.CanClose())
				e.Cancel = true;
			else
				page.Stop();
		}

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new MainWindow(new SNMPDeviceConfigControl.SNMPDeviceConfigControl(), new SnmpServer(Path.GetFullPath(args[0]))));
		}
	}
}
