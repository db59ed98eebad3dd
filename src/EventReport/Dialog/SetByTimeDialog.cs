/*
 * Modal dialog for picking a time of day as an hour and a minute, returned through TimeValue as a
 * TimeOfDay with zero seconds. The designer limits the hour box to 0-23 and the minute box to
 * 0-59, and each constructor sets the starting value through setTime after InitializeComponent has
 * created the boxes.
 */
using System;
using System.Windows.Forms;
using drabevan.Timer;

namespace drabevan.EventReport.Dialog
{
    public class SetByTimeDialog : Form
    {
        private System.Windows.Forms.NumericUpDown numHour;
        private System.Windows.Forms.NumericUpDown numMinute;

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SetByTimeDialog()
        {
            DateTime now = DateTime.Now;

            InitializeComponent();

            // Starts at the current hour and minute.
            this.setTime(now.Hour, now.Minute);
        }

        public SetByTimeDialog(string time)
        {

            InitializeComponent();
            // Only an exact HH:mm string, e.g. "09:45", is applied; any other string leaves both
            // boxes at their designer values.
            if (time.Length == 5 && time[2] == ':')
            {
                this.setTime(int.Parse(time.Substring(0, 2)), int.Parse(time.Substring(3, 2)));
            }
        }

        public SetByTimeDialog(int hour, int min)
        {

            InitializeComponent();
            this.setTime(hour, min);
        }

        private void setTime(int hour, int min)
        {
            // NumericUpDown.Value throws ArgumentOutOfRangeException for values outside the box
            // range, e.g. hour 24.
            this.numHour.Value = hour;
            this.numMinute.Value = min;
        }

        public drabevan.Timer.TimeOfDay TimeValue
        {
            get
            {
                return new drabevan.Timer.TimeOfDay((int)this.numHour.Value, (int)this.numMinute.Value, 0);
            }
        }


        /// <summary> 
        /// 使用されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.numHour = new System.Windows.Forms.NumericUpDown();
            this.numMinute = new System.Windows.Forms.NumericUpDown();
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Button btnOk;
            System.Windows.Forms.Button btnCancel;
            ((System.ComponentModel.ISupportInitialize)(this.numHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinute)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox1.Location = new System.Drawing.Point(68, 25);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(167, 2);
            groupBox1.TabIndex = 13;
            groupBox1.TabStop = false;
            // 
            // label4
            // 
            label4 = new System.Windows.Forms.Label();
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(12, 20);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(53, 12);
            label4.TabIndex = 12;
            label4.Text = "送信時刻";
            // 
            // numHour
            // 
            this.numHour.Location = new System.Drawing.Point(14, 45);
            this.numHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.numHour.Name = "numHour";
            this.numHour.Size = new System.Drawing.Size(43, 19);
            this.numHour.TabIndex = 14;
            // 
            // label1
            // 
            label1 = new System.Windows.Forms.Label();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(63, 52);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(17, 12);
            label1.TabIndex = 15;
            label1.Text = "時";
            // 
            // numMinute
            // 
            this.numMinute.Location = new System.Drawing.Point(86, 45);
            this.numMinute.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numMinute.Name = "numMinute";
            this.numMinute.Size = new System.Drawing.Size(43, 19);
            this.numMinute.TabIndex = 16;
            // 
            // label2
            // 
            label2 = new System.Windows.Forms.Label();
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(135, 52);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(17, 12);
            label2.TabIndex = 17;
            label2.Text = "分";
            // 
            // btnOk
            // 
            btnOk = new System.Windows.Forms.Button();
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
            btnCancel = new System.Windows.Forms.Button();
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(164, 78);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(71, 23);
            btnCancel.TabIndex = 19;
            btnCancel.Text = "キャンセル";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // SetByTimeDialog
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
            this.Controls.Add(this.numHour);
            this.Controls.Add(groupBox1);
            this.Controls.Add(label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SetByTimeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "指定時刻に送信";
            ((System.ComponentModel.ISupportInitialize)(this.numHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinute)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
