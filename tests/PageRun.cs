using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Host;
using Page = SNMPDeviceConfigControl.SNMPDeviceConfigControl;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SNMPDeviceConfigControl.Tests
{
	// Runs the page as the stand-in host does, on a copy of stubs/install with the given
	// SNMP.dat ("{dir}" stands for the copy's folder), and answers the dialogs a job opens.
	public class PageRun : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		public readonly Page Page = new Page();
		public readonly List<string> Messages = new List<string>();
		private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		private readonly MainWindow window;

		public static void Run(string snmpDat, Action<PageRun> job)
		{
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				try { using (PageRun run = new PageRun(snmpDat)) job(run); }
				catch (Exception e) { error = e; }
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			if (!thread.Join(TimeSpan.FromMinutes(2)))
				throw new TimeoutException("the job did not end");
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		private PageRun(string snmpDat)
		{
			string install = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "install");
			foreach (string file in Directory.GetFiles(install, "*", SearchOption.AllDirectories))
			{
				string copy = Dir + file.Substring(install.Length);
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			File.WriteAllText(Path.Combine(Dir, "SNMP.dat"), snmpDat.Replace("{dir}", Dir));
			timer.Interval = 50;
			timer.Tick += Answer;
			timer.Start();
			window = new MainWindow(Page, new SnmpServer(Dir));
			window.Show();
			WaitFor(() => (bool)Field("initialized"));
		}

		public ListView List { get { return (ListView)Field("listViewDevices"); } }

		public string Dat { get { return File.ReadAllText(Path.Combine(Dir, "SNMP.dat")); } }

		public object Field(string name)
		{
			return typeof(Page).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Page);
		}

		// Raises a control's event as Windows Forms does, through its protected On... method.
		public static void Raise(Control control, string method, EventArgs args)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { args.GetType() }, null).Invoke(control, new object[] { args });
		}

		public static void WaitFor(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!done())
			{
				if (DateTime.Now > end)
					throw new TimeoutException("the page did not get there");
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		public string[] Row(int index)
		{
			ListViewItem item = List.Items[index];
			string[] cells = new string[item.SubItems.Count];
			for (int i = 0; i < cells.Length; i++)
				cells[i] = item.SubItems[i].Text;
			return cells;
		}

		public ListViewItem Item(string address)
		{
			foreach (ListViewItem item in List.Items)
				if (item.SubItems[2].Text == address)
					return item;
			return null;
		}

		// The next dialog of the page's own (not a message box) is handed to this answer.
		public void Then(Action<Form> answer)
		{
			answers.Enqueue(answer);
		}

		public static T Find<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		// Clicks after the timer's tick has ended, so a dialog the click opens is answered too.
		public static void Click(Form form, string button)
		{
			form.BeginInvoke(new MethodInvoker(Find<Button>(form, button).PerformClick));
		}

		// Called from a thread of the test's own while the UI thread works: presses Cancel on the
		// progress dialog of the page's worker thread once it shows, answers the message box that the
		// worker then shows, waits for the worker to end and returns the message.
		public string CancelProgress()
		{
			Form bar = null;
			Until(() => (bar = (Form)Field("progress")) != null && bar.IsHandleCreated);
			Thread worker = (Thread)Field("trd");
			Click(bar, "buttonCancel");
			Form box = null;
			Until(() =>
			{
				// The UI thread may open or close a form while the list is copied, which leaves a gap.
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
					if (form != null && form.InvokeRequired && form.Visible && MessageText(form) != null)
						box = form;
				return box != null;
			});
			box.BeginInvoke(new MethodInvoker(() => box.DialogResult = DialogResult.OK));
			Until(() => !worker.IsAlive);
			return MessageText(box);
		}

		private static void Until(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!done())
			{
				if (DateTime.Now > end)
					throw new TimeoutException("the worker thread did not get there");
				Thread.Sleep(10);
			}
		}

		// Message boxes are noted and answered OK, or Yes when they ask.
		private void Answer(object sender, EventArgs e)
		{
			Form top = null;
			foreach (Form form in Application.OpenForms)
				if (form.Modal && form.Visible && !form.InvokeRequired)
					top = form;
			if (top == null)
				return;
			string text = MessageText(top);
			if (text != null)
			{
				Messages.Add(text);
				object buttons = top.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(top);
				top.DialogResult = (MessageBoxButtons)buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
			}
			else if (answers.Count > 0)
				answers.Dequeue()(top);
		}

		// The text of a message box, as Mono's message box form keeps it, or null for other forms.
		private static string MessageText(Form form)
		{
			FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return text == null ? null : (string)text.GetValue(form);
		}

		public void Dispose()
		{
			// The import leaves its progress thread to end by itself.
			Thread worker = (Thread)Field("trd");
			if (worker != null)
				worker.Join(5000);
			timer.Stop();
			window.Close();
			// The page keeps its dialogs; they go with the run, not with a finalizer in the next one.
			foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				form.Dispose();
			window.Dispose();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Directory.Delete(Dir, true);
		}
	}
}
