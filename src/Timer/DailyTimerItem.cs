/*
 * Timer item that fires at fixed times of day, optionally only on chosen weekdays. Each
 * GetNextTimeToExec call starts from the last time it returned, which is initially the
 * construction time, so repeated calls step forward through the schedule.
 */
namespace drabevan.Timer
{
    using System;
    using System.Collections.Generic;

    public class DailyTimerItem : AbstractTimerItemImpl
    {
        private List<TimeOfDay> timeOfDays_ = null;
        private List<DayOfWeek> dayOfWeek_ = null;
        private DateTime currentDateTime_ = DateTime.Now;

        public DailyTimerItem(TimeUpHandler handler, TimeOfDay[] timeOfDays, DayOfWeek[] dayOfWeek)
            : base(handler)
        {
            if( timeOfDays == null ) {
                throw new ArgumentException("TimeOfDays");
            }

            this.timeOfDays_ = new List<TimeOfDay>( timeOfDays );
            // Sorting in ascending order lets the search below take the first later time, and lets
            // index 0 serve as the earliest time of a day.
            this.timeOfDays_.Sort();

            // A null or empty weekday array leaves dayOfWeek_ null, which means every day
            // qualifies.
            if (dayOfWeek != null && dayOfWeek.Length > 0) {
                this.dayOfWeek_ = new List<DayOfWeek>( dayOfWeek );
            }
        }

        public override DateTime? GetNextTimeToExec()
        {
            if (this.timeOfDays_.Count == 0) {
                return null;
            }

            DateTime CurDate = this.currentDateTime_;

            TimeOfDay curTime = new TimeOfDay(CurDate);
     
            // 今日の時刻の指示がある場合
            if (this.dayOfWeek_ == null || this.dayOfWeek_.Contains(CurDate.DayOfWeek) ) {
                // 現在時刻より後で指定時刻が存在するかをチェック
                int nIndex = this.timeOfDays_.FindIndex( delegate( TimeOfDay tod ){ return (tod > curTime ); } );
                // The match must be strictly later: with times 09:00 and 18:00 and a current time
                // of 18:00, today yields nothing and the loop picks 09:00 on the next day.
                if (nIndex >= 0) {
                    this.currentDateTime_ = this.timeOfDays_[nIndex].ToDateTime(CurDate);
                    return this.currentDateTime_;
                }
            }

            // 現在から何日後が発見しやすいか

            TimeSpan wTimespan = new TimeSpan(1, 0, 0, 0, 0);
            for (int i = 0; i < 7; i++) {
                CurDate += wTimespan;
                if (this.dayOfWeek_ == null || this.dayOfWeek_.Contains(CurDate.DayOfWeek)) {
                   this.currentDateTime_ = this.timeOfDays_[0].ToDateTime(CurDate);
                   return this.currentDateTime_;
                }
            }

            return null;
        }

        public override void OnTimeUp(DateTime dateTime)
        {
            // The item is queued again before the handler runs, so the next occurrence gets
            // scheduled.
            TimeManager.AddTimerItem(this);
            base.OnTimeUp(dateTime);
        }
    }
}
