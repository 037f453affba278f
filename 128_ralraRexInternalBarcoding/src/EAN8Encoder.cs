/*
 * Draws EAN-8 barcodes into a new bitmap or onto a given Graphics with the digits underneath. All
 * eight digits become bar patterns: the first four take column 0 of the base class's pattern table
 * and the last four take column 2. They are drawn between "101" edge guards around a "01010"
 * centre guard through DrawSymbol. Unlike the EAN-13 encoder, drawing starts at position 0.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ralraRex.InternalBarcoding
{
	public class EAN8Encoder : EANEncoderBase
	{
		public EAN8Encoder()
		{
			this._barcodeBase = 8;
			// 11 + 8*7 = 67 here, the same module count that GetImageWidth uses.
			this._barCount = 11;
			//длина штрихкода
			this._barCount += this._barcodeBase * 7;
		}

		public override Image GenImage(int[] barcodeNumber, int lineWidth, int lineLength, int verticalRes, int horisontalRes)
		{
			// The width is the 67 modules plus one extra line width, which stays blank on the
			// right because drawing starts at position 0. Example: lineWidth 2 gives 136.
			Rectangle rect = new Rectangle(0, 0, this.GetImageWidth(lineWidth) + lineWidth, lineLength);

			SizeF zoom = new SizeF(1, 1);

			int hres = horisontalRes;

			int vres = verticalRes;

			Bitmap image = new Bitmap((int)(((decimal)rect.Width) * ((decimal)zoom.Width)), (int)(((decimal)rect.Height) * ((decimal)zoom.Height)));

			image.SetResolution(hres, vres);

			// The input must supply digits 0 to 7. Extra digits are not read, and a shorter array
			// throws IndexOutOfRangeException.
			string[] str = new string[this._barcodeBase];
			for (int i = 0; i < this._barcodeBase / 2; i++)
			{
				str[i] = this._aValueArr[barcodeNumber[i], 0];
			}
			for (int i = this._barcodeBase / 2; i < this._barcodeBase; i++)
			{
				str[i] = this._aValueArr[barcodeNumber[i], 2];
			}

			System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(image);
			int position = 0;
			Brush brush = new SolidBrush(System.Drawing.Color.Black);
			Brush brushW = new SolidBrush(System.Drawing.Color.White);
			Pen pen = new Pen(brush, lineWidth);

			gr.FillRectangle(brushW, rect);
			this.DrawSymbol("101", gr, ref position, pen, lineLength);

			for (int i = 0; i < this._barcodeBase / 2; i++)
			{
				// Digit bars are drawn at lineLength - lineLength/5; with lineLength 60 that is
				// 48, while the guards keep the full 60.
				this.DrawSymbol(str[i], gr, ref position, pen, lineLength - lineLength/5);
			}
			this.DrawSymbol("01010", gr, ref position, pen, lineLength);
			for (int i = this._barcodeBase / 2; i < this._barcodeBase; i++)
			{
				this.DrawSymbol(str[i], gr, ref position, pen, lineLength - lineLength / 5);
			}
			this.DrawSymbol("101", gr, ref position, pen, lineLength);

			brush.Dispose();
            brushW.Dispose();
			gr.Dispose();

			return image;
		}
		public override void DrawBarcodeOnGraphics(string barcodeStr, int lineWidth, int lineLength, Graphics g, Rectangle rect, Font font)
		{
			// задается минимальная ширина линии и высота штрихкода
			if (lineWidth < 1)
            {
                lineWidth = 1;
            }

			if (lineLength < 1)
            {
                lineLength = 1;
            }

			if ((barcodeStr == null) || (barcodeStr == string.Empty))
            {
                return;
            }

			// Each character is parsed on its own, so a non-digit character makes Convert.ToInt32
			// throw FormatException.
			int[] barcodeNumber = new int[barcodeStr.Length];
			for (int i = 0; i < barcodeStr.Length; i++)
			{
				barcodeNumber[i] = Convert.ToInt32(barcodeStr[i].ToString());
			}
			
			Rectangle txtr = new Rectangle(rect.X, rect.Y + rect.Height - font.Height, rect.Width, font.Height);
			// rect2 is centred: rect.Width 200 and lineWidth 2 give bars 134 wide starting
			// (200-134)/2 = 33 from rect.X. Only its X and Y reach DrawSymbol; bar height still
			// comes from lineLength.
			Rectangle rect2 = new Rectangle(rect.X + (rect.Width - lineWidth * this._barCount) / 2, rect.Y, rect.Width - (rect.Width - lineWidth * this._barCount), rect.Height - font.Height);

			string[] str = new string[this._barcodeBase];
			for (int i = 0; i < this._barcodeBase / 2; i++)
			{
				str[i] = this._aValueArr[barcodeNumber[i], 0];
			}
			for (int i = this._barcodeBase / 2; i < this._barcodeBase; i++)
			{
				str[i] = this._aValueArr[barcodeNumber[i], 2];
			}
			int position = 0;
			Brush brush = new SolidBrush(System.Drawing.Color.Black);
			Brush brushW = new SolidBrush(System.Drawing.Color.White);
			Pen pen = new Pen(brush, lineWidth);

			// The whole rect, text strip included, is painted white before the bars and text are
			// drawn.
			g.FillRectangle(brushW, rect);
			this.DrawSymbol("101", g, rect2, ref position, pen, lineLength);

			for (int i = 0; i < this._barcodeBase / 2; i++)
			{
				this.DrawSymbol(str[i], g, rect2, ref position, pen, lineLength - lineLength / 5);
			}
			this.DrawSymbol("01010", g, rect2, ref position, pen, lineLength);
			for (int i = this._barcodeBase / 2; i < this._barcodeBase; i++)
			{
				this.DrawSymbol(str[i], g, rect2, ref position, pen, lineLength - lineLength / 5);
			}
			this.DrawSymbol("101", g, rect2, ref position, pen, lineLength);

			System.Drawing.StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			// The text is the input string as given, centred in a strip one font height tall at
			// the bottom of rect.
			g.DrawString(barcodeStr, font, brush, txtr, format);

			brush.Dispose();
            brushW.Dispose();
		}

		protected override int GetImageWidth(int lineWidth)
		{
			//ширина штрихкода
			int width = 11;
			width += this._barcodeBase * 7;
			return width * lineWidth;
		}

		/// <summary>
		/// Example: imageWidth 180 gives 180 / 67 = 2 px per module.
		/// </summary>
		public override void GetBarcodeLineParams(int imageWidth, int imageHeight, out int lineWidth, out int lineHeight)
		{
			lineHeight = imageHeight;
			lineWidth = imageWidth / this._barCount;
		}
	}
}
