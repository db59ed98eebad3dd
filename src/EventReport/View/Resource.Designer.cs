namespace drabevan.EventReport.View
{
	/// <summary>
	/// ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resource
	{
		private static global::System.Resources.ResourceManager		resourceMan;
		private static global::System.Globalization.CultureInfo		resourceCulture;

		internal Resource()
		{
		}

		/// <summary>
		/// このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp	= new global::System.Resources.ResourceManager("drabevan.EventReport.View.Resource", typeof(Resource).Assembly);
					resourceMan	= temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// 厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
		/// 現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get {	return resourceCulture;	}
			set {	resourceCulture = value;	}
		}

		internal static System.Drawing.Icon Delete
		{
			get
			{
				object obj	= ResourceManager.GetObject("Delete", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static System.Drawing.Icon Document
		{
			get
			{
				object obj	= ResourceManager.GetObject("Document", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static System.Drawing.Icon EventReport
		{
			get
			{
				object obj	= ResourceManager.GetObject("EventReport", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static System.Drawing.Icon Folder
		{
			get
			{
				object obj	= ResourceManager.GetObject("Folder", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static System.Drawing.Icon Mail
		{
			get
			{
				object obj	= ResourceManager.GetObject("Mail", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static System.Drawing.Icon ReportTest
		{
			get
			{
				object obj	= ResourceManager.GetObject("ReportTest", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static System.Drawing.Icon Service
		{
			get
			{
				object obj	= ResourceManager.GetObject("Service", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		internal static System.Drawing.Icon ServiceComponent
		{
			get
			{
				object obj	= ResourceManager.GetObject("ServiceComponent", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}
	}
}
