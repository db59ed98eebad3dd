using System;
using System.ServiceProcess;
using Microsoft.Win32;

using drabevan.Framework.View;
using drabevan.Framework.Control;
using drabevan.Error;

namespace drabevan.Framework.Model
{
	/// <summary>
	/// Windowsサービスを監視対象とするモデルです。
	/// </summary>
	public class ServiceModel : AbstractModelImpl
	{
		/// <summary>
		/// サービスコントローラオブジェクトを取得します。
		/// </summary>
		public ServiceController Service
		{
			get {	return serviceController_;	}
		}

		/// <summary>
		/// サービスの起動モードを取得/設定します。
		/// </summary>
		public ServiceStartMode StartMode
		{
			get {	return startMode_;	}
			set {	startMode_ = value;	}
		}

		/// <summary>
		/// ServiceNodeを取得します。
		/// </summary>
		public override BaseNode Node
		{
			get {	return node_;	}
		}


		private ServiceController	serviceController_	= null;
		private ServiceStartMode	startMode_			= ServiceStartMode.Manual;
		private ServiceNode			node_				= null;


		/// <summary>
		/// コンストラクタです。
		/// </summary>
		/// <param name="serviceName">ターゲットサービス名。</param>
		/// <param name="machineName">ターゲットマシン名。</param>
		private ServiceModel(string serviceName, string machineName)
		{
			try
			{
				serviceController_	= new ServiceController(serviceName, machineName);
				// The registry "Start" value is stored as a DWORD and cast straight to the enum,
				// so the mode shown matches what the service control manager reads at boot.
				using (RegistryKey key = getStartModeKey(false))
				{
					startMode_		= (ServiceStartMode)key.GetValue("Start");
				}
				node_				= new ServiceNode(this);
			}
			catch (InvalidOperationException _e)
			{
				// Any InvalidOperationException is reported under this message and rethrown, so
				// GetModel still sees the failure and returns null.
				ErrHandle.ReportError(serviceName + ": サービスが登録されていません");
				throw _e;
			}
		}


		/// <summary>
		/// 情報が編集されていた場合にサービスの情報を更新する。
		/// </summary>
		public void UpdateServiceReg()
		{
			// Opens the key writable; this needs administrator rights on HKLM, and on failure
			// Modified stays true.
			using (RegistryKey key = getStartModeKey(true))
			{
				key.SetValue("Start", (int)startMode_, RegistryValueKind.DWord);
			}
			Modified	= false;
		}


		/// <summary>
		/// サービスの起動モードキーを取得します。
		/// </summary>
		/// <param name="update">更新モードを開く。</param>
		/// <returns>RegistryKeyオブジェクト。</returns>
		private RegistryKey getStartModeKey(bool update)
		{
			// Returns null when the service key does not exist, so callers dereferencing the
			// result then throw NullReferenceException. The key is read on the service's own machine.
			RegistryKey machine	= serviceController_.MachineName == "." ? Registry.LocalMachine
				: RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, serviceController_.MachineName);
			return machine.OpenSubKey(
				@"SYSTEM\CurrentControlSet\Services\" + serviceController_.ServiceName, update);
		}


		/// <summary>
		/// モデル固有の編集コントロールを作成します。
		/// </summary>
		/// <returns>作成したコントロール。</returns>
		public override BaseEditControl GetEditControl()
		{
			return new ServiceControl(this);
		}


		/// <summary>
		/// Windowsサービスのモデルオブジェクトを作成・取得します。
		/// </summary>
		/// <param name="serviceName">ターゲットサービス名。</param>
		/// <returns>モデルオブジェクト。指定サービスが無い場合はnull。</returns>
		public static ServiceModel GetModel(string serviceName)
		{
			return GetModel(serviceName, ".");
		}


		/// <summary>
		/// Windowsサービスのモデルオブジェクトを作成・取得します。
		/// </summary>
		/// <param name="serviceName">ターゲットサービス名。</param>
		/// <param name="machineName">ターゲットマシン名。</param>
		/// <returns>モデルオブジェクト。指定サービスが無い場合はnull。</returns>
		public static ServiceModel GetModel(string serviceName, string machineName)
		{
			try
			{
				// Every exception, including registry access errors and a null key, is swallowed
				// here and turned into a null result.
				return new ServiceModel(serviceName, machineName);
			}
			catch (Exception)
			{
				return null;
			}
		}

	}
}
