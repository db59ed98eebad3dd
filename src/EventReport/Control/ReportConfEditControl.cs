/*
 * Edits one ReportConfModel in a WinForms control. setComponentData copies the model's name,
 * per-hour minutes, fixed times of day, weekdays and last send time into the controls, and
 * updateComponentData parses the list and checkbox contents back into the model. While the user
 * works, the event handlers mark the model Modified, and the name box writes straight into the
 * model and its node. Minutes and times are held in the list boxes as zero-padded strings, so
 * timeOfDay2Str, str2TimeOfDay and the "{0:00}" formats must stay in step. An empty weekday array
 * in the model means every day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using drabevan.EventReport.Dialog;
using drabevan.EventReport.Model;
using drabevan.Timer;

namespace drabevan.EventReport.Control
{
    public class ReportConfEditControl : drabevan.Framework.Control.BaseEditControl
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stays null until the constructor has loaded the controls, so the change handlers, which
        /// test it, do not mark the model modified during that first load.
        /// </summary>
        private ReportConfModel model_ = null;

        /// <summary>
        /// Ordered Sunday to Saturday so that an index equals the System.DayOfWeek value, e.g.
        /// index 3 is Wednesday.
        /// </summary>
        private CheckBox[] chkDayOfWeek;

        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnEveryHourDel;
        private System.Windows.Forms.Button btnEveryHourAdd;
        private System.Windows.Forms.Button btnSetByTimeDel;
        private System.Windows.Forms.Button btnSetByTimeAdd;
        private System.Windows.Forms.Label lblEventHour;
        private System.Windows.Forms.ListBox lstEvenyHour;
        private System.Windows.Forms.ListBox lstSetByTime;
        private System.Windows.Forms.RadioButton rbtnDayOfWeek;
        private System.Windows.Forms.RadioButton rbtnEveryDay;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.TextBox txtLastDate;

        public ReportConfEditControl(ReportConfModel model)
        {
            InitializeComponent();

            // Runs before model_ is assigned: the TextChanged and CheckedChanged events raised
            // while filling the controls then find model_ null and leave Modified unset.
            this.setComponentData(model);

            this.model_ = model;
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄される場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void setComponentData(ReportConfModel model)
        {
            this.chkDayOfWeek = new CheckBox[] { chkSunday, chkMonday, chkTuesday, chkWednesday, chkThursday, chkFriday, chkSaturday };

            // All boxes are cleared first because this method is also rerun after the last send
            // time changes, and a day no longer in the model must not stay checked.
            foreach (CheckBox chk in chkDayOfWeek)
            {
                chk.Checked = false;
            }

            this.txtName.Text = model.Name;
            this.lstEvenyHour.Items.Clear();
            // Minutes are shown as two digits, e.g. 5 becomes "05", so the sorted list orders them
            // numerically and the Contains check in btnEveryHourAdd_Click matches.
            foreach (int i in model.ReportMinutes) this.lstEvenyHour.Items.Add(string.Format("{0:00}", i));
            this.lstSetByTime.Items.Clear();
            foreach (TimeOfDay t in model.ReportTime) this.lstSetByTime.Items.Add(this.timeOfDay2Str(t));

            // An empty DayOfWeek array selects the every-day option; otherwise each listed day's
            // checkbox is ticked by its enum value.
            if (model.DayOfWeek.Length == 0)
            {
                this.rbtnEveryDay.Checked = true;
            }
            else
            {
                this.rbtnDayOfWeek.Checked = true;
                foreach (DayOfWeek d in model.DayOfWeek)
                {
                    this.chkDayOfWeek[(int)d].Checked = true;
                }
            }

            this.txtLastDate.Text = model.LastSendTime.ToString("yyyy/MM/dd HH:mm");
        }

        public override void updateComponentData()
        {
            // The name is trimmed here, while onNameChanged stores the untrimmed text on every
            // keystroke.
            this.model_.Name = txtName.Text.Trim();

            List<int> nl = new List<int>();
            foreach (object o in this.lstEvenyHour.Items)
            {
                // Parses the two-digit strings back, e.g. "05" gives 5.
                nl.Add(int.Parse(o.ToString()));
            }
            this.model_.ReportMinutes = nl.ToArray();

            List<TimeOfDay> tl = new List<TimeOfDay>();
            foreach (object o in this.lstSetByTime.Items)
            {
                tl.Add(this.str2TimeOfDay(o.ToString()));
            }
            this.model_.ReportTime = tl.ToArray();

            List<DayOfWeek> dl = new List<DayOfWeek>();
            // With the every-day option chosen the array stays empty; a weekday choice with no box
            // ticked is also written as empty, which setComponentData later shows as every day.
            if (rbtnDayOfWeek.Checked)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (this.chkDayOfWeek[i].Checked) dl.Add((DayOfWeek)i);
                }
            }
            this.model_.DayOfWeek = dl.ToArray();
        }

        private string timeOfDay2Str(TimeOfDay tod)
        {
            // Formats as HH:mm with zero padding, e.g. 7:05 gives "07:05"; str2TimeOfDay relies on
            // this fixed layout.
            return string.Format("{0:00}:{1:00}", tod.Hour, tod.Minute);
        }

        private TimeOfDay str2TimeOfDay(string str)
        {
            // Reads fixed positions: for "07:30", characters 0-1 give 7 and characters 3-4 give
            // 30; seconds are always 0.
            int h = int.Parse(str.Substring(0, 2));
            int m = int.Parse(str.Substring(3, 2));
            return new TimeOfDay(h, m, 0);
        }

        /// <summary>
        /// Day boxes are usable only while the weekday option is chosen, and each delete button
        /// only while its list has a selection.
        /// </summary>
        public override void updateComponentStatus()
        {
            foreach (CheckBox chk in this.chkDayOfWeek)
            {
                chk.Enabled = rbtnDayOfWeek.Checked;
            }
            this.btnSetByTimeDel.Enabled = this.lstSetByTime.SelectedIndex >= 0;
            this.btnEveryHourDel.Enabled = this.lstEvenyHour.SelectedIndex >= 0;
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnEveryHourDel = new System.Windows.Forms.Button();
            this.btnEveryHourAdd = new System.Windows.Forms.Button();
            this.btnSetByTimeDel = new System.Windows.Forms.Button();
            this.btnSetByTimeAdd = new System.Windows.Forms.Button();
            this.lblEventHour = new System.Windows.Forms.Label();
            this.lstEvenyHour = new System.Windows.Forms.ListBox();
            this.lstSetByTime = new System.Windows.Forms.ListBox();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.rbtnDayOfWeek = new System.Windows.Forms.RadioButton();
            this.rbtnEveryDay = new System.Windows.Forms.RadioButton();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.txtLastDate = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label4;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label1;
            groupBox1 = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(5, 7);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(52, 12);
            label1.TabIndex = 3;
            label1.Text = "名称(&M)：";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(this.btnEveryHourDel);
            groupBox1.Controls.Add(this.btnEveryHourAdd);
            groupBox1.Controls.Add(this.btnSetByTimeDel);
            groupBox1.Controls.Add(this.btnSetByTimeAdd);
            groupBox1.Controls.Add(this.lblEventHour);
            groupBox1.Controls.Add(this.lstEvenyHour);
            groupBox1.Controls.Add(this.lstSetByTime);
            groupBox1.Location = new System.Drawing.Point(7, 45);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(292, 110);
            groupBox1.TabIndex = 5;
            groupBox1.TabStop = false;
            groupBox1.Text = "送信時間";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(154, 19);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(69, 12);
            label3.TabIndex = 11;
            label3.Text = "毎時送信(&N)";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(13, 19);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(101, 12);
            label2.TabIndex = 10;
            label2.Text = "指定時刻に送信(&T)";
            // 
            // btnEveryHourDel
            // 
            this.btnEveryHourDel.Location = new System.Drawing.Point(221, 63);
            this.btnEveryHourDel.Name = "btnEveryHourDel";
            this.btnEveryHourDel.Size = new System.Drawing.Size(52, 21);
            this.btnEveryHourDel.TabIndex = 9;
            this.btnEveryHourDel.Text = "削除";
            this.btnEveryHourDel.UseVisualStyleBackColor = true;
            this.btnEveryHourDel.Click += new System.EventHandler(this.btnEveryHourDel_Click);
            // 
            // btnEveryHourAdd
            // 
            this.btnEveryHourAdd.Location = new System.Drawing.Point(221, 36);
            this.btnEveryHourAdd.Name = "btnEveryHourAdd";
            this.btnEveryHourAdd.Size = new System.Drawing.Size(52, 21);
            this.btnEveryHourAdd.TabIndex = 8;
            this.btnEveryHourAdd.Text = "追加...";
            this.btnEveryHourAdd.UseVisualStyleBackColor = true;
            this.btnEveryHourAdd.Click += new System.EventHandler(this.btnEveryHourAdd_Click);
            // 
            // btnSetByTimeDel
            // 
            this.btnSetByTimeDel.Location = new System.Drawing.Point(80, 63);
            this.btnSetByTimeDel.Name = "btnSetByTimeDel";
            this.btnSetByTimeDel.Size = new System.Drawing.Size(52, 21);
            this.btnSetByTimeDel.TabIndex = 7;
            this.btnSetByTimeDel.Text = "削除";
            this.btnSetByTimeDel.UseVisualStyleBackColor = true;
            this.btnSetByTimeDel.Click += new System.EventHandler(this.btnSetByTimeDel_Click);
            // 
            // btnSetByTimeAdd
            // 
            this.btnSetByTimeAdd.Location = new System.Drawing.Point(80, 36);
            this.btnSetByTimeAdd.Name = "btnSetByTimeAdd";
            this.btnSetByTimeAdd.Size = new System.Drawing.Size(52, 21);
            this.btnSetByTimeAdd.TabIndex = 6;
            this.btnSetByTimeAdd.Text = "追加...";
            this.btnSetByTimeAdd.UseVisualStyleBackColor = true;
            this.btnSetByTimeAdd.Click += new System.EventHandler(this.btnSetByTimeAdd_Click);
            // 
            // lblEventHour
            // 
            this.lblEventHour.AutoSize = true;
            this.lblEventHour.Location = new System.Drawing.Point(201, 40);
            this.lblEventHour.Name = "lblEventHour";
            this.lblEventHour.Size = new System.Drawing.Size(17, 12);
            this.lblEventHour.TabIndex = 5;
            this.lblEventHour.Text = "分";
            // 
            // lstEvenyHour
            // 
            this.lstEvenyHour.FormattingEnabled = true;
            this.lstEvenyHour.ItemHeight = 12;
            this.lstEvenyHour.Location = new System.Drawing.Point(156, 36);
            this.lstEvenyHour.Name = "lstEvenyHour";
            this.lstEvenyHour.Size = new System.Drawing.Size(42, 64);
            this.lstEvenyHour.Sorted = true;
            this.lstEvenyHour.TabIndex = 3;
            // 
            // lstSetByTime
            // 
            this.lstSetByTime.FormattingEnabled = true;
            this.lstSetByTime.ItemHeight = 12;
            this.lstSetByTime.Location = new System.Drawing.Point(15, 36);
            this.lstSetByTime.Name = "lstSetByTime";
            this.lstSetByTime.Size = new System.Drawing.Size(59, 64);
            this.lstSetByTime.Sorted = true;
            this.lstSetByTime.TabIndex = 2;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.chkSunday);
            groupBox2.Controls.Add(this.chkSaturday);
            groupBox2.Controls.Add(this.chkFriday);
            groupBox2.Controls.Add(this.chkThursday);
            groupBox2.Controls.Add(this.chkWednesday);
            groupBox2.Controls.Add(this.chkTuesday);
            groupBox2.Controls.Add(this.chkMonday);
            groupBox2.Controls.Add(this.rbtnDayOfWeek);
            groupBox2.Controls.Add(this.rbtnEveryDay);
            groupBox2.Location = new System.Drawing.Point(7, 161);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(292, 115);
            groupBox2.TabIndex = 6;
            groupBox2.TabStop = false;
            groupBox2.Text = "送信日";
            // 
            // chkSunday
            // 
            this.chkSunday.AutoSize = true;
            this.chkSunday.Location = new System.Drawing.Point(158, 83);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(62, 16);
            this.chkSunday.TabIndex = 8;
            this.chkSunday.Text = "日曜(&7)";
            this.chkSunday.UseVisualStyleBackColor = true;
            this.chkSunday.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkSaturday
            // 
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Location = new System.Drawing.Point(96, 83);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(62, 16);
            this.chkSaturday.TabIndex = 7;
            this.chkSaturday.Text = "土曜(&6)";
            this.chkSaturday.UseVisualStyleBackColor = true;
            this.chkSaturday.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkFriday
            // 
            this.chkFriday.AutoSize = true;
            this.chkFriday.Location = new System.Drawing.Point(28, 83);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(62, 16);
            this.chkFriday.TabIndex = 6;
            this.chkFriday.Text = "金曜(&5)";
            this.chkFriday.UseVisualStyleBackColor = true;
            this.chkFriday.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkThursday
            // 
            this.chkThursday.AutoSize = true;
            this.chkThursday.Location = new System.Drawing.Point(226, 61);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(62, 16);
            this.chkThursday.TabIndex = 5;
            this.chkThursday.Text = "木曜(&4)";
            this.chkThursday.UseVisualStyleBackColor = true;
            this.chkThursday.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkWednesday
            // 
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Location = new System.Drawing.Point(158, 61);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(62, 16);
            this.chkWednesday.TabIndex = 4;
            this.chkWednesday.Text = "水曜(&3)";
            this.chkWednesday.UseVisualStyleBackColor = true;
            this.chkWednesday.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkTuesday
            // 
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Location = new System.Drawing.Point(96, 61);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(62, 16);
            this.chkTuesday.TabIndex = 3;
            this.chkTuesday.Text = "火曜(&2)";
            this.chkTuesday.UseVisualStyleBackColor = true;
            this.chkTuesday.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkMonday
            // 
            this.chkMonday.AutoSize = true;
            this.chkMonday.Location = new System.Drawing.Point(28, 61);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(62, 16);
            this.chkMonday.TabIndex = 2;
            this.chkMonday.Text = "月曜(&1)";
            this.chkMonday.UseVisualStyleBackColor = true;
            this.chkMonday.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // rbtnDayOfWeek
            // 
            this.rbtnDayOfWeek.AutoSize = true;
            this.rbtnDayOfWeek.Location = new System.Drawing.Point(12, 41);
            this.rbtnDayOfWeek.Name = "rbtnDayOfWeek";
            this.rbtnDayOfWeek.Size = new System.Drawing.Size(116, 16);
            this.rbtnDayOfWeek.TabIndex = 1;
            this.rbtnDayOfWeek.TabStop = true;
            this.rbtnDayOfWeek.Text = "指定された曜日(&W)";
            this.rbtnDayOfWeek.UseVisualStyleBackColor = true;
            this.rbtnDayOfWeek.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // rbtnEveryDay
            // 
            this.rbtnEveryDay.AutoSize = true;
            this.rbtnEveryDay.Location = new System.Drawing.Point(12, 19);
            this.rbtnEveryDay.Name = "rbtnEveryDay";
            this.rbtnEveryDay.Size = new System.Drawing.Size(62, 16);
            this.rbtnEveryDay.TabIndex = 0;
            this.rbtnEveryDay.TabStop = true;
            this.rbtnEveryDay.Text = "毎日(&E)";
            this.rbtnEveryDay.UseVisualStyleBackColor = true;
            this.rbtnEveryDay.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // label4
            // 
            label4 = new System.Windows.Forms.Label();
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(5, 295);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(83, 12);
            label4.TabIndex = 20;
            label4.Text = "最終送信時刻：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(63, 4);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(211, 19);
            this.txtName.TabIndex = 4;
            this.txtName.TextChanged += new System.EventHandler(this.onNameChanged);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(224, 292);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(56, 19);
            this.btnUpdate.TabIndex = 23;
            this.btnUpdate.Text = "更新...";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // txtLastDate
            // 
            this.txtLastDate.Location = new System.Drawing.Point(94, 292);
            this.txtLastDate.Name = "txtLastDate";
            this.txtLastDate.ReadOnly = true;
            this.txtLastDate.Size = new System.Drawing.Size(120, 19);
            this.txtLastDate.TabIndex = 21;
            this.txtLastDate.Text = "9999/99/99 99:99:99";
            // 
            // ReportConfEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.txtLastDate);
            this.Controls.Add(label4);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.txtName);
            this.Controls.Add(label1);
            this.Name = "ReportConfEditControl";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region イベントハンドラ
        private void onNameChanged(object sender, EventArgs e)
        {
            // Skipped during the constructor's first load, when model_ is still null.
            if (this.model_ != null)
            {
                this.model_.Name = this.txtName.Text;
                // Keeps the model's node text equal to the name as it is typed.
                this.model_.Node.Text = this.txtName.Text;
                model_.Modified = true;
            }
        }

        private void btnSetByTimeAdd_Click(object sender, EventArgs e)
        {
            SetByTimeDialog dlg = new SetByTimeDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string str = this.timeOfDay2Str(dlg.TimeValue);
                // A time already in the list is not added again, and Modified is set only when an
                // item is actually added.
                if (!this.lstSetByTime.Items.Contains(str))
                {
                    this.lstSetByTime.Items.Add(str);
                    model_.Modified = true;
                }
            }
        }

        private void btnSetByTimeDel_Click(object sender, EventArgs e)
        {
            // With nothing selected the index is -1 and nothing changes.
            int index = this.lstSetByTime.SelectedIndex;
            if (index >= 0)
            {
                this.lstSetByTime.Items.RemoveAt(index);
                model_.Modified = true;
            }
        }

        private void btnEveryHourAdd_Click(object sender, EventArgs e)
        {
            EveryHourDialog dlg = new EveryHourDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Formatted the same way as setComponentData so that Contains finds duplicates,
                // e.g. 5 as "05".
                string str = string.Format("{0:00}", dlg.MinValue);
                if (!this.lstEvenyHour.Items.Contains(str))
                {
                    this.lstEvenyHour.Items.Add(str);
                    model_.Modified = true;
                }
            }
        }

        private void btnEveryHourDel_Click(object sender, EventArgs e)
        {
            int index = this.lstEvenyHour.SelectedIndex;
            if (index >= 0)
            {
                this.lstEvenyHour.Items.RemoveAt(index);
                model_.Modified = true;
            }
        }

        /// <summary>
        /// Shared by every weekday checkbox and both radio buttons.
        /// </summary>
        private void onValueChanged(object sender, EventArgs e)
        {
            if (model_ != null) model_.Modified = true;
        }
        #endregion

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Copies pending list and checkbox edits into the model first, because
            // setComponentData below rebuilds all controls from the model.
            this.updateComponentData();
            drabevan.EventReport.Dialog.LastSendTimeDialog dlg = new drabevan.EventReport.Dialog.LastSendTimeDialog(this.model_.LastSendTime);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                model_.LastSendTime = dlg.TimeValue;
                model_.Modified = true;
                // Reloads the controls so the last send time box shows the new value.
                this.setComponentData(this.model_);
            }
        }
    }
}
