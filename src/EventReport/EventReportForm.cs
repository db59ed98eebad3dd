/*
 * Runs the settings window. Main registers the interactive error handler and starts the form,
 * which wraps one EventReportApplet under a File menu whose Save and Exit items call the applet's
 * Save and the form's Close.
 */
using System;
using System.Windows.Forms;

using drabevan.Error;
using drabevan.EventReport.View;

namespace drabevan.EventReport
{
	/// <summary>
	/// EventReportの設定ウィンドウです。
	/// </summary>
	public class EventReportForm : Form
	{
		private EventReportApplet	applet;
		private MenuStrip			menuStrip;

		/// <summary>
		/// 設定ウィンドウを起動します。
		/// </summary>
		[STAThread]
		static void Main()
		{
			InteractiveErrHandle.Register("EventReport");
			Application.EnableVisualStyles();
			Application.Run(new EventReportForm());
		}

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public EventReportForm()
		{
			InitializeComponent();
			this.Icon	= Resource.EventReport;
		}

		private void mnuSave_Click(object sender, EventArgs e)
		{
			applet.Save();
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// 保存されていない変更があれば保存するかを確認します。
		/// </summary>
		private void EventReportForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!applet.Modified)
			{
				return;
			}
			// Yes saves and lets the window close, and Cancel keeps it open. No matches neither
			// case, so the window closes without saving.
			switch (MessageBox.Show("設定が変更されています。保存しますか？", "EventReport",
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
			{
				case DialogResult.Yes:
					applet.Save();
					break;
				case DialogResult.Cancel:
					e.Cancel	= true;
					break;
			}
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.applet = new drabevan.EventReport.EventReportApplet();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			System.Windows.Forms.ToolStripMenuItem mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem mnuSave = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// applet
			// 
			this.applet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.applet.Name = "applet";
			this.applet.TabIndex = 0;
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuFile });
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.TabIndex = 1;
			// 
			// mnuFile
			// 
			mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuSave, mnuExit });
			mnuFile.Name = "mnuFile";
			mnuFile.Text = "ファイル(&F)";
			// 
			// mnuSave
			// 
			mnuSave.Name = "mnuSave";
			mnuSave.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			mnuSave.Text = "保存(&S)";
			mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// mnuExit
			// 
			mnuExit.Name = "mnuExit";
			mnuExit.Text = "終了(&X)";
			mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// EventReportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 400);
			this.Controls.Add(this.applet);
			this.Controls.Add(this.menuStrip);
			this.MainMenuStrip = this.menuStrip;
			this.Name = "EventReportForm";
			this.Text = "EventReport";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EventReportForm_FormClosing);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
