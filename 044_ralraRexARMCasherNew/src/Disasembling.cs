/*
 * Runs lot disassembly for a stock record, found directly or by a reserved cheque item's lot in
 * the in-memory stocks cache. Services, robot-store lots and goods with no finer unit are rejected
 * with a message before the dialog opens. After the user confirms, the new lot is reloaded, capped
 * to the disassembled quantity and added to the stock cache. Every rejection or cancellation
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Caches.StocksCaches;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.MetaData.Core;
using ralraRex.StockRobot;

namespace ralraRex.ARMCasherNew
{
	/// <summary>
	///  Операция разукомплектации партии
	/// </summary>
	class Disasembling
	{
		/// <summary>
		/// Entry point for a cheque item: when the stocks cache exists and holds a lot with the
		/// item's global lot id, this delegates to the record overload and passes the item as the
		/// reserved one; otherwise it returns null.
		/// </summary>
		public static STOCK_DETAIL Process(CHEQUE_ITEM reservedChequeItem, DateTime docDate)
		{
			var memoryCacheManager = new MemoryCacheManager(System.Runtime.Caching.MemoryCache.Default);
			var cache = new StocksCache(memoryCacheManager).GetCache();

			if (cache != null)
			{
				// FirstOrDefault yields a default entry with a null Value when nothing matches,
				// which the next check relies on.
				var stockRecord = cache.FirstOrDefault(x => x.Value.ID_LOT_GLOBAL == reservedChequeItem.ID_LOT_GLOBAL);

				if (stockRecord.Value != null)
				{
					return Process(stockRecord.Value, docDate, reservedChequeItem);
				}
			}

			return null;
		}
		public static STOCK_DETAIL Process(STOCK_DETAIL stockRecord, DateTime docDate, CHEQUE_ITEM reservedChequeItem = null)
		{
			if (stockRecord == null)
			{
				return null;
			}

			// Упрощённая проверка на услугу
			if (stockRecord.ID_GOODS == 0)
			{
				UtilsArm.ShowMessageInformationOK("Услуга не может быть разукомплектована");

				return null;
			}

			// проверяем наличие в роботизированном складе
			if (RobotManager.Instance.IsStockRobot(stockRecord.ID_STORE))
			{
				UtilsArm.ShowMessageInformationOK("Товар находится на роботизированном складе и не может быть разукомплектован");

				return null;
			}

			ARMLogger.Trace("Разукомплектация: запрашиваем единицы измерения");

			var armScalingRatioBl = new ARM_SCALING_RATIO_BL();
			var baseScalingRatio = armScalingRatioBl.Load(stockRecord.ID_SCALING_RATIO);

			if (baseScalingRatio == null)
			{
				UtilsArm.ShowMessageInformationOK("Не удалось загрузить единицу измерения партии");

				return null;
			}

			ARMLogger.Trace("Разукомплектация: запрашиваем единицы измерения товара");

			var scalingRatios = armScalingRatioBl.List(stockRecord.ID_GOODS);

			if (scalingRatios.Count == 0)
			{
				UtilsArm.ShowMessageInformationOK("У товара нет активных единиц измерения");

				return null;
			}

			// Goods qualify only with a unit whose denominator exceeds the lot's. For example, a
			// lot denominator of 1 passes if a unit has denominator 10, but fails if every unit's
			// denominator is 1 or less.
			if (!scalingRatios.Exists(s => s.DENOMINATOR > baseScalingRatio.DENOMINATOR))
			{
				UtilsArm.ShowMessageInformationOK("У товара нет единиц измерения, на которые его можно разукомплектовать");

				return null;
			}

			var form = new FrmDisassemblingLot();

			form.InitForm(stockRecord, reservedChequeItem, docDate);

			if (form.ShowDialog() != DialogResult.OK)
			{
				return null;
			}

			ARMLogger.Trace("Разукомплектация: запуск синхронизации остатков");

			// Runs before the new lot is loaded by the id the dialog reports.
			DataSyncBL.Instance.SyncStockDetail(null);

			ARMLogger.Trace("Разукомплектация: загрузка созданной партии из БД");

			var stockDetailBl = new STOCK_DETAIL_BL();
			var stock = stockDetailBl.Load(form.IdNewLotGlobal, null, true);

			if (stock == null)
			{
				return null;
			}

			// The returned lot is reduced to exactly the disassembled quantity, and nothing is
			// returned if the database reports less accessible than that.
			if (stock.ACCESSIBLE < form.DisassembledQuantity)
			{
				return null;
			}

			stock.ACCESSIBLE = form.DisassembledQuantity;

			//Кеш остатков
			var cacheStockDetail = stockDetailBl.GetStockCache();

			lock (cacheStockDetail)
			{
				// An existing cache entry for the same lot is left untouched, and the lock covers
				// both the check and the add.
				if (!cacheStockDetail.ContainsKey(stock.ID_LOT_GLOBAL))
				{
					cacheStockDetail.Add(stock.ID_LOT_GLOBAL, stock);
				}
			}

			return stock;
		}
	}
}
