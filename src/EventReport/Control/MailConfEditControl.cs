/*
 * Edits the mail settings of a MailConfModel. The constructor fills the controls from the model,
 * user edits set the model's Modified flag, and updateComponentData writes the controls back into
 * the model. The recipient list changes only through the add, update and delete buttons, which
 * open ReportAddressDialog or act on the selected address. updateComponentStatus enables update
 * and delete only while an address is selected, and the credential fields only while SMTP
 * authentication is checked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using drabevan.Error;
using drabevan.Framework.Control;
using drabevan.EventReport.Model;
using drabevan.EventReport.Dialog;

namespace drabevan.EventReport.Control
{
	/// <summary>
	/// MailConfModel用編集コントロールです。
	/// </summary>
	public class MailConfEditControl : BaseEditControl
	{
		private System.Windows.Forms.TextBox		txtSmtpHost;
		private System.Windows.Forms.NumericUpDown	numSmtpPort;
		private System.Windows.Forms.TextBox		txtSender;
		private System.Windows.Forms.Button			btnDel;
		private System.Windows.Forms.Button			btnMod;
		private System.Windows.Forms.Button			btnAdd;
		private System.Windows.Forms.ListBox		lstAddress;
		private System.Windows.Forms.GroupBox		groupBox1;
		private System.Windows.Forms.CheckBox		chkUseSSL;
		private System.Windows.Forms.CheckBox		chkSmtpAuth;
		private System.Windows.Forms.TextBox		txtSmtpUser;
		private System.Windows.Forms.TextBox		txtSmtpPass;
		private System.Windows.Forms.Label			lblSmtpUser;
		private System.Windows.Forms.Label			lblSmtpPass;

		private MailConfModel	model_	= null;		// データモデル
		private System.ComponentModel.IContainer	components	= null;


		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="model">表示するコンポーネントの設定値。</param>
		public MailConfEditControl(MailConfModel model)
		{
			InitializeComponent();

			// The controls are filled before model_ is assigned. The change events raised during
			// this fill then find model_ null in onValueChanged, so loading alone does not mark
			// the model modified.
			setComponentData(model);
			model_	= model;
		}


		/// <summary>
		/// 追加(&A)クリック
		/// 追加アドレス指定ダイアログを表示し、OKならリストに追加。
		/// </summary>
		/// <param name="sender">コールインスタンス。</param>
		/// <param name="e">イベントパラメータ (未使用)。</param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			using (ReportAddressDialog dialog = new ReportAddressDialog())
			{
				// OKかつ値が存在するなら
				if (dialog.ShowDialog(this) != DialogResult.OK || dialog.Value.Length == 0)
				{
					// A cancelled dialog or an empty address leaves the list and the Modified flag
					// untouched.
					return;
				}
				// リストに指定アドレスが存在するならそこまで
				if (lstAddress.Items.Contains(dialog.Value))
				{
					// A duplicate address is ignored, so the list keeps each address at most once.
					return;
				}

				// The list is sorted, so Add returns the sorted position of the new entry rather
				// than the last index, and selecting that index highlights it.
				int index					= lstAddress.Items.Add(dialog.Value);
				lstAddress.SelectedIndex	= index;
				model_.Modified				= true;
			}
		}


		/// <summary>
		/// 更新(&U)クリック
		/// 更新アドレス指定ダイアログを表示し、OKならリストに反映。
		/// </summary>
		/// <param name="sender">コールインスタンス。</param>
		/// <param name="e">イベントパラメータ (未使用)。</param>
		private void btnMod_Click(object sender, System.EventArgs e)
		{
			string oldValue						= lstAddress.SelectedItem as string;

			using (ReportAddressDialog dialog = new ReportAddressDialog(oldValue))
			{
				// OKかつ値が存在するなら
				if (dialog.ShowDialog(this) != DialogResult.OK || dialog.Value.Length == 0)
				{
					return;
				}
				// 値が違うならさらに、リストに指定アドレスが存在しているならそこまで
				if (oldValue != dialog.Value &&
					lstAddress.Items.Contains(dialog.Value))
				{
					// This returns only when the edited address differs from the old one and
					// already exists. Keeping the same address passes this check, so confirming an
					// unchanged entry re-adds it and still sets Modified.
					return;
				}

				// 古いアドレス(既存)削除
				lstAddress.Items.Remove(oldValue);
				// 新しいアドレス追加
				int index					= lstAddress.Items.Add(dialog.Value);
				// Removing and then re-adding lets the sorted list place the edited address in
				// order. For example, changing b@x to z@x in [a@x, b@x, c@x] yields [a@x, c@x,
				// z@x] with index 2 selected.
				lstAddress.SelectedIndex	= index;
				model_.Modified				= true;
			}
		}


		/// <summary>
		/// 削除(&R)クリック
		/// 選択されているアドレスを削除。
		/// </summary>
		/// <param name="sender">コールインスタンス。</param>
		/// <param name="e">イベントパラメータ (未使用)。</param>
		private void btnDel_Click(object sender, System.EventArgs e)
		{
			// updateComponentStatus disables this button while no address is selected.
			lstAddress.Items.Remove(lstAddress.SelectedItem);
			model_.Modified	= true;
		}


		/// <summary>
		/// 各コンポーネントで値が変化した際の処理です。
		/// 共通で[変更] = trueとします。
		/// </summary>
		/// <param name="sender">コールインスタンス。</param>
		/// <param name="e">イベントパラメータ(未使用)。</param>
		private void onValueChanged(object sender, System.EventArgs e)
		{
			if (model_		!= null)
			{
				model_.Modified		= true;
			}
		}


		/// <summary>
		/// 破棄します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// コンポーネントに値をセットします。
		/// </summary>
		/// <param name="model">コンポーネントの値。</param>
		private void setComponentData(MailConfModel model)
		{
			txtSmtpHost.Text				= model.SmtpHost;
			// NumericUpDown throws ArgumentOutOfRangeException for a port outside its 1 to 65535
			// range.
			numSmtpPort.Value				= model.SmtpPort;
			lstAddress.Items.Clear();
			// The sorted list box reorders the recipients on insertion, so updateComponentData
			// writes them back in sorted order.
			lstAddress.Items.AddRange(model.Recipients);
			txtSender.Text					= model.Originator;
			chkUseSSL.Checked				= model.UseSSL;
			chkSmtpAuth.Checked				= model.SmtpAuth;
			txtSmtpUser.Text				= model.SmtpUserName;
			txtSmtpPass.Text				= model.SmtpPassword;
		}
		

		/// <summary>
		/// 編集画面の情報でデータモデルを更新します。
		/// </summary>
		public override void updateComponentData()
		{
			// The host and sender are trimmed, but the user name and password are stored exactly
			// as typed.
			model_.SmtpHost			= txtSmtpHost.Text.Trim();
			model_.SmtpPort			= (int)numSmtpPort.Value;

			// Each list item becomes a string, so [a@x, b@x] turns into a two-element string
			// array, and an empty list gives an empty array.
			ArrayList list			= new ArrayList();
			foreach (object obj in lstAddress.Items)
			{
				list.Add(obj.ToString());
			}
			model_.Recipients		= (string[])list.ToArray(typeof(string));

			model_.Originator		= txtSender.Text.Trim();
			model_.UseSSL			= chkUseSSL.Checked;
			model_.SmtpAuth			= chkSmtpAuth.Checked;
			model_.SmtpUserName		= txtSmtpUser.Text;
			model_.SmtpPassword		= txtSmtpPass.Text;
		}

		/// <summary>
		/// 編集画面のコンポーネントの状態を現在の値に更新する。
		/// </summary>
		public override void updateComponentStatus()
		{
			// SelectedIndex is -1 when nothing is selected, which disables both update and delete.
			bool selected	= lstAddress.SelectedIndex >= 0;
			btnMod.Enabled	= selected;
			btnDel.Enabled	= selected;
			bool smtpAuth	= chkSmtpAuth.Checked;
			lblSmtpUser.Enabled	= smtpAuth;
			lblSmtpPass.Enabled	= smtpAuth;
			txtSmtpUser.Enabled	= smtpAuth;
			txtSmtpPass.Enabled	= smtpAuth;
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナでコードを編集しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.txtSmtpHost = new System.Windows.Forms.TextBox();
			this.numSmtpPort = new System.Windows.Forms.NumericUpDown();
			this.txtSender = new System.Windows.Forms.TextBox();
			this.btnDel = new System.Windows.Forms.Button();
			this.btnMod = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lstAddress = new System.Windows.Forms.ListBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkUseSSL = new System.Windows.Forms.CheckBox();
			this.chkSmtpAuth = new System.Windows.Forms.CheckBox();
			this.lblSmtpUser = new System.Windows.Forms.Label();
			this.lblSmtpPass = new System.Windows.Forms.Label();
			this.txtSmtpUser = new System.Windows.Forms.TextBox();
			this.txtSmtpPass = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) (this.numSmtpPort)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(5, 6);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(86, 12);
			label1.TabIndex = 0;
			label1.Text = "SMTPサーバ(&S)：";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(5, 52);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(108, 12);
			label2.TabIndex = 1;
			label2.Text = "SMTPポート番号(&P)：";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(5, 285);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(99, 12);
			label3.TabIndex = 24;
			label3.Text = "レポート発信者(&F)：";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(5, 170);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(100, 12);
			label4.TabIndex = 19;
			label4.Text = "レポート送信先(&R)：";
			// 
			// txtSmtpHost
			// 
			this.txtSmtpHost.Location = new System.Drawing.Point(7, 21);
			this.txtSmtpHost.Name = "txtSmtpHost";
			this.txtSmtpHost.Size = new System.Drawing.Size(282, 19);
			this.txtSmtpHost.TabIndex = 2;
			this.txtSmtpHost.TextChanged += new System.EventHandler(this.onValueChanged);
			// 
			// numSmtpPort
			// 
			this.numSmtpPort.Location = new System.Drawing.Point(119, 48);
			this.numSmtpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
			this.numSmtpPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numSmtpPort.Name = "numSmtpPort";
			this.numSmtpPort.Size = new System.Drawing.Size(55, 19);
			this.numSmtpPort.TabIndex = 3;
			this.numSmtpPort.Value = new decimal(new int[] {
            21,
            0,
            0,
            0});
			this.numSmtpPort.ValueChanged += new System.EventHandler(this.onValueChanged);
			// 
			// txtSender
			// 
			this.txtSender.Location = new System.Drawing.Point(7, 300);
			this.txtSender.Name = "txtSender";
			this.txtSender.Size = new System.Drawing.Size(282, 19);
			this.txtSender.TabIndex = 25;
			this.txtSender.TextChanged += new System.EventHandler(this.onValueChanged);
			// 
			// btnDel
			// 
			this.btnDel.Location = new System.Drawing.Point(236, 247);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(53, 25);
			this.btnDel.TabIndex = 23;
			this.btnDel.Text = "削除";
			this.btnDel.UseVisualStyleBackColor = true;
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// btnMod
			// 
			this.btnMod.Location = new System.Drawing.Point(236, 216);
			this.btnMod.Name = "btnMod";
			this.btnMod.Size = new System.Drawing.Size(53, 25);
			this.btnMod.TabIndex = 22;
			this.btnMod.Text = "更新...";
			this.btnMod.UseVisualStyleBackColor = true;
			this.btnMod.Click += new System.EventHandler(this.btnMod_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(236, 185);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(53, 25);
			this.btnAdd.TabIndex = 21;
			this.btnAdd.Text = "追加...";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lstAddress
			// 
			this.lstAddress.FormattingEnabled = true;
			this.lstAddress.ItemHeight = 12;
			this.lstAddress.Location = new System.Drawing.Point(7, 185);
			this.lstAddress.Name = "lstAddress";
			this.lstAddress.Size = new System.Drawing.Size(223, 88);
			this.lstAddress.Sorted = true;
			this.lstAddress.TabIndex = 20;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(7, 155);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(282, 2);
			this.groupBox1.TabIndex = 26;
			this.groupBox1.TabStop = false;
			// 
			// chkUseSSL
			// 
			this.chkUseSSL.AutoSize = true;
			this.chkUseSSL.Location = new System.Drawing.Point(191, 49);
			this.chkUseSSL.Name = "chkUseSSL";
			this.chkUseSSL.Size = new System.Drawing.Size(82, 16);
			this.chkUseSSL.TabIndex = 27;
			this.chkUseSSL.Text = "SSL接続(&L)";
			this.chkUseSSL.UseVisualStyleBackColor = true;
			this.chkUseSSL.CheckedChanged += new System.EventHandler(this.onValueChanged);
			// 
			// chkSmtpAuth
			// 
			this.chkSmtpAuth.AutoSize = true;
			this.chkSmtpAuth.Location = new System.Drawing.Point(7, 85);
			this.chkSmtpAuth.Name = "chkSmtpAuth";
			this.chkSmtpAuth.Size = new System.Drawing.Size(127, 16);
			this.chkSmtpAuth.TabIndex = 28;
			this.chkSmtpAuth.Text = "SMTP認証を使用(&A)";
			this.chkSmtpAuth.UseVisualStyleBackColor = true;
			this.chkSmtpAuth.CheckedChanged += new System.EventHandler(this.onValueChanged);
			// 
			// lblSmtpUser
			// 
			this.lblSmtpUser.AutoSize = true;
			this.lblSmtpUser.Location = new System.Drawing.Point(5, 106);
			this.lblSmtpUser.Name = "lblSmtpUser";
			this.lblSmtpUser.Size = new System.Drawing.Size(69, 12);
			this.lblSmtpUser.TabIndex = 29;
			this.lblSmtpUser.Text = "ユーザ名(&U)：";
			// 
			// lblSmtpPass
			// 
			this.lblSmtpPass.AutoSize = true;
			this.lblSmtpPass.Location = new System.Drawing.Point(157, 106);
			this.lblSmtpPass.Name = "lblSmtpPass";
			this.lblSmtpPass.Size = new System.Drawing.Size(73, 12);
			this.lblSmtpPass.TabIndex = 30;
			this.lblSmtpPass.Text = "パスワード(&P)：";
			// 
			// txtSmtpUser
			// 
			this.txtSmtpUser.Location = new System.Drawing.Point(7, 121);
			this.txtSmtpUser.Name = "txtSmtpUser";
			this.txtSmtpUser.Size = new System.Drawing.Size(130, 19);
			this.txtSmtpUser.TabIndex = 31;
			this.txtSmtpUser.TextChanged += new System.EventHandler(this.onValueChanged);
			// 
			// txtSmtpPass
			// 
			this.txtSmtpPass.Location = new System.Drawing.Point(159, 121);
			this.txtSmtpPass.Name = "txtSmtpPass";
			this.txtSmtpPass.PasswordChar = '*';
			this.txtSmtpPass.Size = new System.Drawing.Size(130, 19);
			this.txtSmtpPass.TabIndex = 32;
			this.txtSmtpPass.TextChanged += new System.EventHandler(this.onValueChanged);
			// 
			// MailConfEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.Controls.Add(this.txtSmtpPass);
			this.Controls.Add(this.txtSmtpUser);
			this.Controls.Add(this.lblSmtpPass);
			this.Controls.Add(this.lblSmtpUser);
			this.Controls.Add(this.chkSmtpAuth);
			this.Controls.Add(this.chkUseSSL);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txtSender);
			this.Controls.Add(label3);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.btnMod);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.lstAddress);
			this.Controls.Add(label4);
			this.Controls.Add(this.numSmtpPort);
			this.Controls.Add(this.txtSmtpHost);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Name = "MailConfEditControl";
			((System.ComponentModel.ISupportInitialize) (this.numSmtpPort)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
