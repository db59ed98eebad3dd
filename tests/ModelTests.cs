/*
 * Tests the settings model: a full round trip of a report, its filter and the mail settings
 * through the real settings file; the per-ID send times kept by ReportDate; and the bookkeeping of
 * adding and removing reports.
 */
using System;
using System.Diagnostics;
using System.IO;
using drabevan.EventReport.Model;
using drabevan.Timer;
using Xunit;

namespace drabevan.EventReport.Tests
{
    public class ModelTests
    {
        public static readonly string SettingsFile = EventReportModel.ConfigFileFullPath(@"EventSystem\EventReport.xml");

        [Fact]
        public void SavedSettingsLoadBackWithReportsFiltersAndMail()
        {
            // Deleting the file makes Load return the empty default, and resetting the shared mail
            // instance keeps values from other tests out of the file.
            File.Delete(SettingsFile);
            MailConfModel.Instance = new MailConfModel();
            EventReportModel root = EventReportModel.Load();
            Assert.Empty(root.Reports);

            ReportConfModel report = (ReportConfModel)root.CreateChildModel();
            report.Name = "毎朝のレポート";
            report.ReportMinutes = new[] { 5, 35 };
            report.ReportTime = new[] { new TimeOfDay(9, 30, 0) };
            report.DayOfWeek = new[] { DayOfWeek.Monday, DayOfWeek.Friday };
            FilterConfModel filter = (FilterConfModel)report.CreateChildModel();
            filter.Name = "アプリのエラー";
            filter.LogName = filter.LogDisplayName = "Application";
            filter.LogTypes = new[] { EventLogEntryType.Error, EventLogEntryType.Warning };
            filter.Source = "MyApp";
            filter.ID = 1000;
            MailConfModel mail = MailConfModel.Instance;
            mail.SmtpHost = "127.0.0.1";
            mail.SmtpPort = 2525;
            mail.UseSSL = true;
            mail.SmtpAuth = true;
            mail.SmtpUserName = "user";
            mail.SmtpPassword = "secret";
            mail.Recipients = new[] { "a@example.com", "b@example.com" };
            mail.Originator = "eventreport@example.com";
            root.Save();

            // The shared mail instance is replaced before loading, so the mail values checked
            // below can only come from the file.
            MailConfModel.Instance = new MailConfModel();
            ReportConfModel loaded = Assert.Single(EventReportModel.Load().Reports);
            // The ID must survive the file, since send times are looked up by report ID.
            Assert.Equal(report.ID, loaded.ID);
            Assert.Equal("毎朝のレポート", loaded.Name);
            Assert.Equal(new[] { 5, 35 }, loaded.ReportMinutes);
            Assert.Equal(new[] { new TimeOfDay(9, 30, 0) }, loaded.ReportTime);
            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Friday }, loaded.DayOfWeek);
            FilterConfModel loadedFilter = Assert.Single(loaded.Filters);
            Assert.Equal("アプリのエラー", loadedFilter.Name);
            Assert.Equal("Application", loadedFilter.LogName);
            Assert.Equal(new[] { EventLogEntryType.Error, EventLogEntryType.Warning }, loadedFilter.LogTypes);
            Assert.Equal("MyApp", loadedFilter.Source);
            Assert.Equal(1000, loadedFilter.ID);
            mail = MailConfModel.Instance;
            Assert.Equal("127.0.0.1", mail.SmtpHost);
            Assert.Equal(2525, mail.SmtpPort);
            Assert.True(mail.UseSSL);
            Assert.True(mail.SmtpAuth);
            Assert.Equal("user", mail.SmtpUserName);
            Assert.Equal("secret", mail.SmtpPassword);
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, mail.Recipients);
            Assert.Equal("eventreport@example.com", mail.Originator);
        }

        [Fact]
        public void ReportDateKeepsTimesPerIdAndGivesNowToUnknownIds()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "time.xml");
            DateTime sent = new DateTime(2026, 1, 2, 3, 4, 5);
            // Only the indexer setter is used, yet the next Load reads the time back, so setting a
            // time also stores it.
            ReportDate.Load(file)[7] = sent;

            DateTime before = DateTime.Now;
            ReportDate reloaded = ReportDate.Load(file);
            Assert.Equal(sent, reloaded[7]);
            // An ID with no entry reads as the current time, and that value is stored, because a
            // fresh Load returns the same value for ID 8.
            DateTime unknown = reloaded[8];
            Assert.InRange(unknown, before, DateTime.Now);
            Assert.Equal(unknown, ReportDate.Load(file)[8]);
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void CreateAndRemoveChildModelChangeTheReportsAndMarkModified()
        {
            EventReportModel root = new EventReportModel();
            ReportConfModel report = (ReportConfModel)root.CreateChildModel();
            Assert.Same(report, Assert.Single(root.Reports));
            // The returned object is the very one in the list, and creating it sets Modified.
            Assert.True(root.Modified);

            root.Modified = false;
            // A report that was never added cannot be removed, and the failed attempt leaves the
            // flag false.
            Assert.False(root.RemoveChildModel(new ReportConfModel()));
            Assert.False(root.Modified);
            Assert.True(root.RemoveChildModel(report));
            Assert.Empty(root.Reports);
            Assert.True(root.Modified);
        }
    }
}
