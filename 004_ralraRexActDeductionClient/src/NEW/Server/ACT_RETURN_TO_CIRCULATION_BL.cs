/*
 * Server-side operations for a return-to-circulation act. Delete, Restore, Proc and Unproc each
 * run a stored procedure with the act's GUID and the current user's GUID. Load and the two item
 * loaders read several result sets from a DataSet. The first sets are mapped to the act and its
 * items, and the later sets are marking codes attached to those items through GTINUtilsEx.AllocKiz
 * and the private AllocKiz. Save writes the entity to XML and passes it to the save procedure. All
 * methods share one DataService_BL and the loaders built from it in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.Kiz.Presentations.BasePresentations;
using System.Xml;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ActDeduction.Client.NEW.Server
{
	public class ACT_RETURN_TO_CIRCULATION_BL : ServerComponent
	{
		#region Создание

		private readonly SqlLoader<ACT_RETURN_TO_CIRCULATION_ITEM> _loaderItems;
		private readonly SqlLoader<ACT_RETURN_TO_CIRCULATION> _loader;
		private readonly SqlLoader<KizItem> _loaderKiz;
		private readonly DataService_BL _dataService;

		public ACT_RETURN_TO_CIRCULATION_BL()
		{
			_dataService = new DataService_BL();

			// All three loaders are built on the same data service, so they read from the same
			// connection settings as the Execute calls.
			_loaderKiz = new SqlLoader<KizItem>(this._dataService);
			_loader = new SqlLoader<ACT_RETURN_TO_CIRCULATION>(_dataService);
			_loaderItems = new SqlLoader<ACT_RETURN_TO_CIRCULATION_ITEM>(_dataService);
		}

		#endregion

		#region Акт вывода из оборота	

		public void Delete(Guid entityId)
		{
			_dataService.Execute(string.Format
			(
				"EXEC USP_ACT_RETURN_TO_CIRCULATION_DELETE {0}, {1}",
				BlUtils.GuidToString(entityId),
				BlUtils.GuidToString(SecurityContextEx.USER_GUID)
			));
		}

		public void Restore(Guid entityId)
		{
			_dataService.Execute(string.Format
			(
				"EXEC USP_ACT_RETURN_TO_CIRCULATION_RESTORE {0}, {1}",
				 BlUtils.GuidToString(entityId),
				 BlUtils.GuidToString(SecurityContextEx.USER_GUID)
			));
		}


		public void Proc(Guid entityId)
		{
			_dataService.Execute(string.Format
			(
				"EXEC USP_ACT_RETURN_TO_CIRCULATION_PROC {0}, {1}",
				BlUtils.GuidToString(entityId),
				BlUtils.GuidToString(SecurityContextEx.USER_GUID)
			));
		}

		public void Unproc(Guid entityId)
		{
			_dataService.Execute(string.Format
			(
				"EXEC USP_ACT_RETURN_TO_CIRCULATION_UNPROC {0}, {1}",
				BlUtils.GuidToString(entityId),
				BlUtils.GuidToString(SecurityContextEx.USER_GUID)
			));
		}

		/// <summary>
		/// Returns null when no act row comes back. Otherwise it reads only the first row of table
		/// 0 as the act, table 1 as its items, table 2 for GTINUtilsEx.AllocKiz and table 3 for the
		/// local AllocKiz.
		/// </summary>
		public ACT_RETURN_TO_CIRCULATION Load(Guid entityId)
		{
			//загружаем данные 
			var ds = _dataService.Execute(String.Format("EXEC USP_ACT_RETURN_TO_CIRCULATION_LOAD {0}",
				BlUtils.GuidToString(entityId)));

			//если данных нет возвращаем null
			if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
				return null;

			//загружаем аггрегат
			var result = _loader.GetList(ds.Tables[0])[0];

            //если есть данные по строкам
            if (ds.Tables.Count > 1)
                result.Items.AddRange(_loaderItems.GetList(ds.Tables[1]));

            //загружаем коды маркировки
            GTINUtilsEx.AllocKiz(Kz.Ext, result.Items, ds.Tables.Count > 2 ? ds.Tables[2] : null);
            // Missing trailing tables are passed as null, and AllocKiz then returns without
            // attaching anything.
            this.AllocKiz( result.Items, ds.Tables.Count > 3 ? ds.Tables[3] : null );

			return result;
		}

		/// <summary>
		/// Replaces entity.Items with rows built from the deduction act referenced by
		/// ID_DOCUMENT_GLOBAL_BASE. Because of the clear, an empty result leaves the entity with no
		/// items.
		/// </summary>
		public void LoadItemsByActDeduction(ACT_RETURN_TO_CIRCULATION entity)
		{
			entity.Items.Clear();
			var ds = _dataService.Execute(String.Format("EXEC USP_ACT_RETURN_TO_CIRCULATION_LOAD_ITEMS_BY_ACT_DEDUCTION {0}, {1}",
				 BlUtils.GuidToString(entity.ID_ACT_RETURN_TO_CIRCULATION_GLOBAL), BlUtils.GuidToString(entity.ID_DOCUMENT_GLOBAL_BASE)));

			//если данных нет выходим
			if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
				return;


			//если есть данные по строкам
            if (ds.Tables.Count > 0)
            {
                // This procedure returns no header set, so items sit in table 0 and the
                // marking-code sets move down one index compared with Load.
                entity.Items.AddRange(_loaderItems.GetList(ds.Tables[0]));

                //загружаем коды маркировки
                GTINUtilsEx.AllocKiz(Kz.Ext, entity.Items, ds.Tables.Count > 1 ? ds.Tables[1] : null);
                this.AllocKiz( entity.Items, ds.Tables.Count > 2 ? ds.Tables[2] : null);
            }
		}

		/// <summary>
		/// Builds a fresh item list from the given templates and does not modify entity.Items. An
		/// empty templates list still sends an empty XML root element.
		/// </summary>
		public List<ACT_RETURN_TO_CIRCULATION_ITEM> LoadItems
		(
			ACT_RETURN_TO_CIRCULATION entity,
			List<Template> templates
		)
		{
			var designXml = new XmlDocument();
			var xmlRoot = designXml.AddNode("XML");

			foreach (var t in templates)
				t.ToXml(xmlRoot);


			using (var conn = new SqlConnection(_dataService.ConnectionString))
			using (var cmd = new SqlCommandEx("USP_ACT_RETURN_TO_CIRCULATION_LOAD_ITEMS_BY_LOTS", conn))
			using (var adapter = new SqlDataAdapter(cmd.SqlCommand))
			{
				{
					cmd.Parameters.Add(new SqlParameter("@ID_ACT_RETURN_TO_CIRCULATION_GLOBAL", System.Data.SqlDbType.UniqueIdentifier)).Value = entity.ID_ACT_RETURN_TO_CIRCULATION_GLOBAL;
					cmd.Parameters.Add(new SqlParameter("@ID_ACT_DEDUCTION_GLOBAL", System.Data.SqlDbType.UniqueIdentifier)).Value = entity.ID_DOCUMENT_GLOBAL_BASE;
					// The templates are passed as one XML text parameter, which the procedure
					// reads to select items.
					cmd.Parameters.Add("@XMLPARAM", SqlDbType.NText).Value = designXml.InnerXml;
					cmd.CommandType = CommandType.StoredProcedure;

					var ds = new DataSet();
					conn.Open();
					adapter.Fill(ds);
					// Table 0 is read without a count check, so the procedure must return at least
					// one result set.
					var result = this._loaderItems.GetList( ds.Tables[0] );
					GTINUtilsEx.AllocKiz(Kz.Ext, result, ds.Tables.Count > 1 ? ds.Tables[1] : null);
					this.AllocKiz( result, ds.Tables.Count > 2 ? ds.Tables[2] : null );
					return result;
				}
			}
		}

		/// <summary>
		/// Attaches marking codes to items by matching each code's ID_DOCUMENT_ITEM against the
		/// item's global ID. For example, with items A and B and codes for A, A and C, item A
		/// receives two codes and the code for C is dropped.
		/// </summary>
		private void AllocKiz( IEnumerable<ACT_RETURN_TO_CIRCULATION_ITEM> items, DataTable table )
		{
			//корректность входных данных
			if( items == null || table == null )
				return;

			//загружаем коды маркировки
			var kiz = this._loaderKiz.GetList( table );
			// ToDictionary throws if two items share the same global ID.
			var dict = items.ToDictionary( x => x.ID_ACT_RETURN_TO_CIRCULATION_ITEM_GLOBAL );
			foreach( var item in kiz )
				if( dict.ContainsKey( item.ID_DOCUMENT_ITEM ) )
					dict[ item.ID_DOCUMENT_ITEM ].KizBase.Add( item );
		}

		/// <summary>
		/// Sends the whole act to the save procedure as one XML document. Any reading of that XML
		/// happens inside the procedure.
		/// </summary>
		public void Save(ACT_RETURN_TO_CIRCULATION entity)
		{
			var designXml = new XmlDocument();
			var xmlRoot = designXml.AddNode("XML");
			// The entity is written inside a ROW element under the XML root, and that nesting is
			// the shape sent as @XML_DATA.
			var xml = xmlRoot.AddNode("ROW");
			entity.ToXml(xml);

			using (var conn = new SqlConnection(_dataService.ConnectionString))
			using (var cmd = new SqlCommandEx("USP_ACT_RETURN_TO_CIRCULATION_SAVE", conn))
			{
				cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, designXml.InnerXml);
				cmd.CommandType = CommandType.StoredProcedure;
				conn.Open();
				cmd.ExecuteNonQuery();
			}

			return;
		}

		#endregion
	}
}
