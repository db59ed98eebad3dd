/*
 * Combo box offering the three service start modes automatic, manual and disabled, each paired
 * with a Japanese title. DisplayMember shows the Title property, and itemValue converts between
 * the selection and a ServiceStartMode in both directions.
 */
using System.Windows.Forms;
using System.ServiceProcess;

namespace drabevan.Framework.Control
{
	/// <summary>
	/// サービス起動種別専用のコンボボックスです。
	/// </summary>
	class StartupComboBox : ComboBox
	{
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public StartupComboBox()
		{
			Items.AddRange(new StartupComboBoxItem[]
			{
				new StartupComboBoxItem("自動", ServiceStartMode.Automatic),
				new StartupComboBoxItem("手動", ServiceStartMode.Manual),
				new StartupComboBoxItem("無効", ServiceStartMode.Disabled),
			});
			DisplayMember			= "Title";
		}


		/// <summary>
		/// 選択されている項目の表示項目を取得/設定します。
		/// </summary>
		public ServiceStartMode itemValue
		{
			get
			{
				// Items[-1] throws when nothing is selected.
				return ((StartupComboBoxItem)Items[SelectedIndex]).Value;
			}
			set
			{
				// This is a linear search over the items. A mode with no item, such as Boot or
				// System, clears the selection to -1.
				foreach (object test in Items)
				{
					if (test is StartupComboBoxItem)
					{
						if (((StartupComboBoxItem)test).Value == value)
						{
							SelectedItem	= test;
							return;
						}
					}
				}
				SelectedIndex	= -1;
			}
		}

	}

	/// <summary>
	/// StartupComboBoxの要素です。
	/// </summary>
	class StartupComboBoxItem
	{
		/// <summary>
		/// サービスの起動項目を取得します。
		/// </summary>
		public string Title
		{
			get {	return title_;	}
		}

		/// <summary>
		/// サービスの起動モードを取得します。
		/// </summary>
		public ServiceStartMode Value
		{
			get {	return value_;	}
		}


		private string title_					= null;		// 起動種別名
		private ServiceStartMode value_;					// 起動種別値


		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="title">起動種別名。</param>
		/// <param name="value">起動種別値。</param>
		public StartupComboBoxItem(string title, ServiceStartMode value)
		{
			title_		= title;
			value_		= value;
		}
	}
}
