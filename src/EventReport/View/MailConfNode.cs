/*
 * Tree node for the mail settings model, shown with image 1 whether selected or not.
 */
namespace drabevan.EventReport.View
{
    using Framework.View;
    using Model;


    public class MailConfNode : BaseNode
    {
        public MailConfNode(MailConfModel model)
            : base(model)
        {
            this.Text = "メール設定";
            this.ImageIndex = 1;
            this.SelectedImageIndex = 1;
        }
    }
}
