/*
 * Serves as the shared base for the EAN encoders. It holds the digit pattern table, turns strings
 * of '0' and '1' into filled rectangles, and computes the check digit. Derived classes set
 * _barcodeBase and _barCount in their constructors and override GenImage(int[]),
 * DrawBarcodeOnGraphics, GetImageWidth and GetBarcodeLineParams; the base versions return null, 0
 * or 1, or do nothing. GenImage(string) clamps its sizes before calling the override, and
 * DrawBarcode forwards unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ralraRex.InternalBarcoding
{
	public abstract class EANEncoderBase
	{
		protected int _barcodeBase;
		protected int _barCount;
		/// <summary>
		/// Rows are indexed by digit and columns by the index the derived encoders pick (0, 1 or
		/// 2). Each entry holds seven characters, one per module.
		/// </summary>
		protected readonly string[,] _aValueArr = new string[,]
		{
			{ "0001101", "0100111", "1110010" },
			{ "0011001", "0110011", "1100110" },
			{ "0010011", "0011011", "1101100" },
			{ "0111101", "0100001", "1000010" },
			{ "0100011", "0011101", "1011100" },
			{ "0110001", "0111001", "1001110" },
			{ "0101111", "0000101", "1010000" },
			{ "0111011", "0010001", "1000100" },
			{ "0110111", "0001001", "1001000" },
			{ "0001011", "0010111", "1110100" }
		};

		public EANEncoderBase()
		{

		}

		protected void DrawSymbol(string symb,
			System.Drawing.Graphics g, ref int position, Pen pen, int lineLen)
		{
			this.DrawSymbol(symb, g, new Rectangle(0, 0, 0, 0), ref position, pen, lineLen);
		}

		/// <summary>
		/// Walks the pattern one character per pen width, advancing position for every character.
		/// Runs of consecutive '1's are merged into one black rectangle at rect.X + position,
		/// filled when a '0' or the end is reached. Example: "0110" from position 10 with pen width
		/// 2 fills X 12 with width 4 and leaves position at 18. Only the pen's width is used, not
		/// its colour.
		/// </summary>
		protected void DrawSymbol(string symb,
			System.Drawing.Graphics g, Rectangle rect, ref int position, Pen pen, int lineLen)
		{
			Rectangle rectangle = new Rectangle(0, 0, 0, lineLen);
			Brush brush = new SolidBrush(System.Drawing.Color.Black);

			foreach (char ch in symb)
			{
				if (ch == '1')
				{
					if (rectangle.Width == 0)
					{
						rectangle.X = rect.X + position; rectangle.Y = rect.Y; 
					}
					rectangle.Width += (int)pen.Width;
				}
				else if (rectangle.Width != 0)
				{
					g.FillRectangle(brush, rectangle);
					rectangle.Width = 0;
				}
				position = position + (int)pen.Width;
			}

			if (rectangle.Width != 0)
			{
				g.FillRectangle(brush, rectangle);
			}
			brush.Dispose();
		}

		public int[] Encode(string codeStr)
		{
			if ((codeStr == null) || (codeStr == string.Empty))
            {
                throw new Exception("Строка для кодирования не может быть пустой");
            }
            
            int[] barcodeNumber = new int[codeStr.Length];
			for (int i = 0; i < codeStr.Length; i++)
            {
                barcodeNumber[i] = Convert.ToInt32(codeStr[i].ToString());
            }

			// Returns the digits followed by the check digit, so a 12-digit EAN-13 input gives 13
			// ints. Any other input length throws in GetCRC.
			int[] objects = new int[barcodeNumber.Length + 1];
			barcodeNumber.CopyTo(objects, 0);
			objects[objects.Length - 1] = this.GetCRC(barcodeNumber);
			
			return objects;
		}

		public int GetCRC(string barcode)
		{
			if (barcode.Length != this._barcodeBase - 1)
            {
                throw new Exception("Неверная длинна штрихкода");
            }

			int[] objects = new int[barcode.Length];
			for (int i = 0; i < barcode.Length; i++)
			{
				objects[i] = Convert.ToInt32(barcode[i].ToString());
			}
            return this.GetCRC(objects);
		}

		/// <summary>
		/// Weights alternate 3 and 1 from the rightmost digit, so for EAN-13 even indexes weigh 1
		/// and odd indexes weigh 3. Example EAN-13 "400638133393": odd-index
		/// sum 0+6+8+3+3+3 = 23, even-index sum 4+0+3+1+3+9 = 20, total 89, check 1.
		/// </summary>
		public int GetCRC(int[] barcodeNumber)
		{
			if (barcodeNumber.Length != this._barcodeBase - 1)
            {
                throw new Exception("Неверная длинна штрихкода");
            }

			int repeat = 0;
			int nonRepeat = 0;

			// For EAN-8 the start indexes flip: (8-1)%2 = 1 and 8%2 = 0, so indexes 0, 2, 4 and 6
			// are weighted by 3.
			for (int i = (this._barcodeBase - 1) % 2; i < this._barcodeBase - 1; i += 2)
            {
                nonRepeat += barcodeNumber[i];
            }
			for (int i = this._barcodeBase % 2; i < this._barcodeBase - 1; i += 2)
            {
                repeat += barcodeNumber[i];
            }
			
			int sumRep = repeat * 3 + nonRepeat;
            //сумма кратна 10 - контрольная цифра 0
			if (sumRep % 10 == 0)
            {
                return 0;
            }
            //иначе дополняем до ближайшего кратного 10
			return ((int)(sumRep / 10)) * 10 + 10 - sumRep;
		}

		protected virtual int GetImageWidth(int lineWidth)
		{
			return 0;
		}

		#region public 
		public virtual void GetBarcodeLineParams(int imageWidth, int imageHeight, out int lineWidth, out int lineHeight)
		{
			lineWidth = 1;
			lineHeight = 1;
		}
		public virtual Image GenImage(int[] barcodeNumber, int lineWidth, int lineLength, int verticalRes, int horisontalRes)
		{
			return null;
		}
		public virtual void DrawBarcodeOnGraphics(string barcode, int lineWidth, int lineLength, Graphics g, Rectangle rect, Font font) 
		{ 
		}

		/// <summary>
		/// Unlike Encode, this adds no check digit, so the string must already hold every digit to
		/// draw. Widths and lengths below 1 are raised to 1, and a null or empty string returns
		/// null.
		/// </summary>
		public virtual Image GenImage(string barcodeStr, int lineWidth, int lineLength, int verticalRes, int horisontalRes)
		{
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
                return null;
            }
            
			int[] barcodeNumber = new int[barcodeStr.Length];
			for (int i = 0; i < barcodeStr.Length; i++)
			{
				barcodeNumber[i] = Convert.ToInt32(barcodeStr[i].ToString());
			}

			return this.GenImage(barcodeNumber, lineWidth, lineLength, verticalRes, horisontalRes);
		}

		public virtual void DrawBarcode(string barcodeStr, int lineWidth, int lineLength, Graphics g, Rectangle rect, Font font)
		{
            this.DrawBarcodeOnGraphics(barcodeStr, lineWidth, lineLength, g, rect, font);
		}

        public virtual Image GenImage(string barcodeStr, int lineWidth, int lineLength)
		{
			// Both resolutions default to 600 dpi.
			return GenImage(barcodeStr, lineWidth, lineLength, 600, 600);
		}

        #endregion
	}
}
