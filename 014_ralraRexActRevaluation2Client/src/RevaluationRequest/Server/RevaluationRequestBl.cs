/*
 * Server-side business logic for revaluation requests, where every operation is a stored procedure
 * call. Its parameters are plain values or XML built from business objects, either by
 * ObjectXmlSerializer or by hand. Loading a single request goes through the nested
 * RevaluationRequestLoader, which reads the request, its recipients and its items from successive
 * result sets of one reader. Item selection has three entry points: goods ids, position templates
 * and a prepared XmlDocument. The first two build XML and call the third. CreateRevaluationAndProc
 * takes its command timeout from the base class, which reads it from application settings and
 * caches it per instance.
 */
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Server
{
    /// <summary>
    /// Класс бизнес-логики заявки на переоценку
    /// </summary>
    public class RevaluationRequestBl : ActRevaluation2.Server.BASE_BL
    {
        /// <summary>
        /// Получение заявки на переоценку
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isCopy"></param>
        /// <returns></returns>
        public BusinessObjects.RevaluationRequest Load(int id, bool isCopy)
        {
            // @IS_COPY is passed through to the procedure. The result is the loader's Single,
            // which is null unless exactly one header row was read.
            return CustomDataService
                .ExecStoredProc(
                    "REVALUATION_REQUEST_LOAD", new[] {
                        CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, id),
                        CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy),
                    })
                .AsCustomDataServiceReader<RevaluationRequestLoader>()
                .Single;
        }

        /// <summary>
        /// Получение списка товаров для переоценки по параметрам
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public List<RevaluationRequestItem> LoadItems(XmlDocument doc)
        {
            // The whole document goes as one NText parameter, so the XML element names are the
            // contract with the procedure.
            return CustomDataService
                .ExecStoredProc("REVALUATION_REQUEST_ITEM_LOAD_PARAMS", new[] { CustomDataService.CreateNullableSqlParameter("@XMLPARAMS", SqlDbType.NText, doc.InnerXml) })
                .AsCustomDataServiceReader<GenericCollectionDataLoader<RevaluationRequestItem>>()
                .Collection;
        }
		
		/// <summary>
        /// Получение списка товаров для переоценки по параметрам
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public List<RevaluationRequestItem> LoadItems(List<long> goods)
        {
			// The list is serialized with ID_GOODS as the element name passed to
			// ObjectXmlSerializer, then sent through the XmlDocument overload.
			var doc = ObjectXmlSerializer.ToXml(goods, "ID_GOODS");
			
            return LoadItems(doc);
        }
		
		/// <summary>
        /// Получение списка товаров для переоценки по шаблонам
        /// </summary>
        /// <param name="apTemplates"></param>
        /// <returns></returns>
        public List<RevaluationRequestItem> LoadItems(List<RevaluationRequestItemApTemplate> apTemplates)
        {
			// A template with no lot id and a non-blank code selects by code; for example, CODE
			// "A1" with Guid.Empty becomes an AP_TEMPLATE node.
			var codeTemplates = apTemplates.Where(item => item.IdLotGlobal == System.Guid.Empty && !string.IsNullOrWhiteSpace(item.ApCode));
			// Any template with a lot id becomes a LOT_TEMPLATE node whatever its code. A template
			// with neither a lot id nor a non-blank code is dropped.
			var lotTemplates = apTemplates.Where(item => item.IdLotGlobal != System.Guid.Empty);
			
			var doc = new XmlDocument();
			// With no usable templates, the procedure still receives the document, holding only
			// the empty XML root.
			var root = doc.AddNode("XML");
			if (codeTemplates.Any()) {
				foreach (var item in codeTemplates)
				{
					var node = root.AddNode("AP_TEMPLATE");
					// ToXml writes CODE, PRICE_SAL, ADPRICE_SAL and ID_LOT_GLOBAL under the node
					// just added.
					item.ToXml(node);
				}
			}
			if (lotTemplates.Any()) {
				foreach (var item in lotTemplates)
				{
					var node = root.AddNode("LOT_TEMPLATE");
					item.ToXml(node);
				}
			}
			
			
			return LoadItems(doc);
        }


        /// <summary>
        /// Сохранение заявки на переоценку
        /// </summary>
        /// <param name="item"></param>
        public void Save(BusinessObjects.RevaluationRequest item)
        {
            // The current id goes in and the procedure's id comes back through the same parameter,
            // which is how a new request learns its key.
            var paramId = CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, item.ID_REVALUATION_REQUEST);
            paramId.Direction = ParameterDirection.InputOutput;
            
            var xml = ObjectXmlSerializer.ToXml(item);

            // An AUTO element is appended only when Auto is explicitly false; null and true leave
            // the serialized XML as it is.
            if (item.Auto.HasValue && !item.Auto.Value)
            {
                xml.DocumentElement.AddNode("AUTO", item.Auto.Value);
            }

            CustomDataService
                .ExecStoredProc("REVALUATION_REQUEST_SAVE", new SqlParameter[] {
                    paramId, 
                    CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, xml.InnerXml),
                })
                .AsNonQuery();

            // This is read after the call so the object carries the saved key; the output value is
            // unboxed straight to int.
            item.ID_REVALUATION_REQUEST = (int)paramId.Value;
        }

        /// <summary>
        /// Удаление заявки на переоценку
        /// </summary>
        /// <param name="item"></param>
        public void Delete(DataRowItem item)
        {
            // Delete, Restore and UnProc each pass only the row's Id to their procedure.
            CustomDataService
                .ExecStoredProc("REVALUATION_REQUEST_DEL", new[] { CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, item.Id) })
                .AsNonQuery();
        }

        /// <summary>
        /// Восстановление заявки на переоценку
        /// </summary>
        /// <param name="item"></param>
        public void Restore(DataRowItem item)
        {
            CustomDataService
                .ExecStoredProc("REVALUATION_REQUEST_RESTORE", new[] { CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, item.Id) })
                .AsNonQuery();
        }

        /// <summary>
        /// Получение списка товаров для проведения переоценки
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public List<RevaluationRequestPricingItem> LoadRemains(long itemId)
        {
            // Returns the pricing rows the procedure yields for the request id, in the same type
            // that CreateRevaluation and CreateRevaluationAndProc take as input.
            return CustomDataService
                .ExecStoredProc("REVALUATION_REQUEST_LOAD_REMAINS", new[] { CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, itemId) })
                .AsCustomDataServiceReader<GenericCollectionDataLoader<RevaluationRequestPricingItem>>()
                .Collection;
        }

        /// <summary>
        /// Создание госта переоценки
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="remains"></param>
        public void CreateRevaluation(int itemId, List<RevaluationRequestPricingItem> remains)
        {
            // ITEM is the element name passed to the serializer for each pricing row; the result
            // goes as @XMLDATA.
            var xmlParams = ObjectXmlSerializer.ToXml(remains, "ITEM");

            var resultParam = new SqlParameter("@ID_ACT_REVALUATION2_GLOBAL", SqlDbType.UniqueIdentifier);
            resultParam.Direction = ParameterDirection.Output;

            CustomDataService
                .ExecStoredProc("REVALUATION_REQUEST_CREATE_REVALUATION", new[] { 
                    CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, itemId), 
                    CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, xmlParams.InnerXml), 
                    resultParam
                })
                .AsNonQuery();
        }

        /// <summary>
        /// Создание госта переоценки
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="remains"></param>
        public List<System.Guid> CreateRevaluationAndProc(int itemId, List<RevaluationRequestPricingItem> remains)
        {
            var xmlParams = ObjectXmlSerializer.ToXml(remains, "ITEM");

            var proc = "REVALUATION_REQUEST_CREATE_REVALUATION";
            
            var resultParam = new SqlParameter("@ID_ACT_REVALUATION2_GLOBAL", SqlDbType.UniqueIdentifier);
            resultParam.Direction = ParameterDirection.Output;

            // Unlike CreateRevaluation, this call passes a timeout from GetTimeout. That method
            // looks up REVALUATION_REQUEST_CREATE_REVALUATION_TIMEOUT in appSettings, then
            // ACT_REVALUATION2_TIMEOUT, then falls back to 18000 seconds, and caches the result.
            // The rows come back as a DataSet.
            var dataSet = CustomDataService
                .ExecStoredProc(proc, GetTimeout(proc), new[] { 
                    CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, itemId), 
                    CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, xmlParams.InnerXml), 
                    resultParam
                })
                .AsDataSet();

            var actRevaluation2Ids = new List<System.Guid>();
            // Each row of the first table contributes its DOCID as one created act id, in row
            // order. The first table must exist, or indexing throws.
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                actRevaluation2Ids.Add(row.GetGuid("DOCID"));
            }

            return actRevaluation2Ids;
        }

        /// <summary>
        /// Проведение документа
        /// </summary>
        /// <param name="itemId"></param>
        public void Proc(long itemId)
        {
            // Unlike the other id-based calls, Proc takes the id directly rather than from a
            // DataRowItem.
            CustomDataService.ExecStoredProc("REVALUATION_REQUEST_PROC", new[] { CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, itemId) }).AsNonQuery();
        }

        /// <summary>
        /// Отмена проведения документа
        /// </summary>
        /// <param name="item"></param>
        public void UnProc(DataRowItem item)
        {
            CustomDataService
                .ExecStoredProc("REVALUATION_REQUEST_UNPROC", new[] { CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.Int, item.Id) })
                .AsNonQuery();
        }

        /// <summary>
        /// Получить список заявок на переоценку
        /// </summary>
        /// <param name="id">Код заявки на переоценку</param>
        /// <param name="xml">Параметры поиска</param>
        /// <param name="filter">Строка фильтра</param>
        /// <returns>Список заявок</returns>
        public List<BusinessObjects.RevaluationRequest> Load(int id, string xml, string filter)
        {
            // This overload runs through MultiServerBL.RunSqlCommand with a plain SqlCommand
            // instead of CustomDataService.
            var sqlCommand = new SqlCommand("PL_REVALUATION_REQUEST");
            sqlCommand.CommandType = CommandType.StoredProcedure;

            sqlCommand.Parameters.AddWithValue("@ID", id);
            sqlCommand.Parameters.AddWithValue("@XMLPARAMS", xml);
            sqlCommand.Parameters.AddWithValue("@TAB_FILTER", filter);

            var ds = ralraRex.CommonEx.MultiServerBL.RunSqlCommand(ref sqlCommand);
            // Returns null, not an empty list, when no DataSet or no table comes back, so callers
            // must check for null.
            if (ds != null && ds.Tables.Count > 0)
            {
                // Only the first table is mapped to request objects.
                return new SqlLoader<BusinessObjects.RevaluationRequest>().GetList(ds.Tables[0]);
            }

            return null;
        }

        /// <summary>
        /// Получить список адресов рассылки
        /// </summary>
        /// <param name="doc">Параметры поиска</param>
        /// <returns>Список адресов рассылки</returns>
        public List<RevaluationRequestRecipient> LoadRecipients(XmlDocument doc)
        {
            // Search parameters travel as one NText XML parameter, as in LoadItems.
            return CustomDataService
                .ExecStoredProc("REVALUATION_REQUEST_LOAD_RECIPIENTS", new[] { CustomDataService.CreateNullableSqlParameter("@XMLPARAMS", SqlDbType.NText, doc.InnerXml) })
                .AsCustomDataServiceReader<GenericCollectionDataLoader<RevaluationRequestRecipient>>()
                .Collection;
        }

        /// <summary>
        /// Класс, который загружает заявку на переоценку со всеми вложенными списками
        /// </summary>
        private class RevaluationRequestLoader : GenericCollectionDataLoader<BusinessObjects.RevaluationRequest>
        {
            /// <summary>
            /// Получить объект от первой строки результата
            /// </summary>
            public BusinessObjects.RevaluationRequest Single { get { return Collection.Count == 1 ? Collection[0] : null; } }

            /// <summary>
            /// Считываниие коллекции
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="e"></param>
            /// <returns></returns>
            private List<T> ReadCollection<T>(SqlDataReaderEventArgs e) where T : new()
            {
                var loader = new GenericCollectionDataLoader<T>();
                // The nested loader reads the current result set through the shared reader, with
                // this loader as sender.
                loader.Read(this, e);

                return loader.Collection;
            }

            /// <summary>
            /// Переопределяем стандартную загрузку документа. Набор с результатом содержит: Документ на переоценку, набор адресов рассылки, Набор товаров. 
            /// </summary>
            /// <param name="reader"></param>
            protected override void InternalRead(SqlDataReader reader)
            {
                // Читаем документ
                while (reader.Read())
                {
                    var item = Create();
                    Collection.Add(item);

                    // Only the first header row is taken; break leaves further rows unread, so
                    // Single below is set whenever the first set has a row.
                    break;
                }

                // A missing second set returns the request without recipients or items.
                if (!reader.NextResult())
                {
					return;
                }

                // Single is null unless exactly one object was created, so nothing nested is read
                // without a header.
                if (Single == null)
                {
					return;
                }

                // One args object wraps the reader and is reused for both nested sets, since it
                // follows the reader across NextResult.
                var e = new SqlDataReaderEventArgs(reader);

                // The second result set holds the recipients, read as DataRowItem rows.
                Single.Recipients.AddRange(ReadCollection<DataRowItem>(e));
                
				if (!reader.NextResult())
                {
					return;
                }

                // The third result set holds the goods items; a missing third set leaves Items
                // unchanged.
                Single.Items.AddRange(ReadCollection<RevaluationRequestItem>(e));
            }
        }
    }
}
