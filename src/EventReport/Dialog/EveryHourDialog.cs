/*
 * Modal dialog for picking the minute past each hour, from 0 to 59. Every constructor runs
 * InitializeComponent first, because that creates numMinute, and then passes a starting minute to
 * setTime. Callers read MinValue after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace drabevan.EventReport.Dialog
{
	/// <summary>
	/// 毎時送信通知のダイアログです。
	/// </summary>
	public class EveryHourDialog : Form
	{
		private System.Windows.Forms.NumericUpDown numMinute;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 初期値を指定せずインスタンスを初期化します。
		/// 現在時刻を初期値とします。
		/// </summary>
		public EveryHourDialog()
		{
			// The current time is taken as the default, so opening the dialog at 10:37 starts it
			// at 37.
			DateTime now	= DateTime.Now;
			InitializeComponent();
			setTime(now.Minute);
		}


		/// <summary>
		/// 初期値を指定してインスタンスを初期化します。
		/// </summary>
		/// <param name="min">初期値。</param>
		public EveryHourDialog(string min)
		{
			InitializeComponent();
			// int.Parse throws FormatException for non-numeric text; "5" starts the dialog at 5.
			setTime(int.Parse(min));
		}


		/// <summary>
		/// 初期値を指定してインスタンスを初期化します。
		/// </summary>
		/// <param name="min">初期値。</param>
		public EveryHourDialog(int min)
		{
			InitializeComponent();
			setTime(min);
		}


		/// <summary>
		/// 値をセットします。
		/// </summary>
		/// <param name="min">時刻。</param>
		private void setTime(int min)
		{
			// A value outside 0 to 59 throws ArgumentOutOfRangeException, because the minimum
			// defaults to 0 and the maximum is 59.
			numMinute.Value			= min;
		}


		/// <summary>
		/// 選択された値を取得します。
		/// </summary>
		public int MinValue
		{
			get {	return (int)numMinute.Value;	}
		}


		/// <summary>
		/// Clean up any resources being used.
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.numMinute = new System.Windows.Forms.NumericUpDown();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Button btnOk = new System.Windows.Forms.Button();
			System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) (this.numMinute)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Location = new System.Drawing.Point(68, 25);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(167, 2);
			groupBox1.TabIndex = 13;
			groupBox1.TabStop = false;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(12, 20);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(53, 12);
			label4.TabIndex = 12;
			label4.Text = "送信時刻";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(96, 45);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(17, 12);
			label2.TabIndex = 17;
			label2.Text = "分";
			// 
			// btnOk
			// 
			btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOk.Location = new System.Drawing.Point(86, 78);
			btnOk.Name = "btnOk";
			btnOk.Size = new System.Drawing.Size(71, 23);
			btnOk.TabIndex = 18;
			btnOk.Text = "OK";
			btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(164, 78);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(71, 23);
			btnCancel.TabIndex = 19;
			btnCancel.Text = "キャンセル";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// numMinute
			// 
			this.numMinute.Location = new System.Drawing.Point(47, 43);
			this.numMinute.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.numMinute.Name = "numMinute";
			this.numMinute.Size = new System.Drawing.Size(43, 19);
			this.numMinute.TabIndex = 16;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 47);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(29, 12);
			label1.TabIndex = 15;
			label1.Text = "毎時";
			// 
			// EveryHourDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(247, 110);
			this.ControlBox = false;
			this.Controls.Add(btnCancel);
			this.Controls.Add(btnOk);
			this.Controls.Add(label2);
			this.Controls.Add(this.numMinute);
			this.Controls.Add(label1);
			this.Controls.Add(groupBox1);
			this.Controls.Add(label4);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EveryHourDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "毎時送信";
			((System.ComponentModel.ISupportInitialize) (this.numMinute)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
