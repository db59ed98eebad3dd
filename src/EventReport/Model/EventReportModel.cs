/*
 * Holds the report list and the mail settings and reads or writes them as one XML file under the
 * common application data folder, through the Serializable base. The mail settings are not stored
 * in this object: Mail forwards to the shared MailConfModel.Instance, so loading the file replaces
 * that instance. Modified combines this object's own flag with those of the mail settings and each
 * report.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using drabevan.Framework.Model;

namespace drabevan.EventReport.Model
{
	/// <summary>
	/// EventReportの設定全体(レポートとメール設定)です。
	/// 設定ウィンドウとサービスが同じファイルを使用します。
	/// </summary>
	public class EventReportModel : Serializable<EventReportModel>, EventReportModelIF
	{
		/// <summary>
		/// 設定が記録されているファイル名
		/// </summary>
		private static string configFile_ = @"EventSystem\EventReport.xml";

		/// <summary>
		/// 共通アプリケーションデータフォルダ下のファイル名を取得します。
		/// </summary>
		/// <param name="filename">ファイル名。</param>
		/// <returns>フルパス。</returns>
		public static string ConfigFileFullPath(string filename)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), filename);
		}

		/// <summary>
		/// 設定をファイルから読み込みます。メール設定はMailConfModel.Instanceに設定されます。
		/// </summary>
		/// <returns>読み込んだ設定。ファイルが無い場合は空の設定。</returns>
		public static EventReportModel Load()
		{
			// If the file does not exist, Deserialize returns the fresh instance built here, so
			// callers get empty settings rather than an error.
			return (new EventReportModel()).Deserialize(ConfigFileFullPath(configFile_));
		}

		/// <summary>
		/// 設定をファイルに保存します。
		/// </summary>
		public void Save()
		{
			this.Serialize(ConfigFileFullPath(configFile_));
		}

		private List<ReportConfModel> reports_ = new List<ReportConfModel>();
		[XmlArray("Reports", IsNullable=true)]
		[XmlArrayItem("Report")]
		public ReportConfModel[] Reports {
			// Returns a copy, so adding to the returned array leaves the settings unchanged;
			// CreateChildModel is the way to add a report.
			get { return reports_.ToArray(); }
			set { reports_ = new List<ReportConfModel>(value); }
		}

		/// <summary>
		/// メール設定。読み込まれた設定はMailConfModel.Instanceを置き換えます。
		/// </summary>
		public MailConfModel Mail {
			get { return MailConfModel.Instance; }
			set { MailConfModel.Instance = value; }
		}

		private bool modified_ = false;
		[XmlIgnore]
		public bool Modified {
			get {
				// レポート、フィルタ、メール設定のいずれかが変更されていれば変更あり
				if( modified_ || MailConfModel.Instance.Modified ) return true;
				foreach( ReportConfModel model in reports_ ) {
					if( model.Modified ) return true;
				}
				return false;
			}
			set {
				modified_ = value;
				// Only false cascades: clearing the flag resets the mail settings and every
				// report, while true marks only this object.
				if( value == false ) {
					MailConfModel.Instance.Modified = false;
					foreach( ReportConfModel model in reports_ ) {
						model.Modified = false;
					}
				}
			}
		}

		#region モデルの作成削除インターフェイス実装
		public BaseModel CreateChildModel() {
			ReportConfModel model = new ReportConfModel();
			reports_.Add(model);
			Modified = true;
			return model;
		}
		public bool RemoveChildModel(BaseModel model) {
			ReportConfModel reportModel = model as ReportConfModel;
			if(reportModel==null)
				return false;
			if(false==reports_.Remove(reportModel))
				return false;
			Modified = true;
			return true;
		}
		#endregion
	}
}
