/*
 * Shows a Windows service status as label text, looking each status up in a fixed table of
 * Japanese words.
 */
using System.Collections.Generic;
using System.ServiceProcess;
using System.Windows.Forms;


namespace drabevan.Framework.Control
{
  class StatusLabel : Label
  {
    private class StatusMap : Dictionary<ServiceControllerStatus, string>
    {
      public StatusMap()
      {
        this.Add(ServiceControllerStatus.ContinuePending, "継続起動中");
        this.Add(ServiceControllerStatus.Paused, "一時停止");
        this.Add(ServiceControllerStatus.PausePending, "一時停止中");
        this.Add(ServiceControllerStatus.Running, "開始");
        this.Add(ServiceControllerStatus.Stopped, "停止");
        this.Add(ServiceControllerStatus.StopPending, "停止中");
      }
    }

    StatusMap statusMap_ = new StatusMap();

    public ServiceControllerStatus Status
    {
      set { 
        string text;
        // A status missing from the table, such as StartPending, falls back to its enum name, so
        // the label reads "StartPending".
        if (statusMap_.TryGetValue(value, out text) == false)
          text = value.ToString();
        this.Text = text;
      }
    }
  }
}
