/*
 * Runs one UI test end to end: it saves settings holding one report with one filter, opens the
 * main form and checks that the tree shows them, types mail and schedule values into named
 * controls, saves through the File menu and checks the XML, then adds reports and a filter through
 * node context menus.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using drabevan.EventReport.Model;
using Xunit;

namespace drabevan.EventReport.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Searches every descendant of parent by control name; Single throws on zero or several
        /// matches, so a renamed or duplicated control fails the test here.
        /// </summary>
        private static T field<T>(System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Matches the exact item text, including any "&amp;" mnemonic marker, as in "保存(&amp;S)".
        /// </summary>
        private static ToolStripItem item(ToolStrip menu, string text)
        {
            return menu.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        [Fact]
        public void WindowShowsSavedSettingsSavesTypedValuesAndAddsFromMenus()
        {
            // Deleting the settings file first keeps the test independent of a file left by other
            // tests or earlier runs.
            File.Delete(ModelTests.SettingsFile);
            MailConfModel.Instance = new MailConfModel();
            EventReportModel saved = EventReportModel.Load();
            ReportConfModel report = (ReportConfModel)saved.CreateChildModel();
            report.Name = "日次レポート";
            ((FilterConfModel)report.CreateChildModel()).Name = "エラー";
            saved.Save();

            using (EventReportForm form = new EventReportForm())
            {
                form.Show();
                EventReportApplet applet = form.Controls.OfType<EventReportApplet>().Single();
                TreeView tree = applet.Controls.OfType<TreeView>().Single();
                Assert.Equal(new[] { "(サービスが登録されていません)", "メール設定", "レポート" },
                    tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Index 2 is the third root node, which the assertion above has already checked to
                // be the "レポート" node.
                TreeNode reports = tree.Nodes[2];
                TreeNode reportNode = Assert.Single(reports.Nodes.Cast<TreeNode>());
                Assert.Equal("日次レポート", reportNode.Text);
                Assert.Equal("エラー", Assert.Single(reportNode.Nodes.Cast<TreeNode>()).Text);

                // The mail controls are filled in only after the mail settings node is selected.
                tree.SelectedNode = tree.Nodes[1];
                field<TextBox>(applet, "txtSmtpHost").Text = "127.0.0.1";
                field<NumericUpDown>(applet, "numSmtpPort").Value = 2525;
                field<TextBox>(applet, "txtSender").Text = "er@localhost";
                // Selecting the report node makes txtName show the saved report name.
                tree.SelectedNode = reportNode;
                Assert.Equal("日次レポート", field<TextBox>(applet, "txtName").Text);
                field<RadioButton>(applet, "rbtnDayOfWeek").Checked = true;
                field<CheckBox>(applet, "chkMonday").Checked = true;
                // The DayOfWeek assertion below is made only after this menu has been shown and
                // closed.
                reportNode.ContextMenuStrip.Show(tree, Point.Empty);
                reportNode.ContextMenuStrip.Close();
                Assert.Equal(new[] { System.DayOfWeek.Monday }, applet.RootModel.Reports[0].DayOfWeek);
                Assert.True(applet.Modified);
                ToolStripMenuItem file = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
                // Clicking Save must clear Modified, and the XML read next must hold the three
                // mail values typed above.
                item(file.DropDown, "保存(&S)").PerformClick();
                Assert.False(applet.Modified);
                string xml = File.ReadAllText(ModelTests.SettingsFile);
                Assert.Contains("<SmtpHost>127.0.0.1</SmtpHost>", xml);
                Assert.Contains("<SmtpPort>2525</SmtpPort>", xml);
                Assert.Contains("<Originator>er@localhost</Originator>", xml);

                // The added report becomes the last child and is also selected, so its own context
                // menu is used next.
                item(reports.ContextMenuStrip, "レポート追加").PerformClick();
                Assert.Equal(2, reports.Nodes.Count);
                TreeNode added = reports.Nodes[1];
                Assert.Same(added, tree.SelectedNode);
                item(added.ContextMenuStrip, "フィルタ追加").PerformClick();
                Assert.Single(added.Nodes);
                Assert.Single(applet.RootModel.Reports[1].Filters);
                // The report node's own menu also adds a report, so the count goes from 2 to 3.
                item(added.ContextMenuStrip, "レポート追加").PerformClick();
                Assert.Equal(3, applet.RootModel.Reports.Length);
                Assert.Equal(3, reports.Nodes.Count);
                applet.Save();
            }
        }
    }
}
