/*
 * Hosts the settings editor: a tree on the left with the service node, the shared mail node and a
 * folder of report nodes, and a panel on the right showing the edit control of the selected node.
 * The constructor loads the saved settings and builds the tree. Selecting a node writes the shown
 * control's edits into its model before swapping in the new one, and Save does the same before
 * writing the file. While a control is shown, each Idle event asks it to refresh its component
 * state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using drabevan.Framework.Model;
using drabevan.Framework.View;
using drabevan.Framework.Control;
using drabevan.EventReport.Model;
using drabevan.EventReport.View;

namespace drabevan.EventReport
{
	/// <summary>
	/// EventReportの設定ツリーと編集パネルを持つコントロールです。
	/// </summary>
	public class EventReportApplet : UserControl
	{
		/// <summary>
		/// ツリーとメニューで使用するイメージの番号です。
		/// </summary>
		public enum IconIndex
		{
			/// <summary>
			/// Each value is a position in the ImageList below, so it must follow the order the
			/// icons are added there.
			/// </summary>
			FILTER	= 4,
			DELETE	= 5,
		}

		private static ImageList imageList_ = null;

		/// <summary>
		/// ツリーとメニューで使用するイメージリストを取得します。
		/// 0:サービス 1:メール 2:フォルダ 3:レポート 4:フィルタ 5:削除 6:送信テスト
		/// </summary>
		public static ImageList ImageList
		{
			get
			{
				// Built on first use and then shared by every instance, for both the tree and the
				// context menus.
				if (imageList_ == null)
				{
					imageList_	= new ImageList();
					foreach (Icon icon in new Icon[] { Resource.Service, Resource.Mail, Resource.Folder,
						Resource.EventReport, Resource.Document, Resource.Delete, Resource.ReportTest })
					{
						imageList_.Images.Add(icon);
					}
				}
				return imageList_;
			}
		}

		/// <summary>
		/// 設定全体のモデルを取得します。
		/// </summary>
		public EventReportModel RootModel
		{
			get {	return rootModel_;	}
		}

		/// <summary>
		/// 保存されていない変更があるかを取得します。
		/// </summary>
		public bool Modified
		{
			// serviceModel_ may be null, as the constructor allows, and then only the settings
			// model decides.
			get {	return rootModel_.Modified || (serviceModel_ != null && serviceModel_.Modified);	}
		}

		private TreeView		treeView;
		private Panel			pnlEdit;

		private EventReportModel	rootModel_		= null;		// 設定全体
		private ServiceModel		serviceModel_	= null;		// EventReportサービス
		private BaseNode			reportsNode_	= null;		// レポートフォルダ
		private BaseEditControl		editControl_	= null;		// 表示中の編集コントロール


		/// <summary>
		/// コンストラクタです。保存されている設定を読み込んでツリーを作成します。
		/// </summary>
		public EventReportApplet()
		{
			InitializeComponent();

			rootModel_		= EventReportModel.Load();
			serviceModel_	= ServiceModel.GetModel("EventReport");
			treeView.Nodes.Add(serviceModel_ != null ? serviceModel_.Node : new ServiceNode(null));
			treeView.Nodes.Add(MailConfModel.Instance.Node);

			reportsNode_					= new BaseNode(null);
			reportsNode_.Text				= "レポート";
			reportsNode_.ImageIndex			= 2;
			reportsNode_.SelectedImageIndex	= 2;
			reportsNode_.ContextMenuStrip	= new ContextMenuStrip();
			reportsNode_.ContextMenuStrip.ImageList	= ImageList;
			reportsNode_.ContextMenuStrip.Items.Add("レポート追加", null, onAddReport).ImageIndex	= 3;
			foreach (ReportConfModel model in rootModel_.Reports)
			{
				reportsNode_.Nodes.Add(model.Node);
			}
			treeView.Nodes.Add(reportsNode_);
			treeView.ExpandAll();

			// Removed again in Dispose, since the static Idle event would otherwise keep calling
			// this control.
			Application.Idle	+= onIdle;
		}


		/// <summary>
		/// 表示中の編集内容を反映して設定を保存します。
		/// </summary>
		public void Save()
		{
			if (editControl_ != null)
			{
				// Pushes unsaved edits from the shown control into its model first, or they would
				// be missing from the file.
				editControl_.updateComponentData();
			}
			rootModel_.Save();
			if (serviceModel_ != null && serviceModel_.Modified)
			{
				serviceModel_.UpdateServiceReg();
			}
			rootModel_.Modified	= false;
		}


		/// <summary>
		/// レポートフォルダの「レポート追加」
		/// </summary>
		private void onAddReport(object sender, EventArgs e)
		{
			// CreateChildModel already appends the report and marks the settings modified, so only
			// its node is added here; selecting it opens its editor through AfterSelect.
			ReportConfModel newModel	= (ReportConfModel)rootModel_.CreateChildModel();
			reportsNode_.Nodes.Add(newModel.Node);
			treeView.SelectedNode		= newModel.Node;
		}


		/// <summary>
		/// 選択されたノードのモデルの編集コントロールを表示します。
		/// 表示中のコントロールの編集内容はモデルに反映してから閉じます。
		/// </summary>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The outgoing control writes its edits back before it is removed and disposed, so
			// switching nodes keeps its changes.
			if (editControl_ != null)
			{
				editControl_.updateComponentData();
				pnlEdit.Controls.Remove(editControl_);
				editControl_.Dispose();
				editControl_	= null;
			}
			BaseNode node	= e.Node as BaseNode;
			if (node != null && node.Model != null)
			{
				editControl_		= node.Model.GetEditControl();
				editControl_.Dock	= DockStyle.Fill;
				pnlEdit.Controls.Add(editControl_);
			}
		}


		/// <summary>
		/// アイドル時に編集コントロールの状態を更新します。
		/// </summary>
		private void onIdle(object sender, EventArgs e)
		{
			if (editControl_ != null)
			{
				editControl_.updateComponentStatus();
			}
		}


		/// <summary>
		/// 破棄します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Application.Idle	-= onIdle;
			base.Dispose(disposing);
		}


		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.treeView = new System.Windows.Forms.TreeView();
			this.pnlEdit = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeView.HideSelection = false;
			this.treeView.ImageList = ImageList;
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(200, 360);
			this.treeView.TabIndex = 0;
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// pnlEdit
			// 
			this.pnlEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlEdit.Name = "pnlEdit";
			this.pnlEdit.TabIndex = 1;
			// 
			// EventReportApplet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnlEdit);
			this.Controls.Add(this.treeView);
			this.Name = "EventReportApplet";
			this.Size = new System.Drawing.Size(540, 360);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
