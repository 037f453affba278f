/*
 * A dictionary selector for scaling ratios. On each value change it loads the matching
 * SCALING_RATIO row by ID, with the name built by a database function, and exposes the result
 * through ScalingRatio. The loaded name also replaces the text of the chosen item.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx.Controls;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.Controls
{
	/// <summary>
	/// Выбор коэффициента соразмерности, с возможностью отображения наименования
	/// </summary>
	class ScalingRatioSelect : MetaPluginDictionarySelectControl
	{
		private const string _query =
		    @"select ID_UNIT, ID = ID_SCALING_RATIO, NAME = dbo.fn_scale_name(ID_SCALING_RATIO),NUMERATOR, DENOMINATOR from SCALING_RATIO where ID_SCALING_RATIO = @id";

		private ScalingRatio scalingRatio;

		public override string PluginMnemocode
		{
			get { return "SCALING_RATIO"; }
		}

		public ScalingRatio ScalingRatio
		{
			get
			{
				return scalingRatio;
			}
		}

		protected override bool OnCancelValueChanging(DataRowItem value)
		{
			// The new ratio is assigned before base runs, so it is already set meanwhile. A true
			// result from base puts the previous ratio back.
			var prev = scalingRatio;
			scalingRatio = Load(value);
			var result = base.OnCancelValueChanging(value);
			if (result)
				scalingRatio = prev;
			return result;
		}

		private ScalingRatio Load(DataRowItem value)
		{
			// A null value or zero ID yields null without querying.
			if (value == null || value.Id == 0)
				return null;

			var sql = new SqlParameter[]
			{
				CustomDataService.CreateSqlParameter("@id", SqlDbType.BigInt, value.Id)
			};

			var loader = CustomDataService.ExecText(_query, sql)
				.AsCustomDataServiceReader<GenericCollectionDataLoader<ScalingRatio>>();
			List<ScalingRatio> coll = loader.Collection;

			// Zero rows or more than one row give null, leaving the item's text unchanged.
			if (coll.Count != 1)
				return null;

			var result = coll[0];
			// The item's text is overwritten with the name loaded from the database.
			value.Text = result.Name;

			return result;
		}
	}
}
