using System.Windows.Forms;

namespace drabevan.Framework.Control
{
	/// <summary>
	/// モデル編集コントロールの基底クラスです。
	/// </summary>
	public abstract class BaseEditControl : UserControl
	{
		/// <summary>
		/// 編集画面の情報でデータモデルを更新します。
		/// </summary>
		public abstract void updateComponentData();

		/// <summary>
		/// 編集画面のコンポーネントの状態を現在の値に更新します。
		/// </summary>
		public abstract void updateComponentStatus();
	}
}
