using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Периодическое сохранение документов, загруженных <see cref="GTINInboxLoader"/>, туда, откуда их
    /// читает кеш входящих документов: в базу процедурой USP_KIZ_DOC_EX_SAVE (ее читает
    /// USP_KIZ_DOC_EX_LOAD) и в Kz.Cache.Document. Документ, который не удалось сохранить, ждет
    /// следующего раза; период - настройка GTINCachePeriodSeconds.
    /// </summary>
    public class GTINInboxConverter : IIntervalProcess
    {
        public int PeriodMilliseconds
        {
            get { return Kz<GTINCachePeriodSeconds>.As.As<int>() * 1000; }
        }

        public void Execute()
        {
            foreach (var pair in GTINInboxLoader.Loaded)
            {
                var document = pair.Value.ToKizDocEx();
                var items = new XElement("ITEMS", document.Items.Select(x => new XElement("ITEM",
                    new XAttribute("SGTIN", x.Sgtin ?? string.Empty), new XAttribute("SSCC", x.Sscc ?? string.Empty),
                    new XAttribute("COST", x.Cost), new XAttribute("VAT", x.Vat))));

                Kz.DB.SP("USP_KIZ_DOC_EX_SAVE")
                    .Param("@ID", document.Id, SqlDbType.UniqueIdentifier)
                    .Param("@ACTION_ID", document.ActionId, SqlDbType.Int)
                    .Param("@SUBJECT_ID", document.SubjectId, SqlDbType.NVarChar)
                    .Param("@RECEIVER_ID", document.ReceiverId, SqlDbType.NVarChar)
                    .Param("@DOC_NUM", document.DocNum, SqlDbType.NVarChar)
                    .Param("@DOC_DATE", document.DocDate, SqlDbType.NVarChar)
                    .Param("@OPERATION_DATE", document.OperationDate == default(DateTime) ? (object)null : document.OperationDate, SqlDbType.DateTime)
                    .Param("@TURNOVER_TYPE", document.TurnoverType, SqlDbType.Int)
                    .Param("@SOURCE", document.Source, SqlDbType.Int)
                    .Param("@CONTRACT_TYPE", document.ContractType, SqlDbType.Int)
                    .Param("@CONTRACT_NUM", document.ContractNum, SqlDbType.NVarChar)
                    .Param("@COMMENT", document.Comment, SqlDbType.NVarChar)
                    .Param("@ITEMS", items.ToString(SaveOptions.DisableFormatting), SqlDbType.Xml)
                    .ExecuteNonQuery();

                Kz.Cache.Document.Set(document.Id, document);
                GTINInboxDocument stored;
                GTINInboxLoader.Loaded.TryRemove(pair.Key, out stored);
            }
        }
    }
}
