// Stand-in for the host framework's interface that a configuration page implements; the
// host program that loads such pages can't be had, so only the members the page uses are here.
using System.Collections;

namespace Sauron.Moces
{
	public interface IConfigControl
	{
		ArrayList GetMenuTitles();
		ArrayList GetMenuItems(string title);
		void OnMenuClick(string title, string item);
		string GetIcon();
		string GetDescription();
		string GetStatusBarText();
		bool CanClose();
		void Start();
		void Stop();
		IConfigControlContainer ConfigControlContainer { get; set; }
	}
}
