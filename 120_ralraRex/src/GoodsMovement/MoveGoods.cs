/*
 * Reads goods and lot details from a grid row and lets callers step through the grid's rows.
 * MoveGoods holds one row's values and cannot be changed once built. MoveGoodsController wraps a
 * grid controller and checks it before every call. When the grid controller is null or its plugin
 * form is disposed, the move methods do nothing and the query methods return null or false.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.Text;

namespace ralraRex.GoodsMovement
{
	public class MoveGoods
	{
		public MoveGoods(long idGoods, string name, string producer, Guid idLotGlobal, string lotName)
		{
			IdGoods = idGoods;
			Name = name;
			Producer = producer;
			IdLotGlobal = idLotGlobal;
			LotName = lotName;
		}

		public long IdGoods { get; private set; }
		public string Name { get; private set; }
		public string Producer { get; private set; }
		public Guid IdLotGlobal { get; private set; }
		public string LotName { get; private set; }	
	}

	public class MoveGoodsController
	{
		private readonly IGridController _gridController;

		public MoveGoodsController(IGridController gridController)
		{
			_gridController = gridController;
		}

		/// <summary>
		/// Returns without moving when the grid controller is null or its form is disposed, so a
		/// caller never reaches a grid that is gone.
		/// </summary>
		public void Next()
		{
			if (GridController.IsNullOrPluginFormDisposed(_gridController))
				return;
			_gridController.NextItem();
		}

		public void Prev()
		{
			if (GridController.IsNullOrPluginFormDisposed(_gridController))
				return;
			_gridController.PrevItem();
		}

		/// <summary>
		/// Returns null in two cases: the guard fails or no row is selected. Otherwise it copies
		/// five columns into a new MoveGoods; the GOODS column becomes Name.
		/// </summary>
		public MoveGoods Current()
		{
			if (GridController.IsNullOrPluginFormDisposed(_gridController))
				return null;
			var row = _gridController.SelectedRow();
			if (row == null)
				return null;
			return new MoveGoods(Utils.GetLong(row, "ID_GOODS"), Utils.GetString(row, "GOODS"), Utils.GetString(row, "PRODUCER"), Utils.GetGuid(row, "ID_LOT_GLOBAL"), Utils.GetString(row, "LOT_NAME"));
		}

		/// <summary>
		/// Returns false when the guard fails, so a loop that depends on HasNext stops on a
		/// disposed form instead of throwing.
		/// </summary>
		public bool HasNext()
		{
			if (GridController.IsNullOrPluginFormDisposed(_gridController))
				return false;
			return !_gridController.IsLastItem;
		}

		public bool HasPrev()
		{
			if (GridController.IsNullOrPluginFormDisposed(_gridController))
				return false;
			return !_gridController.IsFirstItem;
		}
	}
}
