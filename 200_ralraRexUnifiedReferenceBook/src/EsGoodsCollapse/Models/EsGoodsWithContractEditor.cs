/*
 * Paints a small icon for an EsGoodsWithContract value in a property grid. Because
 * GetPaintValueSupported returns true, PaintValue is called and maps the value to a resource name:
 * only with contract gives add, only without gives remove, and all or unknown gives refresh. It
 * then loads that bitmap, applies transparency and draws it into the given bounds.
 */
using System.Drawing.Design;
namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
	public class EsGoodsWithContractEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			EsGoodsWithContract esGoodsWithContractValue = (EsGoodsWithContract)e.Value;
			string image_name = string.Empty;
			switch (esGoodsWithContractValue)
			{
				case EsGoodsWithContract.OnlyGoodsWithOutContract:
					image_name = "remove";
					break;
				case EsGoodsWithContract.OnlyGoodsWithContract:
					image_name = "add";
					break;
				case EsGoodsWithContract.AllGoods:
					image_name = "refresh";
					break;
				default:
					image_name = "refresh"; //没有状态
					break;
			}
			System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)global::ralraRex.UnifiedReferenceBook.Properties.Resources.ResourceManager.GetObject(image_name);
			System.Drawing.Rectangle rect = e.Bounds;
			bmp.MakeTransparent();
			e.Graphics.DrawImage(bmp, rect);
		}
	}
}
