/*
 * Modal dialog for picking a date and an hour-and-minute time; OK and Cancel close it through
 * their DialogResult values, and the caller reads the combined value from TimeValue.
 */
namespace drabevan.EventReport.Dialog
{
    using System.Windows.Forms;
    using System;
    

    public class LastSendTimeDialog : Form
    {
        private ContextMenuStrip contextMenuStrip1;
        private DateTimePicker wDate;
        private DateTimePicker wTime;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
       
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.wDate = new System.Windows.Forms.DateTimePicker();
            this.wTime = new System.Windows.Forms.DateTimePicker();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Button btnOk = new System.Windows.Forms.Button();
            System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // groupBox1
            // 
            groupBox1.Location = new System.Drawing.Point(94, 25);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(140, 2);
            groupBox1.TabIndex = 13;
            groupBox1.TabStop = false;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(12, 20);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(77, 12);
            label4.TabIndex = 12;
            label4.Text = "最終送信時刻";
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
            // wDate
            // 
            this.wDate.CustomFormat = "";
            this.wDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.wDate.Location = new System.Drawing.Point(14, 43);
            this.wDate.Name = "wDate";
            this.wDate.Size = new System.Drawing.Size(94, 19);
            this.wDate.TabIndex = 21;
            // 
            // wTime
            // 
            this.wTime.CustomFormat = "HH:mm";
            this.wTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.wTime.Location = new System.Drawing.Point(114, 43);
            this.wTime.Name = "wTime";
            this.wTime.ShowUpDown = true;
            this.wTime.Size = new System.Drawing.Size(56, 19);
            this.wTime.TabIndex = 22;
            // 
            // LastSendTimeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(247, 112);
            this.ControlBox = false;
            this.Controls.Add(btnCancel);
            this.Controls.Add(this.wTime);
            this.Controls.Add(this.wDate);
            this.Controls.Add(btnOk);
            this.Controls.Add(label4);
            this.Controls.Add(groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LastSendTimeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "最終送信時刻の設定";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public LastSendTimeDialog()
        {
            InitializeComponent();
            setTime( DateTime.Now );
        }

        public LastSendTimeDialog(string time)
        {
            InitializeComponent();
            // DateTime.Parse uses the current culture and throws FormatException when the text
            // cannot be read as a date and time.
            setTime( DateTime.Parse(time) );
        }

        public LastSendTimeDialog(DateTime time)
        {
            InitializeComponent();
            setTime(time);
        }

        private void setTime(DateTime time)
        {
            this.wDate.Value = time.Date;
            // The time picker receives the full value, but only its hour and minute are ever read
            // back.
            this.wTime.Value = time;
        }

        public DateTime TimeValue
        {
            get {
                // The date comes from wDate and the time from wTime, with seconds forced to zero,
                // so a picked time of 14:35 gives 14:35:00 on the picked day.
                return new DateTime( this.wDate.Value.Year,
                    this.wDate.Value.Month,
                    this.wDate.Value.Day,
                    this.wTime.Value.Hour,
                    this.wTime.Value.Minute,
                    0 );
            }
        }
    }
}
