using System.Windows.Forms;

using drabevan.Framework.Model;
using drabevan.Framework.Control;

namespace drabevan.Framework.View
{
	/// <summary>
	/// ツリーノードの基底クラスです。
	/// </summary>
	public class BaseNode : System.Windows.Forms.TreeNode
	{
		/// <summary>
		/// データモデルを取得します。
		/// </summary>
		public BaseModel Model
		{
			get {	return model_;	}
		}

		private BaseModel model_				= null;	// モデル
		private ContextMenuStrip cntMenu_	= null;	// コンテキストメニュー



		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="model">保持するデータモデル。</param>
		public BaseNode(BaseModel model)
		{
			model_	= model;
		}


		/// <summary>
		/// 共通コンテキストメニューを作成・取得します。
		/// </summary>
		/// <returns>コンテキストメニュー。</returns>
		protected ContextMenuStrip getContextMenu()
		{
			if (cntMenu_ == null)
			{
				cntMenu_			= new ContextMenuStrip();
				// The menu is created once per node and shared, so the Opening handler is attached
				// only once.
				cntMenu_.Opening	+= new System.ComponentModel.CancelEventHandler(onCmsOpening);
			}
			return cntMenu_;
		
		}


		/// <summary>
		/// コンテキストメニューが開く前の処理
		/// コンポーネントの情報を登録して更新する
		/// </summary>
		/// <param name="sender">コールインスタンス。</param>
		/// <param name="e">イベントパラメータ(未使用)。</param>
		private void onCmsOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Works on the tree's selected node, not on this node, so the model that gets flushed
			// is the one being edited.
			BaseNode focus  = TreeView.SelectedNode as BaseNode;
			if (focus != null && focus.Model != null)
			{
				// Copies the shown edit screen's values into the model before the menu acts, so
				// commands see the latest input.
				BaseEditControl shown = findEditControl(TreeView.Parent);
				if (shown != null)
				{
					shown.updateComponentData();
				}
			}
		}


		/// <summary>
		/// ツリーの横に表示中の編集コントロールを探します。
		/// </summary>
		/// <param name="parent">探すコントロール。</param>
		/// <returns>編集コントロール。無い場合はnull。</returns>
		private static BaseEditControl findEditControl(System.Windows.Forms.Control parent)
		{
			foreach (System.Windows.Forms.Control child in parent.Controls)
			{
				BaseEditControl found	= child as BaseEditControl ?? findEditControl(child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

	}
}
