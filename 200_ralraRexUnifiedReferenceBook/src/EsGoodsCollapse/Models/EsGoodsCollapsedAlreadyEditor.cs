/*
 * Paints a small icon for an EsGoodsCollapsedAlready value in a property grid.
 * GetPaintValueSupported returns true so the grid calls PaintValue, which maps the value to a
 * resource name (collapsed gives add, not collapsed gives remove, all or unknown gives refresh).
 * It then loads that bitmap, makes its default transparent color transparent and draws it
 * stretched into the given bounds.
 */
using System.Drawing.Design;
namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
	public class EsGoodsCollapsedAlreadyEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			EsGoodsCollapsedAlready esGoodsCollapsedAlreadyValue = (EsGoodsCollapsedAlready)e.Value;
			string image_name = string.Empty;
			switch (esGoodsCollapsedAlreadyValue)
			{
				case EsGoodsCollapsedAlready.WithCollapsed:
					image_name = "add";
					break;
				case EsGoodsCollapsedAlready.WithoutCollapsed:
					image_name = "remove";
					break;
				case EsGoodsCollapsedAlready.AllGoods:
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
