/*
 * Shows one report configuration as a tree node whose context menu adds a filter under it, adds a
 * sibling report, deletes it after a Yes/No prompt, or sends a test report. Filter adds use this
 * node's model, while report adds and deletes use the root model of the hosting applet. Each
 * action edits the model before the tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using drabevan.EventReport.Model;

namespace drabevan.EventReport.View
{
  public class ReportConfNode: Framework.View.BaseNode
  {
    public ReportConfNode(ReportConfModel model)
      : base(model)
    {
      this.Text = model.Name;
      this.ImageIndex = 3;
      this.SelectedImageIndex = 3;

      ContextMenuStrip contextMenu = this.getContextMenu();
      // Items choose their icons by ImageIndex, which resolves through this shared image list.
      contextMenu.ImageList = EventReportApplet.ImageList;
      contextMenu.ShowImageMargin = true;
      contextMenu.Items.Add(addNewFilterMenu());
      contextMenu.Items.Add(addNewReportMenu());
      contextMenu.Items.Add(new ToolStripSeparator());
      contextMenu.Items.Add(removeReportMenu());
      contextMenu.Items.Add(new ToolStripSeparator());
      contextMenu.Items.Add(testReportMenu());

      this.ContextMenuStrip = contextMenu;
    }

    private ToolStripMenuItem addNewFilterMenu()
    {
      ToolStripMenuItem addFilter = new ToolStripMenuItem();
      addFilter.Text = "フィルタ追加";
      addFilter.Click += (object sender, EventArgs e) =>
      {
        ReportConfModel model = (ReportConfModel)Model;
        // The cast needs CreateChildModel to return a FilterConfModel; any other type throws
        // InvalidCastException.
        FilterConfModel newModel = (FilterConfModel)model.CreateChildModel();
        this.Nodes.Add(newModel.Node);
        this.TreeView.SelectedNode = newModel.Node;
      };
      addFilter.ImageIndex = (int)EventReportApplet.IconIndex.FILTER;
      return addFilter;
    }
    private ToolStripMenuItem addNewReportMenu()
    {
      ToolStripMenuItem menu = new ToolStripMenuItem();
      menu.Text = "レポート追加";
      menu.Click += (object sender, EventArgs e) =>
      {
        EventReportModel model = getRootModel();
        if (model != null) {
          ReportConfModel newModel = (ReportConfModel)model.CreateChildModel();
          // A report is a sibling of this one, so its node joins this node's parent, not this
          // node.
          this.Parent.Nodes.Add(newModel.Node);
          this.TreeView.SelectedNode = newModel.Node;
        }
      };
      menu.ImageIndex = 3;
      return menu;
    }
    private ToolStripMenuItem removeReportMenu()
    {
      ToolStripMenuItem menu = new ToolStripMenuItem();
      menu.Text = "削除";
      menu.Click += (object sender, EventArgs e) =>
      {
        EventReportModel model = getRootModel();
        if (model == null)
          return;
        DialogResult result = MessageBox.Show("\"" + this.Text + "\": 削除してよろしいですか？", "削除確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (result == DialogResult.Yes) {
          // Removal runs on the root model first, then this node leaves its parent's node list.
          model.RemoveChildModel(this.Model);
          this.Parent.Nodes.Remove(this);
        }
      };
      menu.ImageIndex = (int)EventReportApplet.IconIndex.DELETE;
      return menu;
    }
    private ToolStripMenuItem testReportMenu()
    {
      ToolStripMenuItem testMenu = new ToolStripMenuItem();
      testMenu.Text = "送信テスト";
      testMenu.Click += (object sender, EventArgs e) =>
      {
        // The test does nothing when this node's model is not a ReportConfModel, and only a true
        // result from SendReport shows a message.
        ReportConfModel model = this.Model as ReportConfModel;
        if (model != null) {
          if (model.SendReport()) {
            MessageBox.Show(model.Name + ": レポートを送信しました", "レポート送信", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          }
        }
      };
      testMenu.ImageIndex = 6;
      return testMenu;
    }

    private EventReportModel getRootModel()
    {
      // The root model comes from the control holding the tree view; any host other than an
      // EventReportApplet gives null, so report adds and deletes then do nothing.
      EventReportApplet applet = TreeView.Parent as EventReportApplet;
      if (applet != null) {
        return applet.RootModel;
      }
      return null;
    }
  }
}
