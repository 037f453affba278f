/*
 * Forwards supplier-code save and delete requests for a supplier and goods item to the
 * GOODS_CODE_BL business object. Each call fetches that object from BLProvider afresh. Each int
 * overload widens the code to long and calls the numeric overload of the business method, while
 * each string overload passes the code unchanged.
 */
using ralraRex.Common;
using ralraRex.Dictionary.Server;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
	internal static class SupplierCodesCreator
	{
		public static void DeleteSupplierCode(long idSupplier, long idGoods, int code)
		{
			GOODS_CODE_BL blGoodsCode = (GOODS_CODE_BL) BLProvider.Instance.GetBL(typeof(GOODS_CODE_BL));

			blGoodsCode.DeleteSupplierCode(idSupplier, idGoods, (long) code);
		}

		public static void DeleteSupplierCode(long idSupplier, long idGoods, string code)
		{
			GOODS_CODE_BL blGoodsCode = (GOODS_CODE_BL) BLProvider.Instance.GetBL(typeof(GOODS_CODE_BL));
			
			blGoodsCode.DeleteSupplierCode(idSupplier, idGoods, code);
		}


		public static void SaveSupplierCode(long idSupplier, long idGoods, int code)
		{
			GOODS_CODE_BL blGoodsCode = (GOODS_CODE_BL) BLProvider.Instance.GetBL(typeof(GOODS_CODE_BL));
			
			blGoodsCode.SaveSupplierCode(idSupplier, idGoods, (long) code);
		}

		public static void SaveSupplierCode(long idSupplier, long idGoods, string code)
		{
			GOODS_CODE_BL blGoodsCode = (GOODS_CODE_BL) BLProvider.Instance.GetBL(typeof(GOODS_CODE_BL));
			
			blGoodsCode.SaveSupplierCode(idSupplier, idGoods, code);
		}
		
	}
}
