/*
 * Holds one event-log filter and turns the matching entries of the configured Windows event log
 * into a plain-text report. createReport opens the log named by LogName and walks every entry. It
 * keeps those at or after the given time whose type is in the selected list and whose source and
 * event ID match when those are set, and appends each one through createEventLogMsg. The type list
 * is stored as a List but exposed as an array for XML serialization, while the tree node is built
 * lazily and left out of it.
 */
namespace drabevan.EventReport.Model
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Xml.Serialization;
    using drabevan.Framework.Control;
    using drabevan.Framework.Model;
    using drabevan.Framework.View;
    using drabevan.EventReport.Control;
    using drabevan.EventReport.View;

    /// <summary>
    /// フィルタ設定情報
    /// </summary>
    public class FilterConfModel : AbstractModelImpl
    {
        private String name_ = "新規フィルタ";      //!< フィルタ名
        private string logDisplayName_ = null;      //!< 取得対象ログ種別(表示用)
        private string logname_ = null;             //!< 取得対象ログ種別(イベントログに書く文字列)
        /// <summary>
        /// An empty list matches no entry, so createReport then returns an empty string.
        /// </summary>
        private List<EventLogEntryType> logType_ = new List<EventLogEntryType>();   //!< 取得対象ログ種別
        private String source_ = null;              //!< 取得対象ソース
        private int? id_ = null;                    //!< 取得対象イベントID

        private FilterConfNode node_ = null;        //!< ツリーノード

        /// <summary>
        /// フィルタ名プロパティ
        /// </summary>
        public String Name {
            get { return this.name_; }
            set { this.name_ = value; }
        }

        /// <summary>
        /// 取得対象ログ種別(表示用)
        /// </summary>
        public string LogDisplayName {
            get { return this.logDisplayName_; }
            set { this.logDisplayName_ = value; }
        }

        /// <summary>
        /// 取得対象ログ種別(イベントビューアに記録される名前)
        /// </summary>
        public string LogName {
            get { return this.logname_; }
            set { this.logname_ = value; }
        }

        /// <summary>
        /// 取得対象ログ種別リスト(シリアライズ用)
        /// </summary>
        [XmlArray("LogTypes", IsNullable = true), XmlArrayItem("Type")]
        public EventLogEntryType[] LogTypes {
            get { return logType_.ToArray(); }
            // The setter copies the given array into a new list, so later changes to that array do
            // not affect the filter.
            set { this.logType_ = new List<EventLogEntryType>(value); }
        }

        /// <summary>
        /// 取得対象ソースプロパティ
        /// </summary>
        [XmlElement(IsNullable = true)]
        public String Source {
            get { return source_; }
            set { source_ = value; }
        }

        /// <summary>
        /// 取得対象IDプロパティ
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? ID
        {
            get { return id_; }
            set { id_ = value; }
        }

        /// <summary>
        /// ツリーノードプロパティ
        /// </summary>
        [XmlIgnore]
        public override BaseNode Node {
            get {
                // The node is created on first access and cached, so every read returns the same
                // node bound to this model.
                if (this.node_ == null ) {
                    this.node_ = new FilterConfNode(this);
                }
                return this.node_;
            }
        }

        public override BaseEditControl GetEditControl()
        {
            return new FilterConfEditControl(this);
        }

        /// <summary>
        /// イベントレポート生成
        /// </summary>
        /// <param name="lastSendTime">最新送信時刻</param>
        /// <returns>イベントレポート</returns>
        public string createReport(DateTime lastSendTime)
        {
            StringBuilder wRc = new StringBuilder();
            // EventLog is IDisposable; the using block releases it once every entry has been
            // visited.
            using (EventLog eventLog = new EventLog(this.LogName)) {

                //ログ種別取得
                foreach (EventLogEntry entry in eventLog.Entries) {
                    // 最終送信時刻以下は無視
                    if (entry.TimeGenerated < lastSendTime) {
                        // Entries stamped exactly at lastSendTime are still reported, because only
                        // strictly earlier ones are skipped.
                        continue;
                    }

                    // 取得対象ログ種別に含まれない場合無視
                    if (logType_.Contains(entry.EntryType) == false) {
                        continue;
                    }

                    // 取得対象ソース＝指定されている かつ 一致しない場合無視
                    if (this.source_ != null && this.source_ != entry.Source) {
                        // A null source means any source; the comparison is case-sensitive.
                        continue;
                    }

                    // 取得対象ID＝指定されている かつ 一致しない場合無視
                    // イベントビューアに表示されるIDは、InstanceIdの下位16ビット
                    if (id_.HasValue && id_ != (entry.InstanceId & 0xFFFF)) {
                        // For example, an InstanceId of 0x40000401 masks to 0x0401, so it matches
                        // a filter ID of 1025.
                        continue;
                    }

                    wRc.Append(this.createEventLogMsg(entry));
                }
            }

            return wRc.ToString();
        }

        /// <summary>
        /// イベントログを整形
        /// </summary>
        /// <param name="entry">イベントログ</param>
        /// <returns></returns>
        private string createEventLogMsg(EventLogEntry entry)
        {
            StringBuilder wMsg = new StringBuilder();
            // Each entry becomes a block: a separator line, then lines for date, time, type,
            // source and masked event ID, then the message text and a blank line.
            wMsg.Append("/////////////////////////////////////////////////////////////////////////////\n");
            wMsg.Append(String.Format("日付: {0:yyyy/MM/dd}\n", entry.TimeGenerated));
            wMsg.Append(String.Format("時刻: {0:HH:mm:ss}\n", entry.TimeGenerated));
            wMsg.Append(String.Format("種類: {0:s}\n", entry.EntryType.ToString()));
            wMsg.Append(String.Format("ソース: {0:s}\n", entry.Source));
            wMsg.Append(String.Format("イベントID: {0:d}\n", entry.InstanceId & 0xFFFF));
            // Removing carriage returns leaves only LF line breaks, matching the \n used in the
            // header lines.
            wMsg.Append( entry.Message.Replace("\r", "" ) );
            wMsg.Append("\n\n");

            return wMsg.ToString();
        }
    }
}
