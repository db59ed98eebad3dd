/*
 * Combo box listing the local machine's event logs, shown by their Log name and sorted.
 */
using System.Windows.Forms;

using System.Diagnostics;

namespace drabevan.EventReport.Control.Tools
{
	/// <summary>
	/// EventLogファイル一覧を保持したコンボボックス。
	/// </summary>
	public class EventLogCombo : ComboBox
	{
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public EventLogCombo()
		{
			Items.Clear();
			Items.AddRange(EventLog.GetEventLogs());
			DisplayMember			= "Log";
			Sorted					= true;
		}
	}
}
