/*
 * Checks a stock item being added to a cheque against the defect settings and, when the item is
 * flagged, shows a large-print RTF warning through PoorVisionMessageBox. A second entry point
 * looks up defect details for a cheque item and shows them as a label/value card. Warn reads
 * GoodsDefectConfig on each call, so setting changes apply without recreating the object. Both
 * methods build their text with RTFBuilder inside a using block and show the dialog modally
 * against the given owner form.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.CommonEx.RTF;
using static ralraRex.BusinessObjects.SysOptionGoodsWarnDefect;
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Caching;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Notifications
{
	public class GoodsDefectWarner 
	{
		private const string goodsDefectCacheKey = "GoodsDefectCache";

		private const string goodsDefectWarnCaption = "Забракованный препарат в чеке";

		private const string labelWarning = "ВНИМАНИЕ!";

		private const string labelGoodsInfoTemplate = "Добавляемый препарат \"{0}\" {1} является забракованным. ";

		private const string labelSeriesTemplate = "(серия {0}) ";

		private const string labelAddingImpossible = "Добавление в чек невозможно!";

		private const string labelGoodsDefectInfoShortCut = "Подробную информацию можно получить из карточки забракованного препарата (Ctrl + B).";

		private const string goodsDefectInfoCaption = "Забракованный препарат";

		private const string labelGoodsName = "Наименование товара:";

		private const string labelProducer = "Производитель:";

		private const string labelSeries = "Серия:";

		private const string labelExclusionDate = "Дата исключения:";

		private const string labelDocNum = "Номер документа:";

		private const string labelLab = "Лаборатория:";

		private const string labelDescr = "Примечание:";

		private readonly CacheItemPolicy policy = new CacheItemPolicy();

		private readonly GOODS_BL bl = new GOODS_BL();

		/// <summary>
		/// Item2 is IsGoodsDefectValid when checking is enabled and false otherwise. Item1 is false
		/// for BlockCheque, true for WarnCheque, and null when checking is off, when the flag is
		/// false, or for any other demeanor. Example: with checking on, the flag true and
		/// BlockCheque set, the result is (false, true) and the dialog ends with the red refusal
		/// line.
		/// </summary>
		public Tuple<bool?, bool> Warn(STOCK_DETAIL currentStockDetail, IKeysInterceptorForm owner)
		{
			var retVal = new Tuple<bool?, bool>(null, false);
			if (GoodsDefectConfig.IsNeedCheck)
			{
				WarnGoodsDefectDemeanor warnGoodsDefectDemeanor = GoodsDefectConfig.WarnGoodsDefect.Value;
				bool isGoodsDefectValid = currentStockDetail.IsGoodsDefectValid;
				retVal = new Tuple<bool?, bool>(null, isGoodsDefectValid);
				// A false flag ends here with no dialog and returns (null, false).
				if (!isGoodsDefectValid)
				{
					return retVal;
				}
				using (RTFBuilder rTFBuilder = new RTFBuilder())
				{
					rTFBuilder.FontStyle(FontStyle.Bold).FontSize(32f).AppendLine("ВНИМАНИЕ!")
						.AppendLine(string.Empty)
						.AppendLine(string.Format("Добавляемый препарат \"{0}\" {1} является забракованным. ", currentStockDetail.GOODS_NAME, string.IsNullOrWhiteSpace(currentStockDetail.SERIES) ? string.Empty : string.Format("(серия {0}) ", currentStockDetail.SERIES)))
						.AppendLine(string.Empty);
					switch (warnGoodsDefectDemeanor)
					{
					case WarnGoodsDefectDemeanor.BlockCheque:
						retVal = new Tuple<bool?, bool>(false, true);
						rTFBuilder.FontStyle(FontStyle.Bold).ForeColor(Color.Red).Append("Добавление в чек невозможно!");
						break;
					case WarnGoodsDefectDemeanor.WarnCheque:
						rTFBuilder.Append("Подробную информацию можно получить из карточки забракованного препарата (Ctrl + B).");
						retVal = new Tuple<bool?, bool>(true, true);
						break;
					}
					// Shown for every demeanor once the flag is true, including ones the switch
					// does not handle; those get only the heading and the item line.
					PoorVisionMessageBox.Show(rTFBuilder.ToString(), "Забракованный препарат в чеке", owner);
				}
			}
			return retVal;
		}

		public void ShowGoodsDefectInfo(CHEQUE_ITEM item, IKeysInterceptorForm owner)
		{
			// Lookup is by goods ID and series number. Only the first returned record is shown,
			// and nothing is shown when the result is null or empty.
			var goods = bl.GetGoodsDefectInfo(item.ID_GOODS, item.SERIES_NUMBER);
			if(goods != null)
			{
				var goodsDefectInfo = goods.FirstOrDefault();
				if(goodsDefectInfo != null)
				{
					using (var rtf = new RTFBuilder())
					{
						// Each value follows a FontStyle(Bold) call placed after its label. Empty
						// manufacturer, document number, lab and note values become a single space
						// so their line is still written; the drug name and series are appended as
						// returned.
						rtf.AppendLine("Наименование товара:")
							.FontStyle(FontStyle.Bold)
							.AppendLine(goodsDefectInfo.DRUG_TXT).AppendLine("Производитель:")
							.FontStyle(FontStyle.Bold)
							.AppendLine(!string.IsNullOrEmpty(goodsDefectInfo.MNF_NM) ? goodsDefectInfo.MNF_NM : " ")
							.AppendLine("Серия:")
							.FontStyle(FontStyle.Bold)
							.AppendLine(goodsDefectInfo.SERIES_NR)
							.AppendLine("Дата исключения:")
							.FontStyle(FontStyle.Bold)
							.AppendLine(goodsDefectInfo.LETTER_DATE.ToString())
							.AppendLine("Номер документа:")
							.FontStyle(FontStyle.Bold)
							.AppendLine(!string.IsNullOrEmpty(goodsDefectInfo.LETTER_NR) ?goodsDefectInfo.LETTER_NR : " ")
							.AppendLine("Лаборатория:")
							.FontStyle(FontStyle.Bold)
							.AppendLine(!string.IsNullOrEmpty(goodsDefectInfo.LAB_NM) ? goodsDefectInfo.LAB_NM : " ")
							.AppendLine("Примечание:")
							.FontStyle(FontStyle.Bold)
							.AppendLine(!string.IsNullOrEmpty(goodsDefectInfo.SPEC_NM) ? goodsDefectInfo.SPEC_NM : " ");
						PoorVisionMessageBox.Show(rtf.ToString(), "Забракованный препарат", owner);
					}
				}
			}
		}
	}
}
