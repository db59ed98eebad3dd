/*
 * Tree node labelled with the model's service name, or a placeholder text when the model is null;
 * both image indexes are 0.
 */
using System.Windows.Forms;
using System.ServiceProcess;

using drabevan.Framework.Model;

namespace drabevan.Framework.View
{
	public class ServiceNode : BaseNode
	{
		public ServiceNode(ServiceModel model) 
			: base(model)
		{
			this.SelectedImageIndex = 0;
			this.ImageIndex = 0;
			if( model!=null ) {
				this.Text = model.Service.ServiceName;
			}
			else {
				this.Text = "(サービスが登録されていません)";
			}

		}
	}
}
