using System;
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
	/// <summary>
	/// Создание товара справочника по строке накладной тем же путём, что автосоздание в форме
	/// сопоставления (CustomGoodsConcur.AutoCreateGoods: товар с тем же наименованием берётся
	/// готовым, иначе создаётся новый с кодом поставщика), и связь строки с ним.
	/// </summary>
	internal static class GoodsCreator
	{
		public static void GenerateGoods(DigitalInvoiceItem2GoodsLink link, long idSupplier)
		{
			var supplier = (CONTRACTOR)new CONTRACTOR_BL().Load(idSupplier);
			var goodsLink = new DigitalInvoiceItemGoodsLink { InvoiceItem = link.DigitalInvoiceItem };
			CustomGoodsConcur.AutoCreateGoods(new List<DigitalInvoiceItemGoodsLink> { goodsLink }, supplier, DateTime.Today, null, null);
			if (ConcurGoods.IsNullOrEmpty(goodsLink.ConcuredGoods))
				throw new Exception(string.Format("Товар [{0}] не создан: нет права на автосоздание товаров", link.DIGoodsName));
			link.SetGoodsLink(goodsLink.ConcuredGoods.ID_GOODS);
		}
	}
}
