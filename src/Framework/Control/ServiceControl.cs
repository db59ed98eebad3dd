/*
 * Edit panel for a Windows service: it shows the service status, lets the user start, stop, pause
 * or continue the service, and edits the start mode kept in ServiceModel. Each button goes through
 * changeServiceStatus, which runs the controller call, waits up to thirty seconds for the target
 * state and reloads the panel. updateComponentData copies the combo choice into the model, and
 * setComponentData copies the model into the controls. updateComponentStatus sets which buttons
 * are enabled for the current state.
 */
namespace drabevan.Framework.Control
{
    using System;
    using System.ServiceProcess;

    using Model;
    using drabevan.Error;
    using System.Windows.Forms;

    public class ServiceControl : BaseEditControl
    {
        private delegate void ServerModeChangeDelegate();
        private StatusLabel lblStatus;
        private StartupComboBox cmbStartUp;
        private Button btnStart;
        private Button btnStop;
        private Button btnPause;
        private Button btnContinue;

        private static readonly TimeSpan statusTimeout_ = new TimeSpan(0, 0, 30);    //!< サービスステータス変換待ち時間

        private ServiceModel model_ = null;

        private System.ComponentModel.IContainer components = null;

        public ServiceControl( ServiceModel model )
        {
            this.model_ = model;
            InitializeComponent();
            setComponentData();
            // Modified is cleared after the initial load, so change events raised while filling
            // the controls do not count as user edits.
            this.model_.Modified = false;
        }

        private void itemDataChanged(object sender, EventArgs e)
        {
            // Any selection change in the start-mode combo marks the model as modified.
            model_.Modified = true;
        }

        private void changeServiceStatus(ServerModeChangeDelegate changeMethod, ServiceControllerStatus status)
        {
            this.Cursor = Cursors.WaitCursor;

            try {
                changeMethod();
                // WaitForStatus throws System.ServiceProcess.TimeoutException if the state is not
                // reached within 30 seconds; the finally block still restores the cursor.
                this.model_.Service.WaitForStatus(status, statusTimeout_);
                // The startup mode chosen but not yet saved is kept in the model, not reset.
                updateComponentData();
                setComponentData();
            }
            finally {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Start is passed as a method group, so the parameterless overload is chosen to match
            // the delegate.
            changeServiceStatus(this.model_.Service.Start, ServiceControllerStatus.Running);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            changeServiceStatus(this.model_.Service.Stop, ServiceControllerStatus.Stopped);
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            changeServiceStatus(this.model_.Service.Pause, ServiceControllerStatus.Paused);
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            changeServiceStatus(this.model_.Service.Continue, ServiceControllerStatus.Running);
        }

        /// <summary>
        /// 必要なリソースを使用しているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void setComponentData()
        {
            // With no model, every control is disabled and nothing is loaded.
            if (model_ == null) {
                lblStatus.Enabled = false;
                cmbStartUp.Enabled = false;
                btnContinue.Enabled = false;
                btnPause.Enabled = false;
                btnStart.Enabled = false;
                btnStop.Enabled = false;
                return;
            }

            lblStatus.Status = model_.Service.Status;
            cmbStartUp.itemValue = model_.StartMode;
        }


        public override void updateComponentData()
        {
            if (model_ == null) {
                return;
            }

            model_.StartMode = cmbStartUp.itemValue;
        }

        public override void updateComponentStatus()
        {
            if (model_ == null) {
                return;
            }

            // The status is read once, so the label and all four buttons reflect the same state.
            ServiceControllerStatus status = model_.Service.Status;

            lblStatus.Status = status;

            // Only settled states enable any button: during a pending state such as StartPending,
            // every button is disabled.
            btnStart.Enabled = (status == ServiceControllerStatus.Stopped);
            btnStop.Enabled = (status == ServiceControllerStatus.Running);
            // For services that cannot pause, pause and continue stay disabled even while the
            // service is running.
            if (model_.Service.CanPauseAndContinue) {
                btnPause.Enabled = (status == ServiceControllerStatus.Running);
                btnContinue.Enabled = (status == ServiceControllerStatus.Paused);
            }
            else {
                btnPause.Enabled = false;
                btnContinue.Enabled = false;
            }

        }
        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStatus = new drabevan.Framework.Control.StatusLabel();
            this.cmbStartUp = new drabevan.Framework.Control.StartupComboBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnContinue = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(13, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(84, 19);
            label1.TabIndex = 0;
            label1.Text = "サービスの状態：";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(3, 102);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(94, 20);
            label2.TabIndex = 1;
            label2.Text = "スタートアップ：";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            groupBox1.BackColor = System.Drawing.SystemColors.Control;
            groupBox1.Location = new System.Drawing.Point(3, 85);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(317, 7);
            groupBox1.TabIndex = 10;
            groupBox1.TabStop = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(101, 135);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(163, 24);
            label3.TabIndex = 15;
            label3.Text = "※ スタートアップ設定は再起動後\r\n    有効になります。";
            // 
            // lblStatus
            // 
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStatus.Location = new System.Drawing.Point(103, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(210, 19);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "不明";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbStartUp
            // 
            this.cmbStartUp.DisplayMember = "Title";
            this.cmbStartUp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartUp.FormattingEnabled = true;
            this.cmbStartUp.Location = new System.Drawing.Point(103, 103);
            this.cmbStartUp.Name = "cmbStartUp";
            this.cmbStartUp.Size = new System.Drawing.Size(121, 20);
            this.cmbStartUp.TabIndex = 3;
            this.cmbStartUp.SelectedIndexChanged += new System.EventHandler(this.itemDataChanged);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(103, 31);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(102, 21);
            this.btnStart.TabIndex = 11;
            this.btnStart.Text = "開始(&S)";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(211, 31);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(102, 21);
            this.btnStop.TabIndex = 12;
            this.btnStop.Text = "停止(&T)";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPause
            // 
            this.btnPause.Location = new System.Drawing.Point(103, 58);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(102, 21);
            this.btnPause.TabIndex = 13;
            this.btnPause.Text = "一時停止(&P)";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Location = new System.Drawing.Point(211, 58);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(102, 21);
            this.btnContinue.TabIndex = 14;
            this.btnContinue.Text = "再開(&R)";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // ServiceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(label3);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.cmbStartUp);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Name = "ServiceControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
