/*
 * Drives the service end to end. Settings with one report due two seconds from now are saved to
 * the real file, OnStart and OnStop run through a subclass, and the test checks the mail sent and
 * the send time recorded. A second test checks that errors reported through ErrHandle land in the
 * Application log as Error entries.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using drabevan.Error;
using drabevan.EventReport.Model;
using drabevan.Timer;
using Xunit;

namespace drabevan.EventReport.Tests
{
    public class ServiceTests
    {
        /// <summary>Runs the service's own OnStart and OnStop, as mono-service does.</summary>
        private class TestService : EventReportService
        {
            /// <summary>
            /// OnStart and OnStop are protected, so this subclass exposes them to the test.
            /// </summary>
            public void RunOnStart() { OnStart(new string[0]); }
            public void RunOnStop() { OnStop(); }
        }

        [Fact]
        public void ServiceMailsAReportAtItsTimeAndMovesTheLastSendTime()
        {
            string source = "ERTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (LocalSmtpServer server = new LocalSmtpServer())
            {
                File.Delete(ModelTests.SettingsFile);
                MailConfModel.Instance = SendReportTests.LocalMail(server.Port);
                EventReportModel settings = EventReportModel.Load();
                ReportConfModel report = SendReportTests.ReportWithFilter(source);
                report.ReportTime = new[] { new TimeOfDay(DateTime.Now.AddSeconds(2)) };
                settings.Reports = new[] { report };
                settings.Save();
                DateTime started = DateTime.Now;
                report.LastSendTime = started.AddSeconds(-1);
                new EventLog("Application", ".", source).WriteEntry("service-" + source, EventLogEntryType.Error, 100);

                TestService service = new TestService();
                service.RunOnStart();
                // OnStop runs in finally so the report timers stop even when no mail arrives.
                try {
                    string mail = Assert.Single(server.WaitForMails(1, 15));
                    Assert.Contains("service-" + source, SendReportTests.Body(mail));
                } finally {
                    service.RunOnStop();
                }
                string timeFile = EventReportModel.ConfigFileFullPath(@"EventSystem\EventRerpotTime.xml");
                // The service must have written a send time later than the start into the time
                // file, under this report's ID.
                Assert.True(ReportDate.Load(timeFile)[report.ID] > started);
            }
        }

        [Fact]
        public void EventLogErrHandleWritesAnEntryOfTheReportedType()
        {
            string message = "EventReport test error " + Guid.NewGuid();
            EventLogErrHandle.Register("Application");
            ErrHandle.ReportError(message);

            // Single fails if the message was logged twice or not at all; the GUID makes the
            // message unique.
            EventLogEntry entry = new EventLog("Application").Entries.Cast<EventLogEntry>().Single(e => e.Message == message);
            Assert.Equal(EventLogEntryType.Error, entry.EntryType);
        }
    }
}
