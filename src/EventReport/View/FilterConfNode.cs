/*
 * Tree node for a FilterConfModel. Its context menu adds a sibling filter or deletes this one.
 * Both actions go through the ReportConfModel held by the parent node, and do nothing when that
 * cannot be found.
 */
using System.Windows.Forms;

using drabevan.Framework.Model;
using drabevan.Framework.View;
using drabevan.EventReport.Model;

namespace drabevan.EventReport.View
{
	/// <summary>
	/// filterConfフィルタ．フィルタ追加と削除専用です。
	/// </summary>
	public class FilterConfNode : BaseNode
	{
		public FilterConfNode(FilterConfModel model) : base(model)
		{
			Text				= model.Name;
			ImageIndex			= (int)EventReportApplet.IconIndex.FILTER;
			SelectedImageIndex	= (int)EventReportApplet.IconIndex.FILTER;

			// This node builds its own strip without the base class Opening handler, so the shown
			// edit screen is not copied into the model before these items run.
			ContextMenuStrip						= new ContextMenuStrip();
			ContextMenuStrip.ImageList				= EventReportApplet.ImageList;
			ContextMenuStrip.ShowImageMargin		= true;
			ContextMenuStrip.Items.Add(addNewFilterMenu());
			ContextMenuStrip.Items.Add(new ToolStripSeparator());
			ContextMenuStrip.Items.Add(removeFilterMenu());
		}
		
		//新規Filter追加
		private ToolStripMenuItem addNewFilterMenu()
		{
			ToolStripMenuItem addFilter		= new ToolStripMenuItem();
			addFilter.Text					= "フィルタ追加";
			addFilter.Click					+= delegate
			{
				ReportConfModel parentModel	= getParentModel();
				if (parentModel == null)	return;
				// The parent model creates the new child, and its node is added beside this one
				// under the same parent and then selected.
				FilterConfModel newModel	= (FilterConfModel)parentModel.CreateChildModel();
				parentModel.Node.Nodes.Add(newModel.Node);
				TreeView.SelectedNode		= newModel.Node;
			};
			addFilter.ImageIndex			= (int) EventReportApplet.IconIndex.FILTER;

			return addFilter;
		}

		//Filter削除
		private ToolStripMenuItem removeFilterMenu()
		{
			ToolStripMenuItem removeFilter	= new ToolStripMenuItem();
			removeFilter.Text				= "削除";
			removeFilter.Click				+= delegate
			{
				ReportConfModel parentModel	= getParentModel();
				if (parentModel == null)	return;

				// The node's current label is quoted in the prompt. For a node titled Filter1, the
				// prompt starts with "Filter1": and nothing changes unless Yes is chosen.
				if (MessageBox.Show("\"" + Text + "\": 削除してよろしいですか？", "削除確認", MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// The model is detached from the parent model first, and then the node is
					// removed from the tree.
					parentModel	.RemoveChildModel(Model);
					Parent		.Nodes.Remove(this);
				}
			};
			removeFilter.ImageIndex		= (int) EventReportApplet.IconIndex.DELETE;

			return removeFilter;
		}

		//親Nodeの取得
		private ReportConfModel getParentModel()
		{
			// This returns null when the node has no parent, the parent is not a BaseNode, or its
			// model is not a ReportConfModel.
			BaseNode rNode	= Parent as BaseNode;
			if (rNode == null)
			{
				return null;
			}
			else
			{
				return rNode.Model as ReportConfModel;
			}
		}
		
	}
}
