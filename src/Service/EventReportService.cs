/*
 * Runs as a service. On start it routes errors to the Application event log, loads the saved
 * settings and starts each report's timer. On stop it stops each of them.
 */
using System.ServiceProcess;

using drabevan.Error;
using drabevan.EventReport.Model;

namespace drabevan.EventReport
{
	/// <summary>
	/// 保存された設定の各レポートを時刻に送信するEventReportサービスです。
	/// </summary>
	public class EventReportService : ServiceBase
	{
		private EventReportModel	model_	= null;		// 実行中の設定

		static void Main()
		{
			ServiceBase.Run(new EventReportService());
		}

		public EventReportService()
		{
			this.ServiceName	= "EventReport";
		}

		/// <summary>
		/// 設定を読み込み、各レポートのタイマーを開始します。
		/// </summary>
		protected override void OnStart(string[] args)
		{
			EventLogErrHandle.Register("Application");
			model_	= EventReportModel.Load();
			foreach (ReportConfModel report in model_.Reports)
			{
				report.start();
			}
		}

		/// <summary>
		/// 各レポートのタイマーを停止します。
		/// </summary>
		protected override void OnStop()
		{
			// Uses the model loaded in OnStart, so it relies on OnStart having run first.
			foreach (ReportConfModel report in model_.Reports)
			{
				report.stop();
			}
		}
	}
}
