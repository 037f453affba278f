/*
 * Wraps the stored procedures of an auto-export task. It reads export settings grouped by packet
 * name, lists outgoing invoices due for export and fetches an access point string, and it marks
 * invoices or route rounds as exported. Each method opens its own SqlConnection from the lazily
 * read ConnectionString and disposes it before returning. So no connection or reader is shared
 * between calls, and they can run in any order.
 */
namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms
{
  using System;
  using System.Collections.Generic;
  using System.Configuration;
  using System.Data;
  using System.Data.SqlClient;
  using System.Xml;

  using ralraRex.MetaData.Core;
  using ralraRex.MetaData.ExternReport;

  class AutoExportBl
  {
    public string ConnectionString
    {
      get
      {
        // The cached value is used only when it is non-empty, so a missing or empty app setting is
        // looked up again on every access.
        if (!string.IsNullOrEmpty(this._connectionString)) return this._connectionString;
        return this._connectionString = ConfigurationManager.AppSettings["ConnectionString"];
      }
    }
    private string _connectionString;

    public Dictionary<string, List<ReportExportSettingsItem>> GetReportExportSettings(List<string> pluginCodes, List<string> packetNames)
    {
      var dict = new Dictionary<string, List<ReportExportSettingsItem>>();

      var xmlParams = new XmlDocument();
      var nodeParams = Utils.AddNode(xmlParams, "XML");

      foreach (var pluginCode in pluginCodes)
        Utils.AddNode(nodeParams, "C", pluginCode);

      foreach (var packname in packetNames)
        Utils.AddNode(nodeParams, "P", packname);

      using (var connection = new SqlConnection(ConnectionString))
      {
        using (var command = new SqlCommand("USP_GET_SETTINGS_AUTO_EXPORT_INVOICE_OUT", connection)
        {
          CommandType = CommandType.StoredProcedure
        })
        {
          SqlParameter spA = null;
          spA = new SqlParameter();
          spA.SqlDbType = SqlDbType.NText;
          spA.Direction = ParameterDirection.Input;
          spA.Value = xmlParams.InnerXml;
          spA.ParameterName = "@XMLPARAM";
          command.Parameters.Add(spA);

          connection.Open();
          using (var reader = command.ExecuteReader())
          {
            // Ordinals are resolved once before the loop, and GetOrdinal throws if the procedure's
            // result lacks any of these columns.
            var ordIdPacket = reader.GetOrdinal("ID_BATCH_PRINTING_PACKET");
            var ordName = reader.GetOrdinal("NAME");
            var ordDataFormat = reader.GetOrdinal("DATA_FORMAT");
            var ordReportTypeName = reader.GetOrdinal("META_REPORT_TYPE_NAME");
            var ordDefaultParams = reader.GetOrdinal("DEFAULT_PARAMS");
            var ordPluginCode = reader.GetOrdinal("PLUGIN_CODE");

            while (reader.Read())
            {
              var item = new ReportExportSettingsItem();
              item.IdPacket = reader.GetGuid(ordIdPacket);
              // A NULL DATA_FORMAT becomes "pdf", while NAME, META_REPORT_TYPE_NAME and
              // PLUGIN_CODE are read with GetString, which throws on NULL.
              item.DataFormat = reader.IsDBNull(ordDataFormat) ? "pdf" : reader.GetString(ordDataFormat);
              item.PackName = reader.GetString(ordName);
              item.ReportTypeName = reader.GetString(ordReportTypeName);
              // A NULL DEFAULT_PARAMS leaves DefaultParams null instead of parsing.
              item.DefaultParams = reader.IsDBNull(ordDefaultParams) ? null : ReportDefaultParams.FromXml(reader.GetString(ordDefaultParams));
              item.PluginCode = reader.GetString(ordPluginCode);
              List<ReportExportSettingsItem> items;
              // Keys use the default ordinal comparer, so names differing only in case form
              // separate groups.
              if (!dict.TryGetValue(item.PackName, out items))
              {
                items = new List<ReportExportSettingsItem>();
                dict.Add(item.PackName, items);
              }
              items.Add(item);
            }
          }
        }
      }

      return dict;
    }

    public void MarkInvoiceOutAsAutoExported(Guid invoiceOutId)
    {
      using (var connection = new SqlConnection(ConnectionString))
      {
        using (var command = new SqlCommand("USP_MARK_INVOICE_OUT_AS_AUTOEXPORTED", connection)
        {
          CommandType = CommandType.StoredProcedure
        })
        {
          command.Parameters.AddWithValue("idInvoiceOut", invoiceOutId);
          connection.Open();
          command.ExecuteNonQuery();
        }
      }
    }

    public void MarkTypalRouteRoundAsExported(Guid typalRouteRoundId)
    {
      using (var connection = new SqlConnection(ConnectionString))
      {
        using (var command = new SqlCommand("USP_TYPAL_ROUTE_ROUND_MARK_AS_EXPORTED", connection)
        {
          CommandType = CommandType.StoredProcedure
        })
        {
          command.Parameters.AddWithValue("ID_TYPAL_ROUTE_ROUND_GLOBAL", typalRouteRoundId);
          connection.Open();
          command.ExecuteNonQuery();
        }
      }
    }

    public DataTable GetInvoceOutListForAutoExport()
    {
      using (var connection = new SqlConnection(ConnectionString))
      {
        using (var command = new SqlCommand("USP_GET_INVOICES_OUT_FOR_AUTOEXPORT", connection) { CommandType = CommandType.StoredProcedure })
        {
          connection.Open();
          using (var reader = command.ExecuteReader())
          {
            var ret = new DataTable();
            // Load reads every row before the reader and connection are disposed, so the returned
            // table stays usable afterwards.
            ret.Load(reader);
            return ret;
          }
        }
      }
    }

    public string GetAutoExportAccessPoint()
    {
      using (var connection = new SqlConnection(ConnectionString))
        using (var command = new SqlCommand("USP_GET_ACCESS_POINT_FOR_AUTOEXPORT", connection) { CommandType = CommandType.StoredProcedure })
      {
        connection.Open();
        // ExecuteScalar yields the first column of the first row, or null when there are no rows.
        // The cast throws for a DBNull or non-string value.
        return (string) command.ExecuteScalar();
      }
    }
  }
}
