/*
 * Moves agreement data between the local SQL Server database and the remote contract service.
 * Import reads the stored EX2_AGREEMENT timestamp, requests agreements with it, then validates and
 * saves any that arrive and returns the validation message. CheckAgreementMOPerform sends pending
 * perform records to the remote service and, on success, writes their highest lot timestamp back
 * through a stored procedure. Each database step opens and disposes its own connection.
 */
using System;
using System.Data;
using System.Linq;
using Dapper;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.DownloadManager.Common.Lgota.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.DownloadManager.Common.Lgota {
  class AgreementImport {
    private const string TsCode = "EX2_AGREEMENT";
    readonly RemoteLgotaContractService _remote;

    public AgreementImport(RemoteLgotaContractService remote) {
      if(remote == null)
        throw new ArgumentNullException("remote");

      _remote = remote;
    }

    public string Import(string clientId) {
      // Gives 0 when no EX2_AGREEMENT row exists, because QuerySingleOrDefault<long> returns
      // default. Dapper throws if more than one row matches.
      long ts = LoadLastTimestamps();
      var response = _remote.AgreementRequest(clientId, ts);
      // When the agreement list is null or empty, nothing is validated or saved and null is
      // returned.
      if (response.Agreements != null && response.Agreements.Length > 0)
      {
        LgotaAgreementValidation validation = new LgotaAgreementValidation();
        // The save does not depend on the validation result; the outcome only comes back as
        // Message.
        validation.ValidateObject(response, ts);
        SaveResponse(response);
        return validation.Message;
      }
      return null;
    }

    public string CheckAgreementMOPerform(string clientId)
    {
      // Returns an empty string, not null, when there are no pending records.
      string result = "";
      var performs = GetPerforms();
      if (performs.Length > 0)
      {
        // Takes the highest LotTimestamp in the batch; lots stamped 5, 9 and 7 send 9, and 9 is
        // also the value written back locally.
        var ts = performs.Max(x => x.LotTimestamp);
        var agList = performs.Select(x =>
          new AgreementDelivery()
          {
            AGREEMENT_PERIOD_ITEM_GUID = x.ContractsDeliveryId.ToString(),
            CONTRACTOR_ID = x.ContractorId,
            QUANTITY_ADD = x.Income,
            QUANTITY_SUB = x.Outcome
          }).ToArray();
        // The local timestamp update below runs only when this returns true.
        bool res = _remote.AgreementDeliveryResponce(clientId, ts, agList);
        result = res ? string.Format("Записей об исполнении Договоров МО успешно передано: {0}", performs.Length) : "Ошибка при передаче данных об исполнении Договоров МО";
        // если успешно отправили данные на сервер, обновляем TS у этих записей на хосте
        if (res)
        {
          using (var conn = new System.Data.SqlClient.SqlConnection(ConnectionStringProvider.Current.ConnectionString))
          {
            conn.OpenConnection();
            conn.Execute("USP_LGOTA_UPDATE_AGREEMENT_MO_PERFORM_TS", new { timestamp = ts }, commandType: CommandType.StoredProcedure);
          }
        }
      }
      return result;
    }


    /// <summary>
    /// Runs the stored procedure inside the connection's lifetime; ToArray materialises all rows
    /// before the connection closes.
    /// </summary>
    TransferAgreementPerform[] GetPerforms()
    {
      TransferAgreementPerform[] performs;
      using (var conn = new System.Data.SqlClient.SqlConnection(ConnectionStringProvider.Current.ConnectionString))
      {
         conn.OpenConnection();
         performs = conn.Query<TransferAgreementPerform>
            ("dbo.[USP_LGOTA_GET_AGREEMENT_MO_PERFORM]",
             commandType: CommandType.StoredProcedure).ToArray();
      }
      return performs;
    }

    long LoadLastTimestamps() {
      // TsCode is a constant, so this query text is the same on every call.
      string sql = string.Format("SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = '{0}'", TsCode);
      using (var conn = new System.Data.SqlClient.SqlConnection(ConnectionStringProvider.Current.ConnectionString))
      {
        conn.OpenConnection();
        return conn.QuerySingleOrDefault<long>(sql);
      }
    }

    void SaveResponse(AgreementResult response) {
      string xml = ToXml(response);
      using (var conn = new System.Data.SqlClient.SqlConnection(ConnectionStringProvider.Current.ConnectionString))
      {
        conn.OpenConnection();
        conn.Execute("dbo.USP_LGOTA_SAVE_AGREEMENT",
            new { xml },
            commandType: CommandType.StoredProcedure);
      }
    }

    /// <summary>
    /// Serialises the whole response into the string form the saving stored procedure takes as its
    /// xml parameter.
    /// </summary>
    string ToXml(AgreementResult response) {
      return response.SerializeAsStoredProcParameter();
    }
  }
}
