/*
 * Timer item that fires every interval_ seconds, counted from its construction time; OnTimeUp
 * queues the item again before running the handler.
 */
namespace drabevan.Timer
{
    using System;
    
    public class IntervalTimerItem : AbstractTimerItemImpl
    {
        public IntervalTimerItem(TimeUpHandler handler, int interval)
            : base(handler)
        {
            this.interval_ = interval;
        }

        public override DateTime? GetNextTimeToExec()
        {
            if (this.interval_ <= 0) {
                return null;
            }
            
            DateTime now = DateTime.Now;
            
            TimeSpan t = now - this.currentDateTime_;

            // 現在時刻が設定時刻に達していれば、次の時間を設定する
            if (t.Ticks >= 0) {
                // This skips every missed interval: with an interval of 60, a next time of
                // 10:00:00 and now at 10:02:30, the gap is 150 s, 150/60+1 = 3, so the next time
                // becomes 10:03:00.
                int chgcnt = ((int)t.TotalSeconds / this.interval_) + 1;
                this.currentDateTime_ = this.currentDateTime_.AddSeconds((double)this.interval_ * chgcnt);
            }

            // If now is still before the stored time, the stored time is returned unchanged.
            return this.currentDateTime_;
        }

        /// <summary>
        /// タイムアップ時に、次の時間を予約する
        /// </summary>
        /// <param name="dateTime"></param>
        public override void OnTimeUp(DateTime dateTime)
        {
            TimeManager.AddTimerItem(this);
            base.OnTimeUp(dateTime);
        }

        private int interval_ = 0;
        private DateTime currentDateTime_ = DateTime.Now;
    }
}
