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
            HourlyTimerItem item = new HourlyTimerItem(null, new[] { 25, 10 });
            DateTime prev = item.GetNextTimeToExec().Value;
            Assert.InRange(prev, before, before.AddHours(1));
            Assert.Contains(prev.Minute, new[] { 10, 25 });
            Assert.Equal(0, prev.Second);
            for (int i = 0; i < 3; i++) {
                DateTime next = item.GetNextTimeToExec().Value;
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
            Assert.Equal(first, item.GetNextTimeToExec());

            Thread.Sleep(first - DateTime.Now + TimeSpan.FromMilliseconds(50));
            Assert.Equal(first.AddSeconds(1), item.GetNextTimeToExec());
        }
    }
}
