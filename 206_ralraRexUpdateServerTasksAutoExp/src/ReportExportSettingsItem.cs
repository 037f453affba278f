/*
 * Holds export settings for a report: packet id and name, data format, report type name, default
 * parameters and plugin code.
 */
namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
  using ralraRex.MetaData.ExternReport;
  using System;

  internal class ReportExportSettingsItem
  {
    public Guid IdPacket { get; set; }

    public string PackName { get; set; }

    public string DataFormat { get; set; }

    public string ReportTypeName { get; set; }

    public ReportDefaultParams DefaultParams { get; set; }

    public string PluginCode { get; set; }
  }
}
