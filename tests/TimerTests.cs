/*
 * Tests the timer items and the shared TimeManager thread. The hourly and daily items are checked
 * by stepping GetNextTimeToExec from the current time and predicting each next value from the
 * previous one, and the interval item by its fixed first due time. The manager is checked with
 * items that fire on its thread and then let it end.
 */
using System;
using System.Threading;
using drabevan.Timer;
using Xunit;

namespace drabevan.EventReport.Tests
{
    public class TimerTests
    {
        [Fact]
        public void HourlyTakesALaterMinuteThisHourElseTheFirstMinuteOfTheNextHour()
        {
            DateTime before = DateTime.Now;
            // The minutes are given out of order, so the item must not rely on their order.
            HourlyTimerItem item = new HourlyTimerItem(null, new[] { 25, 10 });
            DateTime prev = item.GetNextTimeToExec().Value;
            Assert.InRange(prev, before, before.AddHours(1));
            Assert.Contains(prev.Minute, new[] { 10, 25 });
            Assert.Equal(0, prev.Second);
            for (int i = 0; i < 3; i++) {
                DateTime next = item.GetNextTimeToExec().Value;
                // From minute 10 the next is minute 25 of the same hour, 15 minutes on; from 25 it
                // is minute 10 of the next hour, 45 minutes on.
                Assert.Equal(prev.AddMinutes(prev.Minute == 10 ? 15 : 45), next);
                prev = next;
            }
        }

        [Fact]
        public void DailyTakesALaterTimeTodayElseTheFirstTimeOnTheNextListedWeekday()
        {
            DateTime before = DateTime.Now;
            DailyTimerItem item = new DailyTimerItem(null, new[] { new TimeOfDay(18, 0, 0), new TimeOfDay(9, 0, 0) },
                new[] { DayOfWeek.Thursday, DayOfWeek.Monday });
            DateTime prev = item.GetNextTimeToExec().Value;
            Assert.InRange(prev, before, before.AddDays(4));
            Assert.Contains(prev.DayOfWeek, new[] { DayOfWeek.Monday, DayOfWeek.Thursday });
            Assert.Contains(prev.TimeOfDay, new[] { TimeSpan.FromHours(9), TimeSpan.FromHours(18) });
            for (int i = 0; i < 4; i++) {
                DateTime next = item.GetNextTimeToExec().Value;
                // At 9:00 the next time is 18:00 the same day. At 18:00 it is 9:00 on the next
                // listed weekday: 3 days from Monday to Thursday, 4 from Thursday to Monday.
                DateTime expected = prev.Hour == 9 ? prev.Date.AddHours(18)
                    : prev.Date.AddDays(prev.DayOfWeek == DayOfWeek.Monday ? 3 : 4).AddHours(9);
                Assert.Equal(expected, next);
                prev = next;
            }
        }

        [Fact]
        public void IntervalFiresOneIntervalAfterCreationThenOneIntervalApart()
        {
            DateTime before = DateTime.Now;
            IntervalTimerItem item = new IntervalTimerItem(null, 1);
            DateTime first = item.GetNextTimeToExec().Value;
            Assert.InRange(first, before.AddSeconds(1), DateTime.Now.AddSeconds(1));
            // Asking again before the due time gives the same value, so the query alone does not
            // advance the item.
            Assert.Equal(first, item.GetNextTimeToExec());

            // Sleeps 50 ms past the first due time, after which the next due time is one second
            // later.
            Thread.Sleep(first - DateTime.Now + TimeSpan.FromMilliseconds(50));
            Assert.Equal(first.AddSeconds(1), item.GetNextTimeToExec());
        }

        /// <summary>An item due once, as the queue sees it: it does not book itself again.</summary>
        private class OnceItem : TimerItem
        {
            public readonly DateTime Due = DateTime.Now.AddSeconds(1);
            public readonly ManualResetEvent Fired = new ManualResetEvent(false);
            public Thread FiredOn;
            public DateTime? GetNextTimeToExec() { return Due; }
            public void OnTimeUp(DateTime dateTime) { FiredOn = Thread.CurrentThread; Fired.Set(); }
        }

        [Fact]
        public void TimerThreadEndsWhenItsLastItemHasFired()
        {
            OnceItem item = new OnceItem();
            // OnTimeUp records the timer thread, whose Join must then finish because no item
            // remains queued.
            TimeManager.AddTimerItem(item);
            Assert.True(item.Fired.WaitOne(5000));
            Assert.True(item.FiredOn.Join(5000));
        }

        [Fact]
        public void TimerThreadWaitsForAnItemMonthsAheadAndLetsOnTimeUpRemoveTheLastItems()
        {
            IntervalTimerItem far = new IntervalTimerItem(null, 30 * 24 * 3600);
            bool removed = false;
            Thread firedOn = null;
            ManualResetEvent done = new ManualResetEvent(false);
            IntervalTimerItem ticker = new IntervalTimerItem(delegate(TimerItem item, DateTime upTime) {
                firedOn = Thread.CurrentThread;
                // Removing both items from inside OnTimeUp must succeed and leave the queue empty,
                // so the thread ends.
                removed = TimeManager.RemoveTimerItem(far) && TimeManager.RemoveTimerItem(item);
                done.Set();
            }, 1);
            TimeManager.AddTimerItem(far);
            Thread.Sleep(500); // the timer thread now waits for the far item alone
            TimeManager.AddTimerItem(ticker);
            Assert.True(done.WaitOne(5000));
            Assert.True(removed);
            Assert.True(firedOn.Join(5000));
        }
    }
}
