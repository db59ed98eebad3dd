/*
 * A scheduled event report holding FilterConfModel children, plus report minutes, times of day and
 * weekdays that are serialized as XML arrays. start turns the minutes into an hourly timer item
 * and the times and weekdays into a daily one, and registers both with TimeManager. When either
 * fires, SendReport mails one report per filter, and on success the send time is recorded.
 * Last-send times sit in one ReportDate store shared by all instances, loaded lazily from a config
 * file and keyed by each instance's ID. A static dictionary of IDs keeps newly generated IDs from
 * colliding.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;

using drabevan.Timer;
using drabevan.Framework.Model;
using drabevan.Framework.Control;
using drabevan.Framework.View;
using drabevan.EventReport.View;
using drabevan.EventReport.Control;

namespace drabevan.EventReport.Model
{
	public class ReportConfModel : AbstractModelImpl, EventReportModelIF
	{
		#region 識別名
		/// <summary>
		/// 最終送信時刻が記録されているファイル名
		/// </summary>
		private static string reportTimeFile_ = @"EventSystem\EventRerpotTime.xml";
		private static ReportDate timeStamp = null;
		/// <summary>
		/// Loaded on first access and then shared by every instance; entries are looked up by
		/// report ID.
		/// </summary>
		private static ReportDate TimeStamp
		{
			get
			{
				if (timeStamp == null)
				{
					timeStamp = ReportDate.Load(EventReportModel.ConfigFileFullPath(reportTimeFile_));
				}
				return timeStamp;
			}
		}

		/// <summary>
		/// 一意の識別値を保持するための辞書です。
		/// </summary>
		static private Dictionary<int, ReportConfModel> idmap_ = new Dictionary<int, ReportConfModel>();


		/// <summary>
		/// 識別値を登録します。
		/// </summary>
		/// <param name="id"></param>
		private static void registerID(int id, ReportConfModel model) {
			// Indexer assignment replaces an existing entry for the same id instead of throwing.
			idmap_[id] = model;
		}
		/// <summary>
		/// 識別値を削除します。
		/// </summary>
		/// <param name="id"></param>
		private static void removeID(int id) {
			idmap_.Remove(id);
		}
		/// <summary>
		/// ユニークな識別値を生成します。
		/// </summary>
		/// <returns>ユニークな識別値</returns>
		private static int createReportID() {
			// Starts from the current tick count truncated to int, which may be negative, and
			// steps down until the value is free; if 1000 and 999 are taken, 998 is returned.
			int id = (int)DateTime.Now.Ticks;
			while(idmap_.ContainsKey(id)) {
				id--;
			}
			return id;
		}
		#endregion

		#region モデルで使用されるプロパティの宣言
		/// <summary>
		/// 識別値の設定。
		/// アクセス方法はpublicですが、代入に限り、内部で整合性を保つための実装がされているため注意が必要です。
		/// 
		/// このクラスのコンストラクタで識別値を生成するため、系列化システムが処理するには注意が必要です。<br>
		/// 系列化システムが系列化済みの情報を復帰させるとき、デフォルトコンストラクタが呼ばれた後に識別値を設定します。<br>
		/// このときクラスが既定値以外で識別値を保持していた場合、<b>設定された識別値が内部で使用される識別値と重複したり、
		/// 異なる値になる可能性があります。</b>
		/// <br>
		/// このため、系列化システムが使用されるときは識別値をデフォルトコンストラクタの呼ばれた直後の値(0)を
		/// 設定する必要があります。
		/// </summary>
		private int id_ = 0;
		public int ID {
			get { return id_; }
			set { 
				// Keeps idmap_ in step with id_. A nonzero old id is unregistered and a nonzero
				// new id registered, and assigning the current value does nothing. Example: an
				// instance built with a generated id is then given 12345, so the generated entry
				// is removed and 12345 is registered.
				if( id_!=value) {
					if( id_!=0 ) {
						removeID(id_);
					}
					id_ = value;
                    if (id_ != 0)
                    {
                        registerID(id_, this);
                    }
				}
			}
		}

		/// <summary>
		/// イベントレポートの名称
		/// </summary>
		private string name_ = "新規イベントレポート";
		public string Name {
			get { return name_; }
			set { name_ = value; }
		}

		/// <summary>
		/// モデルが使用する分を保持する配列
		/// </summary>
		private List<int> minutes_ = new List<int>();
		[XmlArray("ReportMinutes", IsNullable=true)]
		[XmlArrayItem("Minute")]
		public int[] ReportMinutes {
			// The getter returns a copy and the setter copies into a new list, so editing either
			// array leaves the model unchanged; a null value makes the List constructor throw.
			get { return minutes_.ToArray(); }
			set { minutes_ = new List<int>(value); }
		}

		/// <summary>
		/// モデルが使用する時刻を保持する配列
		/// </summary>
		private List<TimeOfDay> times_ = new List<TimeOfDay>();
		[XmlArray("ReportTimes", IsNullable=true)]
		[XmlArrayItem("TimeOfDay")]
		public TimeOfDay[] ReportTime {
			get { return times_.ToArray(); }
			set { times_ = new List<TimeOfDay>(value); }
		}

		/// <summary>
		/// モデルが使用する曜日を保持する配列
		/// </summary>
		private List<DayOfWeek> dayOfWeek_ = new List<DayOfWeek>();
		[XmlArray("DayOfWeeks", IsNullable=true)]
		[XmlArrayItem("DayOfWeek")]
		public DayOfWeek[] DayOfWeek {
			get { return dayOfWeek_.ToArray(); }
			set { dayOfWeek_ = new List<DayOfWeek>(value); }
		}
		#endregion

		#region モデルで使用される算出プロパティ
		/// <summary>
		/// このインスタンスに関連づけられたBaseNodeを取得します。
		/// </summary>
		private ReportConfNode node_ = null;
		[XmlIgnore]
		public override BaseNode Node {
			get { 
				// The node and its child filter nodes are built once and cached; filters added
				// afterwards are not appended to it by this property.
				if( node_ == null ) {
					node_ = new ReportConfNode(this);
					foreach( FilterConfModel model in filters_ ) {
						node_.Nodes.Add(model.Node);
					}
				}
				return node_;
			}
		}
		[XmlIgnore]
		public DateTime LastSendTime {
			// Reads and writes the shared store under id_, so changing ID switches which last-send
			// entry is used.
			get { return TimeStamp[id_]; }
			set { TimeStamp[id_] = value; }
		}

		[XmlIgnore]
		public override bool Modified {
			get { 
				// True if this model or any filter is modified. Setting false also clears every
				// filter, while setting true touches only this model.
				if( base.Modified ) return true;
				foreach( FilterConfModel model in filters_ ) {
					if( model.Modified ) return true;
				}
				return false;
			}
			set { 
				base.Modified = value;
				if( value == false ) {
					foreach( FilterConfModel model in filters_ ) {
						model.Modified = false;
					}
				}
			}
		}
		#endregion

		#region 保持しているデータの宣言
		private List<FilterConfModel> filters_ = new List<FilterConfModel>();
		[XmlArray("Filters", IsNullable=true)]
		[XmlArrayItem("Filter")]
		public FilterConfModel[] Filters {
			get { return filters_.ToArray(); }
			// Unlike the other array properties, this setter appends to the existing list, so two
			// assignments accumulate both sets of filters.
			set { filters_.AddRange(value); }
		}
		#endregion

		/// <summary>
		/// Each instance, including one made by the XML serializer's default constructor, gets a
		/// fresh registered ID here before any ID value is assigned.
		/// </summary>
		public ReportConfModel() {
			// 識別IDの保存
			this.id_ = createReportID();
			registerID(this.id_, this);
		}

		public override BaseEditControl GetEditControl() {
			return new ReportConfEditControl(this);
		}

		#region モデルの作成削除インターフェイス実装
		public BaseModel CreateChildModel() {
			FilterConfModel model = new FilterConfModel();
			filters_.Add(model);
			Modified = true;
			return model;
		}
		/// <summary>
		/// Returns false for a model that is not a FilterConfModel or not held here; only an actual
		/// removal marks this model modified.
		/// </summary>
		public bool RemoveChildModel(BaseModel model) {
			FilterConfModel filterModel = model as FilterConfModel;
			if(filterModel==null)
				return false;
			if(false==filters_.Contains(filterModel))
				return false;
			filters_.Remove(filterModel);
			Modified = true;
			return true;
		}
		#endregion

		#region メール送信処理
		/// <summary>
		/// レポートの時刻に達したときの処理を記述します。
		/// </summary>
		/// <param name="item">このオブジェクトの識別値</param>
		/// <param name="upTime">イベントレポート実行時刻（予定）</param>
		private void onTimeUp(TimerItem item, DateTime upTime) {
			// Only a fully successful send moves LastSendTime forward; after a failure the next
			// run reports again from the same starting time.
			if(this.SendReport()) {
                LastSendTime = DateTime.Now;
			}
		}
	
		/// <summary>
		/// レポートを送信します。
		/// </summary>
		/// <returns>送信に成功したら<b><c>true</c></b>、失敗したら<b><c>false</c></b>.</returns>
		public bool SendReport() {
			try {
                // Read once, so every filter in this run reports from the same starting time.
                DateTime lastSendTime = this.LastSendTime;
                foreach (FilterConfModel filter in filters_)
                {
					string reportMessage = filter.createReport(lastSendTime);

                    // 25.11.29 ローカルでエラーを処理する機能の追加のため
                    // 呼び出し元でキャッチしていただくようにしました。
					MailConfModel.Instance.SendMail(filter.Name,
									reportMessage, 
									null);

				}
				return true;
			}
			catch( ApplicationException ae ) {
                drabevan.Error.ErrHandle.ReportError(ae.Message);
				return false;
			}
			catch( Exception se ) when (se is SystemException || se is System.Net.Mail.SmtpException) {
                drabevan.Error.ErrHandle.ReportError("メール送信でエラーが発生しました。[" +name_+ "]\n"+se.Message);
				return false;
			}
		}
		#endregion

		#region タイマー操作
		/// <summary>
		/// 列挙要素を保持する配列
		/// </summary>
		List<TimerItem> timerItems_ = new List<TimerItem>();

		/// <summary>
		/// 実行中のタイマーがあるかどうかを取得します。
		/// </summary>
		public bool Running {
			// With no minutes and no times, start registers nothing, so Running stays false and
			// start can run again.
			get { return timerItems_.Count > 0; }
		}
		/// <summary>
		/// タイマー処理を開始します。
		/// </summary>
		public void start() {
			if(this.Running)
				return;
			AbstractTimerItemImpl.TimeUpHandler handler = new AbstractTimerItemImpl.TimeUpHandler(this.onTimeUp);
			// The hourly item takes the minutes; the daily item takes the times together with the
			// weekdays, which may be an empty array.
			if( minutes_!=null && minutes_.Count > 0) {
				timerItems_.Add(new HourlyTimerItem(handler, minutes_.ToArray()));
			}
			if(times_!=null && times_.Count > 0) {
				timerItems_.Add(new DailyTimerItem(handler, times_.ToArray(), dayOfWeek_.ToArray()));
			}
			timerItems_.ForEach(delegate(TimerItem item) {
									TimeManager.AddTimerItem(item);
								});
		}
		/// <summary>
		/// タイマー処理を停止します。
		/// </summary>
		public void stop() {
			// Clearing the list after unregistering lets a later start rebuild the items from the
			// current schedule.
			timerItems_.ForEach(delegate(TimerItem item) {
									TimeManager.RemoveTimerItem(item);
								});
			timerItems_.Clear();
		}
		#endregion
	}
}
