/*
 * Routes error, warning and information reports from the ErrHandle base to modal message boxes
 * with a single OK button, an icon matching the severity and the caption given to Register, which
 * installs a new instance through ErrHandle.SetHandler.
 */
using System.Windows.Forms;

namespace drabevan.Error
{
	/// <summary>
	/// 対話型のエラーハンドルクラス
	/// </summary>
	public class InteractiveErrHandle : ErrHandle
	{
		/// <summary>
		/// 現在の仕組みではエラー処理を切り替えるには再起動しかない
		/// </summary>
		/// <param name="caption"></param>
		public static void Register(string caption) {
			ErrHandle.SetHandler( new InteractiveErrHandle(caption) );
		}

		private string caption_ = "Error";

		private InteractiveErrHandle(string caption) {
			this.caption_ = caption;
		}

		/// <summary>
		/// MessageBox.Show is modal, so each report blocks the calling thread until the user
		/// presses OK.
		/// </summary>
		private void ShowMessage(string message, MessageBoxIcon icon) {
			MessageBox.Show(message, caption_, MessageBoxButtons.OK, icon);
		}

		protected override void reportError(string message) {
			ShowMessage(message, MessageBoxIcon.Error);
		}

		protected override void reportWaring(string message) {
			ShowMessage(message, MessageBoxIcon.Warning);
		}

		protected override void reportMessage(string message) {
			ShowMessage(message, MessageBoxIcon.Information);
		}

	}
}
