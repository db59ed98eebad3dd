/*
 * Modal dialog that asks for one report destination address: the caller passes a starting value,
 * shows the form and reads the trimmed text from Value. The OK and Cancel buttons carry the
 * DialogResult values OK and Cancel, and Cancel is also the form's CancelButton.
 */
using System;
using System.Windows.Forms;

namespace drabevan.EventReport.Dialog
{
    public class ReportAddressDialog : Form
    {
        #region Windows フォーム デザイナ で生成されたコード

        private System.Windows.Forms.TextBox txtAddress;
        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtAddress = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Button btnOk;
            System.Windows.Forms.Button btnCancel;
            System.Windows.Forms.GroupBox groupBox1;
            this.SuspendLayout();
            // 
            // label4
            // 
            label4 = new System.Windows.Forms.Label();
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(12, 22);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(114, 12);
            label4.TabIndex = 7;
            label4.Text = "レポート送信先アドレス";
            // 
            // txtAddress
            // 
            this.txtAddress.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtAddress.Location = new System.Drawing.Point(12, 47);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(282, 19);
            this.txtAddress.TabIndex = 8;
            // 
            // btnOk
            // 
            btnOk = new System.Windows.Forms.Button();
            btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(136, 89);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(76, 20);
            btnOk.TabIndex = 9;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            btnCancel = new System.Windows.Forms.Button();
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(218, 89);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(76, 20);
            btnCancel.TabIndex = 10;
            btnCancel.Text = "キャンセル";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox1.Location = new System.Drawing.Point(127, 27);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(167, 2);
            groupBox1.TabIndex = 11;
            groupBox1.TabStop = false;
            // 
            // ReportAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(306, 121);
            this.ControlBox = false;
            this.Controls.Add(groupBox1);
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnOk);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Name = "ReportAddress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "送信先アドレス";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public ReportAddressDialog()
            : this("")
        {
        }

        /// <summary>
        /// InitializeComponent must run first, as it creates txtAddress.
        /// </summary>
        public ReportAddressDialog(string value)
        {
            InitializeComponent();

            txtAddress.Text = value;
        }

        /// <summary>
        /// Trims surrounding spaces on each read; the text box itself is left unchanged.
        /// </summary>
        public string Value { get { return txtAddress.Text.Trim(); } }

        #region イベントハンドラ
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
