/*
 * Paints an icon for an EsStates value in a property grid. PaintValue maps Ok to add, Bad to
 * remove, Risk to risk and any other value to refresh. It then loads that resource bitmap, applies
 * transparency and draws it into the cell bounds.
 */
using System.Drawing.Design;
namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
	public class EsStatesEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			EsStates esStatesValue = (EsStates)e.Value;
			string image_name = string.Empty;
			switch (esStatesValue)
			{
				case EsStates.Ok:
					image_name = "add";
					break;
				case EsStates.Bad:
					image_name = "remove";
					break;
				case EsStates.Risk:
					image_name = "risk";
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
