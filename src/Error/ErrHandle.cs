using System;
using System.Diagnostics;

namespace drabevan.Error
{
	/// <summary>
	/// エラー出力ハンドラ
	/// 各ハンドラはこれを継承し、出力処理を書く
	/// </summary>
	public abstract class ErrHandle
	{
		/// <summary>
		/// エラーハンドラを設定します
		/// </summary>
		/// <param name="handler_">新しいハンドラ</param>
		public static void	SetHandler(ErrHandle handler_)
		{
			// Replaces the handler for the whole process; every Report method needs this set
			// first.
			ErrHandle.handler_ = handler_;
		}

		/// <summary>
		/// メッセージを出力する
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		public static void	ReportMessage(string message)
		{
			// Locking on a null handler throws ArgumentNullException, so reporting before
			// SetHandler fails.
			lock (handler_)
			{
				handler_.reportMessage(message);
			}
		}

		/// <summary>
		/// 警告メッセージを出力する。
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		public static void	ReportWarning(string message)
		{
			lock (handler_)
			{
				handler_.reportWaring(message);
			}
		}

		/// <summary>
		/// エラーメッセージを出力する
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		public static void	ReportError(string message)
		{
			lock(handler_)
			{
				handler_.reportError(message);
			}
		}

		/// <summary>
		/// 例外発生時の例外出力を行う
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		/// <param name="e">発生した例外</param>
		public static void	ReportException(string message, Exception e)
		{
			lock(handler_)
			{
				handler_.reportException(message,e);
			}
		}

		/// <summary>
		/// メッセージを出力する
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		protected abstract void	reportMessage(string message);

		/// <summary>
		/// 警告メッセージを出力する。
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		protected virtual void reportWaring(string message)
		{
			reportMessage(message);
		}

		/// <summary>
		/// エラーメッセージを出力する
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		protected virtual void reportError(string message)
		{
			reportMessage(message);
		}

		/// <summary>
		/// 例外発生時の例外出力を行う
		/// </summary>
		/// <param name="message">出力するメッセージ</param>
		/// <param name="e">発生した例外</param>
		protected virtual void	reportException(string message,Exception e)
		{
			// Only the stack trace is appended, not the exception message, for example
			// "Initialize:   at ...".
			reportError(message + ":" + e.StackTrace);
		}




		//内部データ
		private static ErrHandle	handler_  = null;
	}
}
