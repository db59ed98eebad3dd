/*
 * Tests SendReport against the local event log and a local SMTP server. Only entries meeting every
 * filter condition are mailed, under the filter's name. Missing mail settings or an unreachable
 * server make it return false and report one message through ErrHandle. The helpers build a
 * one-filter report, mail settings aimed at the loopback host, and the decoded body of a received
 * mail.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using drabevan.Error;
using drabevan.EventReport.Model;
using Xunit;

namespace drabevan.EventReport.Tests
{
    public class SendReportTests
    {
        /// <summary>A report whose one filter takes Error entries of the source with ID 100 from the Application log.</summary>
        public static ReportConfModel ReportWithFilter(string source)
        {
            // Mono's store holds a log only once a source is registered to it, and the filter reads Application.
            if (!EventLog.Exists("Application")) EventLog.CreateEventSource("ERTest", "Application");
            ReportConfModel report = new ReportConfModel();
            FilterConfModel filter = (FilterConfModel)report.CreateChildModel();
            filter.Name = "AppErrors";
            filter.LogName = "Application";
            filter.LogTypes = new[] { EventLogEntryType.Error };
            filter.Source = source;
            filter.ID = 100;
            return report;
        }

        public static MailConfModel LocalMail(int port)
        {
            MailConfModel mail = new MailConfModel();
            mail.SmtpHost = "127.0.0.1";
            mail.SmtpPort = port;
            mail.Originator = "eventreport@localhost";
            mail.Recipients = new[] { "admin@localhost" };
            return mail;
        }

        /// <summary>The body of a raw single-part mail, decoded from its transfer encoding.</summary>
        public static string Body(string raw)
        {
            // Splits at the first blank line into headers and body; the limit of two keeps later
            // blank lines inside the body.
            string[] parts = raw.Replace("\r\n", "\n").Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
            // A base64 body is decoded as UTF-8 so that its Japanese labels can be matched.
            if (Regex.IsMatch(parts[0], "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase))
                return Encoding.UTF8.GetString(Convert.FromBase64String(parts[1]));
            return parts[1];
        }

        [Fact]
        public void SendReportMailsOnlyTheMatchingEntriesUnderTheFilterName()
        {
            // A random tag keeps this run's entries and source apart from earlier runs in the same
            // log.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            string source = "ERTest" + tag;
            ReportConfModel report = ReportWithFilter(source);
            report.LastSendTime = DateTime.Now.AddSeconds(-1);
            new EventLog("Application", ".", source).WriteEntry("match-" + tag, EventLogEntryType.Error, 100);
            // Event ID 100 in an instance ID that carries a qualifier bit, as many system events do.
            new EventLog("Application", ".", source).WriteEvent(new EventInstance(0x40000064, 0, EventLogEntryType.Error), "qualifier-" + tag);
            // The next four entries fail the filter on type, event ID, source and log in turn, and
            // none of their prefixes may appear in the body.
            new EventLog("Application", ".", source).WriteEntry("type-" + tag, EventLogEntryType.Warning, 100);
            new EventLog("Application", ".", source).WriteEntry("id-" + tag, EventLogEntryType.Error, 101);
            new EventLog("Application", ".", source + "x").WriteEntry("source-" + tag, EventLogEntryType.Error, 100);
            new EventLog("ERTestLog", ".", source + "l").WriteEntry("log-" + tag, EventLogEntryType.Error, 100);

            using (LocalSmtpServer server = new LocalSmtpServer())
            {
                MailConfModel.Instance = LocalMail(server.Port);
                Assert.True(report.SendReport());
                // Waits up to ten seconds for exactly one mail, so all matches must arrive in a
                // single message.
                string mail = Assert.Single(server.WaitForMails(1, 10));
                Assert.Contains("Subject: AppErrors", mail);
                string body = Body(mail);
                Assert.Contains("match-" + tag, body);
                Assert.Contains("qualifier-" + tag, body);
                // Both matching entries, the plain one and the one with the qualifier, must be
                // listed as event ID 100, so the ID is compared without the qualifier.
                Assert.Equal(2, Regex.Matches(body, "イベントID: 100\n").Count);
                Assert.DoesNotMatch("(type|id|source|log)-" + tag, body);
            }
        }

        [Theory]
        [InlineData("sender", "発信者名が設定されていません")]
        [InlineData("recipient", "受信者名が設定されていません")]
        [InlineData("auth", "SMTP認証ユーザ名が設定されていません")]
        public void SendReportFailsAndReportsWhatTheMailSettingsLack(string lack, string message)
        {
            // Each case must fail on its missing setting alone, so the handler holds just that
            // message and no mail error.
            MailConfModel mail = LocalMail(25);
            if (lack == "sender") mail.Originator = "";
            if (lack == "recipient") mail.Recipients = new string[0];
            if (lack == "auth") mail.SmtpAuth = true;
            MailConfModel.Instance = mail;
            RecordingErrHandle handler = new RecordingErrHandle();
            ErrHandle.SetHandler(handler);

            Assert.False(ReportWithFilter("ERTest").SendReport());
            Assert.Equal(new[] { message }, handler.Messages);
        }

        [Fact]
        public void SendReportToAnSmtpPortWhereNothingListensFailsAndReportsTheMailError()
        {
            // FreePort hands back a port that was just released, so the connection is refused and
            // the mail error path runs.
            MailConfModel.Instance = LocalMail(LocalSmtpServer.FreePort());
            RecordingErrHandle handler = new RecordingErrHandle();
            ErrHandle.SetHandler(handler);

            Assert.False(ReportWithFilter("ERTest").SendReport());
            // The report's name appears in brackets, here the default name of a new report.
            Assert.StartsWith("メール送信でエラーが発生しました。[新規イベントレポート]\n", Assert.Single(handler.Messages));
        }
    }
}
