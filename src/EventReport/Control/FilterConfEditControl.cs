/*
 * Edit panel for one event-log filter model. The constructor fills the controls from a
 * FilterConfModel. Each edit then marks the model modified through the change handlers. Name edits
 * are written through at once, including the tree node's label. updateComponentData copies every
 * other control value back into the model. updateComponentStatus enables the source text box and
 * the ID spinner only while their checkboxes are ticked.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using drabevan.Timer;
using drabevan.Framework.Model;
using drabevan.Framework.Control;
using drabevan.EventReport.Model;
using drabevan.EventReport.Control.Tools;

namespace drabevan.EventReport.Control
{
	public class FilterConfEditControl : BaseEditControl
	{
        private TextBox txtName;
        private EventLogCombo cmbEventLog;
        private CheckBox chkAuditFailure;
        private CheckBox chkAuditSuccess;
        private CheckBox chkErr;
        private CheckBox chkWarn;
        private CheckBox chkInfo;
        private TextBox txtEventSource;
        private CheckBox chkEventID;
        private CheckBox chkEventSrc;
        private NumericUpDown numEventID;

        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コントロールへのデータ割り当て
        private void setComponentData(FilterConfModel model) {
            this.txtName.Text = model.Name;
            this.cmbEventLog.Text = model.LogDisplayName;
			
            // All five type boxes are cleared first, so only the types listed in model.LogTypes
            // end up ticked; entry types other than these five are ignored.
            foreach (CheckBox chk in new CheckBox[] { chkInfo, chkWarn, chkErr, chkAuditSuccess, chkAuditFailure })
            {
                chk.Checked = false;
            }
			EventLogEntryType[] types = model.LogTypes;
			for(int i=0; i<types.Length; i++) {
				switch(types[i]) {
					case EventLogEntryType.Information:
						this.chkInfo.Checked = true;
						break;
					case EventLogEntryType.Warning:
						this.chkWarn.Checked = true;
						break;
					case EventLogEntryType.Error:
						this.chkErr.Checked = true;
						break;
					case EventLogEntryType.SuccessAudit:
						this.chkAuditSuccess.Checked = true;
						break;
					case EventLogEntryType.FailureAudit:
						this.chkAuditFailure.Checked = true;
						break;
				}
			}
            // An empty source string is handled like null: the checkbox is cleared and the text
            // box emptied.
            if (model.Source != null && model.Source.Length > 0)
            {
                this.chkEventSrc.Checked = true;
                this.txtEventSource.Text = model.Source;
            }
            else
            {
                this.chkEventSrc.Checked = false;
                this.txtEventSource.Text = null;
            }

            // A null ID means no ID condition. An ID above numEventID's Maximum of 65535 would
            // make the Value assignment throw ArgumentOutOfRangeException.
            if (model.ID != null)
            {
                this.chkEventID.Checked = true;
                // numEventID goes up to 65535, the largest event ID.
                this.numEventID.Value = (int)model.ID;
            }
            else
            {
                this.chkEventID.Checked = false;
                this.numEventID.Value = 0;
            }
		}
		#endregion
		#region コントロールからのデータ取得
		/// <summary>
		/// Copies every control into model_, so model_ must already be set by the constructor. When
		/// the combo's SelectedItem is not an EventLog, both the log name and the display name
		/// become null.
		/// </summary>
		public override void updateComponentData() {
            this.model_.Name = txtName.Text;

            EventLog lg = cmbEventLog.SelectedItem as EventLog;
            if (lg != null)
            {
                this.model_.LogName = lg.Log;
                this.model_.LogDisplayName = lg.LogDisplayName;
            }
            else
            {
                this.model_.LogName = null;
                this.model_.LogDisplayName = null;
            }

            // 報告する種類が入った配列をつくる
            List<EventLogEntryType> types = new List<EventLogEntryType>();
            if( this.chkInfo.Checked ) types.Add(EventLogEntryType.Information);
            if( this.chkWarn.Checked ) types.Add(EventLogEntryType.Warning);
            if( this.chkErr.Checked ) types.Add(EventLogEntryType.Error);
            if( this.chkAuditSuccess.Checked ) types.Add(EventLogEntryType.SuccessAudit);
            if( this.chkAuditFailure.Checked ) types.Add(EventLogEntryType.FailureAudit);

			// Types come out in a fixed order (Information, Warning, Error, SuccessAudit,
			// FailureAudit) whatever their order in the model; with nothing ticked the model gets
			// an empty array, not null.
			this.model_.LogTypes = types.ToArray();

            // An unticked box stores null, discarding whatever text or number is still left in the
            // disabled field.
            if (chkEventSrc.Checked)
            {
                model_.Source = txtEventSource.Text;
            }
            else
            {
                model_.Source = null;
            }

            if (chkEventID.Checked)
            {
                model_.ID = (int)numEventID.Value;
            }
            else
            {
                model_.ID = null;
            }
		}
		public override void updateComponentStatus() {
            txtEventSource.Enabled = chkEventSrc.Checked;
            numEventID.Enabled = chkEventID.Checked;
		}
		#endregion

        #region InitializeComponent
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.chkAuditFailure = new System.Windows.Forms.CheckBox();
            this.chkAuditSuccess = new System.Windows.Forms.CheckBox();
            this.chkErr = new System.Windows.Forms.CheckBox();
            this.chkWarn = new System.Windows.Forms.CheckBox();
            this.chkInfo = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            this.cmbEventLog = new drabevan.EventReport.Control.Tools.EventLogCombo();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtEventSource = new System.Windows.Forms.TextBox();
            this.chkEventID = new System.Windows.Forms.CheckBox();
            this.chkEventSrc = new System.Windows.Forms.CheckBox();
            this.numEventID = new System.Windows.Forms.NumericUpDown();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEventID)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(5, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(52, 12);
            label1.TabIndex = 5;
            label1.Text = "名称(&M)：";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(7, 47);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(92, 12);
            label2.TabIndex = 8;
            label2.Text = "イベントログ名(&E)：";
            // 
            // chkAuditFailure
            // 
            this.chkAuditFailure.AutoSize = true;
            this.chkAuditFailure.Location = new System.Drawing.Point(132, 40);
            this.chkAuditFailure.Name = "chkAuditFailure";
            this.chkAuditFailure.Size = new System.Drawing.Size(97, 16);
            this.chkAuditFailure.TabIndex = 4;
            this.chkAuditFailure.Text = "失敗の監査(&F)";
            this.chkAuditFailure.UseVisualStyleBackColor = true;
            this.chkAuditFailure.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkAuditSuccess
            // 
            this.chkAuditSuccess.AutoSize = true;
            this.chkAuditSuccess.Location = new System.Drawing.Point(132, 18);
            this.chkAuditSuccess.Name = "chkAuditSuccess";
            this.chkAuditSuccess.Size = new System.Drawing.Size(97, 16);
            this.chkAuditSuccess.TabIndex = 3;
            this.chkAuditSuccess.Text = "成功の監査(&S)";
            this.chkAuditSuccess.UseVisualStyleBackColor = true;
            this.chkAuditSuccess.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkErr
            // 
            this.chkErr.AutoSize = true;
            this.chkErr.Location = new System.Drawing.Point(25, 62);
            this.chkErr.Name = "chkErr";
            this.chkErr.Size = new System.Drawing.Size(67, 16);
            this.chkErr.TabIndex = 2;
            this.chkErr.Text = "エラー(&O)";
            this.chkErr.UseVisualStyleBackColor = true;
            this.chkErr.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkWarn
            // 
            this.chkWarn.AutoSize = true;
            this.chkWarn.Location = new System.Drawing.Point(25, 40);
            this.chkWarn.Name = "chkWarn";
            this.chkWarn.Size = new System.Drawing.Size(65, 16);
            this.chkWarn.TabIndex = 1;
            this.chkWarn.Text = "警告(&W)";
            this.chkWarn.UseVisualStyleBackColor = true;
            this.chkWarn.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkInfo
            // 
            this.chkInfo.AutoSize = true;
            this.chkInfo.Location = new System.Drawing.Point(25, 18);
            this.chkInfo.Name = "chkInfo";
            this.chkInfo.Size = new System.Drawing.Size(59, 16);
            this.chkInfo.TabIndex = 0;
            this.chkInfo.Text = "情報(&I)";
            this.chkInfo.UseVisualStyleBackColor = true;
            this.chkInfo.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.chkAuditFailure);
            groupBox1.Controls.Add(this.chkAuditSuccess);
            groupBox1.Controls.Add(this.chkErr);
            groupBox1.Controls.Add(this.chkWarn);
            groupBox1.Controls.Add(this.chkInfo);
            groupBox1.Location = new System.Drawing.Point(7, 102);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(267, 85);
            groupBox1.TabIndex = 9;
            groupBox1.TabStop = false;
            groupBox1.Text = "イベントの種類";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(63, 3);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(211, 19);
            this.txtName.TabIndex = 6;
            this.txtName.TextChanged += new System.EventHandler(this.onNameChanged);
            // 
            // cmbEventLog
            // 
            this.cmbEventLog.DisplayMember = "LogDisplayName";
            this.cmbEventLog.FormattingEnabled = true;
            this.cmbEventLog.Location = new System.Drawing.Point(7, 66);
            this.cmbEventLog.Name = "cmbEventLog";
            this.cmbEventLog.Size = new System.Drawing.Size(267, 20);
            this.cmbEventLog.Sorted = true;
            this.cmbEventLog.TabIndex = 7;
            this.cmbEventLog.TextChanged += new System.EventHandler(this.onValueChanged);
            // 
            // txtEventSource
            // 
            this.txtEventSource.Location = new System.Drawing.Point(7, 225);
            this.txtEventSource.Name = "txtEventSource";
            this.txtEventSource.Size = new System.Drawing.Size(267, 19);
            this.txtEventSource.TabIndex = 11;
            this.txtEventSource.TextChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkEventID
            // 
            this.chkEventID.AutoSize = true;
            this.chkEventID.Location = new System.Drawing.Point(7, 262);
            this.chkEventID.Name = "chkEventID";
            this.chkEventID.Size = new System.Drawing.Size(87, 16);
            this.chkEventID.TabIndex = 14;
            this.chkEventID.Text = "イベントID(&D)";
            this.chkEventID.UseVisualStyleBackColor = true;
            this.chkEventID.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // chkEventSrc
            // 
            this.chkEventSrc.AutoSize = true;
            this.chkEventSrc.Location = new System.Drawing.Point(7, 203);
            this.chkEventSrc.Name = "chkEventSrc";
            this.chkEventSrc.Size = new System.Drawing.Size(104, 16);
            this.chkEventSrc.TabIndex = 15;
            this.chkEventSrc.Text = "イベントソース(&V)";
            this.chkEventSrc.UseVisualStyleBackColor = true;
            this.chkEventSrc.CheckedChanged += new System.EventHandler(this.onValueChanged);
            // 
            // numEventID
            // 
            this.numEventID.Location = new System.Drawing.Point(7, 284);
            this.numEventID.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numEventID.Name = "numEventID";
            this.numEventID.Size = new System.Drawing.Size(112, 19);
            this.numEventID.TabIndex = 13;
            this.numEventID.ValueChanged += new System.EventHandler(this.onValueChanged);
            // 
            // FilterConfEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Controls.Add(this.chkEventSrc);
            this.Controls.Add(this.chkEventID);
            this.Controls.Add(this.numEventID);
            this.Controls.Add(this.txtEventSource);
            this.Controls.Add(groupBox1);
            this.Controls.Add(label2);
            this.Controls.Add(this.cmbEventLog);
            this.Controls.Add(this.txtName);
            this.Controls.Add(label1);
            this.Name = "FilterConfEditControl";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEventID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region このクラスが管理するモデル
		/// <summary>
		/// Stays null until setComponentData has finished, and the change handlers test for null,
		/// so the events fired while the controls are first filled do not mark the model modified.
		/// </summary>
		private FilterConfModel model_ = null;
		#endregion
		#region コンストラクタ協調

		public FilterConfEditControl(FilterConfModel model) {
			InitializeComponent();
			// The model is filled into the controls before model_ is assigned; swapping these two
			// lines would flag an unchanged model as modified as soon as the panel opens.
			setComponentData(model);
			this.model_ = model;
		}

		#endregion

		#region コントロールイベントハンドラ
		/// <summary>
		/// Writes the name into the model and the tree label on every keystroke, so the tree shows
		/// the new name before updateComponentData runs.
		/// </summary>
		private void onNameChanged(object sender, EventArgs e) {
			if( this.model_ != null) {
				this.model_.Name = this.txtName.Text;

				/** 名称の変更時にツリー構造上の名称を更新する **/
				this.model_.Node.Text = this.txtName.Text;
				this.model_.Modified = true;
			}
		}
        /// <summary>
        /// Shared handler for every other control: it only raises the modified flag, and the values
        /// are copied later by updateComponentData.
        /// </summary>
        private void onValueChanged(object sender, EventArgs e) {
			if( this.model_ != null) this.model_.Modified = true;
		}
		#endregion
	}
}
