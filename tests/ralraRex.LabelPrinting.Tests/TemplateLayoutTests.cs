using System.Drawing;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.LabelPrinting.Client.Drawers;
using ralraRex.LabelPrinting.Client.Encoders;
using Xunit;

namespace ralraRex.LabelPrinting.Tests
{
	public class TemplateLayoutTests
	{
		// A designer template: the goods name over the top-left quarter, a frame over the
		// bottom-right quarter (positions and sizes in percent of the label's cell).
		private const string Xml =
			"<Template><SHOW_BORDER>0</SHOW_BORDER>" +
			"<TemplateEntity><FontName>Arial</FontName><FontSize>20</FontSize><Format>{0}</Format><StringAlignment>Left</StringAlignment>" +
			"<X>0</X><Y>0</Y><Width>50</Width><Height>50</Height><Properties><string>GOODS_NAME</string></Properties></TemplateEntity>" +
			"<TemplateEntity><StringAlignment>Left</StringAlignment><X>50</X><Y>50</Y><Width>50</Width><Height>50</Height><Properties><string>BORDER</string></Properties></TemplateEntity>" +
			"</Template>";

		private static bool Dark(Bitmap bmp, int x0, int y0, int x1, int y1)
		{
			for (int x = x0; x < x1; x++)
				for (int y = y0; y < y1; y++)
					if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
						return true;
			return false;
		}

		[Fact]
		public void LabelIsDrawnIntoItsCellByTheTemplate()
		{
			Template template = XmlFormatDrawer.GetTemplate(Xml);
			var item = new LABEL_PRINT_ITEM { GOODS_NAME = "ЖЖЖЖЖЖЖЖЖЖ" };
			using (var bmp = new Bitmap(400, 400))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				// The second cell of a two-by-two page: only its area is drawn on.
				new XmlFormatDrawer(typeof(LABEL_PRINT_ITEM)).Draw(g, new Rectangle(200, 0, 200, 200), template, item);

				Assert.True(Dark(bmp, 200, 0, 300, 100));   // the name
				Assert.True(Dark(bmp, 300, 150, 301, 151)); // the frame's left side
				Assert.False(Dark(bmp, 305, 105, 395, 195)); // inside the frame
				Assert.False(Dark(bmp, 0, 0, 200, 400));     // the first cell
				Assert.False(Dark(bmp, 200, 201, 400, 400)); // the cell below
			}
		}

		[Fact]
		public void Ean8LinesFitTheImageWidth()
		{
			int lineWidth, lineHeight;
			// 67 modules are drawn: two pixels each would need 134.
			new EAN8Encoder().GetBarcodeLineParams(120, 40, out lineWidth, out lineHeight);
			Assert.Equal(1, lineWidth);
		}
	}
}
