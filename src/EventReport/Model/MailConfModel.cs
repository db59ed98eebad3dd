/*
 * Holds the SMTP settings and recipient list and sends mail with them. SendMail first builds a
 * message through getMailMessage, which checks that an originator and at least one recipient are
 * set. It then fills in sender, subject, body and attachments and hands the message to a client
 * from getSmtpClient, configured with host, port, SSL and optional credentials. Missing settings
 * surface as ApplicationException before anything is sent. Instance holds a shared object created
 * on first read, which callers can replace through its setter.
 */
namespace drabevan.EventReport.Model
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Mail;
    using System.Xml.Serialization;
    using drabevan.Framework.Control;
    using drabevan.Framework.Model;
    using drabevan.Framework.View;
    using drabevan.EventReport.Control;
    using drabevan.EventReport.View;

    /// <summary>
    /// メール設定情報
    /// </summary>
    public class MailConfModel : AbstractModelImpl
    {
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read or assigned.
        /// </summary>
        private static MailConfModel this_ = null;

        private string smtpHost_ = null;            //!< SMTPホスト名
        /// <summary>
        /// Port 25 is the standard SMTP port and is used until another value is set.
        /// </summary>
        private int smtpPort_ = 25;                 //!< SMTPポート番号
        private List<string> recipients_ = new List<string>();    //!< 受信者情報
        private string originator_ = "EventReport";          //!< 送信者名
        private bool useSSL_ = false;
        private bool smtpauth_ = false;
        private string username_ = null;
        private string password_ = null;

        private MailConfNode node_ = null;        //!< ツリーノード

        public static MailConfModel Instance
        {
            get { 
                if( this_ == null ) {
                    this_ = new MailConfModel();
                }
                return this_; 
            }
            set{ this_ = value; }
        }
 
        public MailConfModel()
        {
        }

        /// <summary>
        /// SMTPホスト名プロパティ
        /// </summary>
        public string SmtpHost {
            get {
                return smtpHost_;
            }
            set {
                smtpHost_ = value;
            }
        }

        /// <summary>
        /// SMTPポート番号プロパティ
        /// </summary>
        public int SmtpPort {
            get {
                return smtpPort_;
            }
            set {
                smtpPort_ = value;
            }
        }

        /// <summary>
        /// 受信者リストプロパティ
        /// </summary>
        [XmlArray("Recipients", IsNullable = true), XmlArrayItem("Recipient")]
        public string[] Recipients {
            get {
                return recipients_.ToArray();
            }
            set {
                // The setter copies the incoming array, so the model owns its list; duplicates in
                // the array are kept as they are, unlike with AddReceipient.
                recipients_ = new List<string>(value);
            }
        }

        /// <summary>
        /// 送信者名プロパティ
        /// </summary>
        public string Originator {
            get {
                return originator_;
            }
            set {
                originator_ = value;
            }
        }
        public bool UseSSL {
            get {
                return useSSL_;
            }
            set {
                useSSL_ = value;
            }
        }
        public bool SmtpAuth {
            get {
                return smtpauth_;
            }
            set {
                smtpauth_ = value;
            }
        }
        [XmlElement(IsNullable=true)]
        public string SmtpUserName {
            get {
                // With authentication off this returns an empty string while the stored name is
                // kept, so turning authentication back on restores it.
                return smtpauth_ ? username_ : "";
            }
            set {
                username_ = value;
            }
        }
        [XmlElement(IsNullable = true)]
        public string SmtpPassword {
            get {
                // Same rule as SmtpUserName: an empty string while authentication is off, the
                // stored value otherwise.
                return smtpauth_ ? password_ : "";
            }
            set {
                password_ = value;
            }
        }

        [XmlIgnore]
        public override BaseNode Node {
            get {
                if (this.node_ == null ) {
                    this.node_ = new MailConfNode(this);
                }
                return this.node_;
            }
        }

        public override BaseEditControl GetEditControl() {
            return new MailConfEditControl(this);
        }

        /// <summary>
        /// 受信者追加
        /// </summary>
        /// <param name="recipient">受信者</param>
        public void AddReceipient( string recipient )
        {
            // 重複登録を避ける
            if (recipients_.Contains(recipient) == false) {
                // Contains uses ordinal string equality, so addresses that differ only in letter
                // case are both added.
                recipients_.Add(recipient);
            }
        }

        /// <summary>
        /// 受信者削除
        /// </summary>
        /// <param name="recipient">受信者</param>
        /// <returns>削除できればtrue</returns>
        public bool RemoveRecipient(string recipient )
        {
            if (recipients_.Contains(recipient) == true  ) {
                // Remove drops only the first equal entry; AddReceipient keeps entries unique, but
                // the Recipients setter does not.
                recipients_.Remove(recipient);
                return true;
            }
            return false;
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="subject">Subject</param>
        /// <param name="body">Body</param>
        /// <param name="attachments">添付ファイル</param>
        public void SendMail( String subject, String body, Attachment[] attachments )
        {
            // Validation in getMailMessage runs first, so a missing originator or recipient throws
            // before any SMTP client is created.
            using (MailMessage message = getMailMessage()) {
                // From uses the originator address with the fixed display name "EventReport";
                // Sender was set to the same address without a display name.
                message.From = new MailAddress(this.Originator, "EventReport");
                message.Subject = subject;
                message.Body = body;
                if (attachments != null) {
                    // Disposing the message at the end of the using block also disposes these
                    // attachments, so callers should not reuse them afterwards.
                    Array.ForEach<Attachment>(attachments, delegate(Attachment atch) { message.Attachments.Add(atch); });
                }
                this.getSmtpClient().Send(message);
            }
        }

        /// <summary>
        /// SMTPクライアント作成
        /// </summary>
        /// <returns>SMTPクライアントオブジェクト</returns>
        private SmtpClient getSmtpClient()
        {
            SmtpClient rc = new SmtpClient(this.smtpHost_, this.smtpPort_);
            // Idle SMTP connections are dropped after one second and are not reused between sends.
            // Mono does not implement ServicePoint, so there the setting is skipped.
            try { rc.ServicePoint.MaxIdleTime = 1000; } catch (NotImplementedException) { }
            rc.EnableSsl = useSSL_;
            if (smtpauth_) {
                // An empty or null user name is rejected only when authentication is on; the
                // password may be null.
                if (this.username_ == null || this.username_.Length == 0) {
                    throw new ApplicationException("SMTP認証ユーザ名が設定されていません");
                }
                rc.Credentials = new NetworkCredential(username_, password_);
            }
            return rc;
        }

        /// <summary>
        /// メールメッセージ情報作成
        /// </summary>
        /// <returns></returns>
        private MailMessage getMailMessage()
        {
            MailMessage wRc = new MailMessage();

            // Sender設定
            if( this.originator_ == null || originator_.Length == 0 ) {
                throw new ApplicationException("発信者名が設定されていません");
            }

            // MailAddress throws FormatException if the originator is not a valid address.
            wRc.Sender = new MailAddress(this.originator_);

            // 受信者設定
            if (recipients_.Count == 0) {
                throw new ApplicationException("受信者名が設定されていません");
            }

            // Each recipient is parsed the same way, so one malformed address makes the whole send
            // fail with FormatException.
            this.recipients_.ForEach( delegate( string reciptient ) { wRc.To.Add(new MailAddress(reciptient)); }  );
 
            return wRc;
        }
    }
}
