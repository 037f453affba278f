/*
 * Draws EAN-13 barcodes, either into a new bitmap or onto a given Graphics with the digits printed
 * underneath. Both paths turn the 13 digits into twelve 7-character bar patterns. The first digit
 * picks a row of _codeType whose entries choose, for each left-hand digit, a column of the base
 * class's pattern table, and the six right-hand digits always use column 2. The patterns are drawn
 * between "101" edge guards around a "01010" centre guard by DrawSymbol, which advances a shared
 * position by one line width per character.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ralraRex.InternalBarcoding
{
	public class EAN13Encoder : EANEncoderBase
	{
		/// <summary>
		/// Indexed [first digit, left position 0..5]; each value is the column of _aValueArr used
		/// for the digit at that position.
		/// </summary>
		protected readonly byte[,] _codeType = new byte[,] 
		{
			{0,0,0,0,0,0},
			{0,0,1,0,1,1},
			{0,0,1,1,0,1},
			{0,0,1,1,1,0},
			{0,1,0,0,1,1},
			{0,1,1,0,0,1},
			{0,1,1,1,0,0},
			{0,1,0,1,0,1},
			{0,1,0,1,1,0},
			{0,1,1,0,1,0}
		};

		public EAN13Encoder()
		{
			this._barcodeBase = 13;
			// _barCount is the total module count, 11 guard modules plus 12 digits of 7, which is
			// 95. GetBarcodeLineParams divides by it.
			this._barCount = 11;
			//длина штрихкода
			this._barCount += (this._barcodeBase - 1) * 7;
		}

		public override Image GenImage(int[] barcodeNumber, int lineWidth, int lineLength, int verticalRes, int horisontalRes)
		{
			// The bitmap is one line width wider than the 95 modules because drawing starts at
			// position lineWidth, which leaves a blank module on the left. Example: lineWidth 2
			// gives a width of 192.
			Rectangle rect = new Rectangle(0, 0, this.GetImageWidth(lineWidth) + lineWidth, lineLength);

			SizeF zoom = new SizeF(1, 1);

			int hres = horisontalRes;

			int vres = verticalRes;

			Bitmap image = new Bitmap((int)(((decimal)rect.Width) * ((decimal)zoom.Width)), (int)(((decimal)rect.Height) * ((decimal)zoom.Height)));

			image.SetResolution(hres, vres);


			string[] str = new string[this._barcodeBase - 1];
			int i;
			//штрих-кодируем первую цифру
			int k = 0;
			i = barcodeNumber[0];
			// The first digit is not drawn as bars; it only selects the row of _codeType, and
			// barcodeNumber[j + 1] is the digit encoded at left position j.
			for (int j = 0; j < this._barcodeBase / 2; j++)
			{
				k = this._codeType[i, j];
				str[j] = this._aValueArr[barcodeNumber[j + 1], k];
			}
			for (int j = this._barcodeBase / 2 + 1, j1 = this._barcodeBase / 2; j < this._barcodeBase; j++, j1++)
            {
                str[j1] = this._aValueArr[barcodeNumber[j], 2];
            }

			System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(image);
			int position = lineWidth;
			Brush brush = new SolidBrush(System.Drawing.Color.Black);
			Brush brushW = new SolidBrush(System.Drawing.Color.White);
			Pen pen =  new Pen(brush, lineWidth);

			gr.FillRectangle(brushW, rect);
			this.DrawSymbol("101", gr, ref position, pen, lineLength);

			for (int j = 0; j < this._barcodeBase / 2; j++)
			{
				// Digit bars are 4/5 of the guard height: lineLength 50 gives 40.
				this.DrawSymbol(str[j], gr, ref position, pen, lineLength - lineLength/5);
			}
			this.DrawSymbol("01010", gr, ref position, pen, lineLength);
			for (int j = this._barcodeBase / 2; j < this._barcodeBase - 1; j++)
			{
				this.DrawSymbol(str[j], gr, ref position, pen, lineLength - lineLength / 5);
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

			int[] barcodeNumber = new int[barcodeStr.Length];
			for (int n = 0; n < barcodeStr.Length; n++)
			{
				barcodeNumber[n] = Convert.ToInt32(barcodeStr[n].ToString());
			}

			Rectangle txtr = new Rectangle(rect.X, rect.Y + rect.Height - font.Height, rect.Width, font.Height);
			// rect2 centres the bars horizontally, and its height stops above the text strip. Only
			// its X and Y are used by DrawSymbol, while bar height comes from lineLength. Example:
			// rect.Width 300 and lineWidth 2 give bars 190 wide starting (300-190)/2 = 55 from
			// rect.X.
			Rectangle rect2 = new Rectangle(rect.X + (rect.Width - lineWidth * this._barCount) / 2, rect.Y, rect.Width - (rect.Width - lineWidth * this._barCount), rect.Height - font.Height);

			string[] str = new string[this._barcodeBase - 1];
			int i;
			//штрих-кодируем первую цифру
			int k = 0;
			i = barcodeNumber[0];
			for (int j = 0; j < this._barcodeBase / 2; j++)
			{
				k = this._codeType[i, j];
				str[j] = this._aValueArr[barcodeNumber[j + 1], k];
			}
			for (int j = this._barcodeBase / 2 + 1, j1 = this._barcodeBase / 2; j < this._barcodeBase; j++, j1++)
			{
				str[j1] = this._aValueArr[barcodeNumber[j], 2];
			}
			int position = lineWidth;
			Brush brush = new SolidBrush(System.Drawing.Color.Black);
			Brush brushW = new SolidBrush(System.Drawing.Color.White);
			Pen pen = new Pen(brush, lineWidth);

			g.FillRectangle(brushW, rect);
			this.DrawSymbol("101", g, rect2, ref position, pen, lineLength);

			for (int j = 0; j < this._barcodeBase / 2; j++)
			{
				this.DrawSymbol(str[j], g, rect2, ref position, pen, lineLength - lineLength / 5);
			}
			this.DrawSymbol("01010", g, rect2, ref position, pen, lineLength);
			for (int j = this._barcodeBase / 2; j < this._barcodeBase - 1; j++)
			{
				this.DrawSymbol(str[j], g, rect2, ref position, pen, lineLength - lineLength / 5);
			}
			this.DrawSymbol("101", g, rect2, ref position, pen, lineLength);

			System.Drawing.StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
            g.DrawString(barcodeStr, font, brush,txtr, format);
		    
			brush.Dispose();
		    brushW.Dispose();
			
		}

		protected override int GetImageWidth(int lineWidth)
		{
			//ширина штрихкода
			int width = 11;
			width += (_barcodeBase - 1) * 7;
			return width * lineWidth;
		}

		public override void GetBarcodeLineParams(int imageWidth, int imageHeight, out int lineWidth, out int lineHeight)
		{
			lineHeight = imageHeight;
			lineWidth = imageWidth / this._barCount;
		}
	}
}
