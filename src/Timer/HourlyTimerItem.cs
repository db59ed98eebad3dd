/*
 * Timer item that fires at the listed minutes past each hour. GetNextTimeToExec advances the
 * stored currentDateTime_ to the first listed minute strictly after its current minute and returns
 * null if no minutes are set. OnTimeUp re-adds the item to TimeManager before calling the handler,
 * so each firing schedules the next one.
 */
using System;

using drabevan.Framework.Model;

using System.Collections.Generic;

namespace drabevan.Timer
{
	/// <summary>
	/// 正時毎にタイムアップした時に処理を行うクラスです。
	/// </summary>
	public class HourlyTimerItem : AbstractTimerItemImpl
	{
		List<int> minutes_ = new List<int>();

		private DateTime currentDateTime_ = DateTime.Now;

		public HourlyTimerItem(TimeUpHandler handler, int[] minutes) 
		 : base(handler) {
			/** 値の初期化 **/
			if( minutes != null ) {
				minutes_.AddRange(minutes);
			}
			minutes_.Sort();
		}

		#region AbstractTimerItemImpl オーバーライド
		public override DateTime? GetNextTimeToExec() {
			int index;
			if( minutes_==null || minutes_.Count==0)
				return null;
			int currentMinute = currentDateTime_.Minute;
			// Example: minutes {0, 30} at 10:45. No minute exceeds 45, so the hour advances and
			// index 0 gives 11:00.
			index = minutes_.FindIndex(delegate(int minute) { return minute > currentMinute; });
			if( index < 0 ) {
				currentDateTime_ = currentDateTime_.AddHours(1);
				index = 0;
			}
			currentDateTime_ = new DateTime(currentDateTime_.Year,
				currentDateTime_.Month,
				currentDateTime_.Day,
				currentDateTime_.Hour,
				minutes_[index],
				0);
			return currentDateTime_;
		}
		
		public override void OnTimeUp(DateTime dateTime) {
			TimeManager.AddTimerItem(this);
			base.OnTimeUp (dateTime);
		}
		#endregion
	}
}
