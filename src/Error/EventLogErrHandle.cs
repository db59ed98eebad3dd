using System;
using System.Diagnostics;

namespace drabevan.Error
{
	/// <summary>
	/// イベントログ出力ハンドラ
	/// </summary>
	public class EventLogErrHandle : ErrHandle
	{
		/// <summary>
		/// 登録
		/// </summary>
		public static void Register(string logname)
		{
			// Installing this handler replaces any handler set before.
			EventLogErrHandle.SetHandler(new EventLogErrHandle(logname));
		}

		/// <summary>
		/// メッセージを出力する
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		protected override void	reportMessage(string message)
		{
			writeEventLog(message,EventLogEntryType.Information);
		}

		/// <summary>
		/// 警告メッセージを出力する。
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		protected override void reportWaring(string message)
		{
			writeEventLog(message,EventLogEntryType.Warning);
		}

		/// <summary>
		/// エラーメッセージを出力する
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		protected override void reportError(string message)
		{
			writeEventLog(message, EventLogEntryType.Error);
		}



		private EventLog	eventLog = null;

		private	EventLogErrHandle(string logname)
		{
			try
			{
				// The log name is checked here; on failure the Application log is used instead.
				eventLog		= new EventLog(logname, ".", logname);
			}
			catch(Exception e)
			{
				eventLog		= new EventLog("application", ".", "application");
				// Runs before the handler is registered, so it writes through this instance's
				// fallback log, not the static handler.
				reportException("Initialize",e);
			}
		}

		private void writeEventLog(string message,EventLogEntryType type)
		{
			// Serializes writes from multiple threads on the one EventLog instance.
			lock (eventLog)
			{
				// Writes under the log's own name as the source, which is registered with every log.
				eventLog.WriteEntry( message, type );
			}
		}
	}
}
