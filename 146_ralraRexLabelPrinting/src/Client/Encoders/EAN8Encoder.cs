using System;
using System.Drawing;

namespace ralraRex.LabelPrinting.Client.Encoders
{
	/// <summary>
	/// Кодировщик штриход в EAN8
	/// </summary>
	public class EAN8Encoder : EANEncoderBase
	{
		/// <summary>
		/// The bar count is 11 guard modules (3 + 5 + 3) plus 7 modules per digit, giving
		/// 11 + 56 = 67, the number of modules actually drawn.
		/// </summary>
		public EAN8Encoder()
		{
			_barcodeBase = 8;
			_barCount = 11;
			// GetImageWidth uses all 8 digits (11 + 56 = 67). Centering and GetBarcodeLineParams
			// rely on _barCount, so the two counts must match.
			_barCount += _barcodeBase * 7;
		}

		/// <summary>
		/// barcodeNumber must hold at least 8 digits, each 0-9, or the table lookups throw. The
		/// bitmap is one lineWidth wider than the symbol.
		/// </summary>
		public override Image GenImage(int[] barcodeNumber, int lineWidth, int lineLength, int verticalRes, int horisontalRes)
		{
			Rectangle rect = new Rectangle(0, 0, GetImageWidth(lineWidth) + lineWidth, lineLength);
			int imageResolutionWidth = horisontalRes;
			int imageResolutionHeight = verticalRes;
			// Zoom must stay 1. Scaling the bitmap would make bars of equal module width come out
			// unequal.
			decimal zoom = 1; //приближение (должно быть 1 так как иначе будут различная ширина линиий)
			Bitmap bitmap = new Bitmap((int)((decimal)rect.Width * zoom), (int)((decimal)rect.Height * zoom));
			bitmap.SetResolution(imageResolutionWidth, imageResolutionHeight);

			//массив строк кодов цифр штрихкодов
			string[] lineSingleValueArr = new string[_barcodeBase];
			//расчет  
			for (int i = 0; i < _barcodeBase / 2; i++)
			{
				// The left half uses column 0 of the digit table and the right half column 2.
				// Digits in both halves have no parity choice.
				lineSingleValueArr[i] = _aValueArr[barcodeNumber[i], 0];
			}
			for (int i = _barcodeBase / 2; i < _barcodeBase; i++)
			{
				lineSingleValueArr[i] = _aValueArr[barcodeNumber[i], 2];
			}

			//графика для рисования изображения
			Graphics g = Graphics.FromImage(bitmap);
			
			// lineStart is advanced by DrawSymbol through ref, so the order of the calls below
			// sets the bar positions.
			int lineStart = 0;
			Brush blackBrush = new SolidBrush(Color.Black);
			Brush whiteBrush = new SolidBrush(Color.White);
			Pen pen = new Pen(blackBrush, lineWidth);
			
			g.FillRectangle(whiteBrush, rect);
			//левая заглушка
			DrawSymbol("101", g, ref lineStart, pen, lineLength);
			//первые 4 цифры
			for (int i = 0; i < _barcodeBase / 2; i++)
				DrawSymbol(lineSingleValueArr[i], g, ref lineStart, pen, lineLength - (lineLength / 5));
			//середина
			DrawSymbol("01010", g, ref lineStart, pen, lineLength);
			//вторые 4 цифры
			for (int i = _barcodeBase / 2; i < _barcodeBase; i++)
				DrawSymbol(lineSingleValueArr[i], g, ref lineStart, pen, lineLength - (lineLength / 5));
			//правая заглушка
			DrawSymbol("101", g, ref lineStart, pen, lineLength);
			// The pen is not disposed here. The bitmap is returned to the caller, who owns it.
			blackBrush.Dispose();
			whiteBrush.Dispose();
			g.Dispose();

			return bitmap;
		}

		public override void DrawBarcodeOnGraphics(string barcodeStr, int lineWidth, int lineLength, Graphics g, Rectangle rect, Font font)
		{
			// Widths and lengths below 1 are clamped to 1 so the drawing never works with a zero
			// or negative module.
			if (lineWidth < 1)
				lineWidth = 1;
			if (lineLength < 1)
				lineLength = 1;

			// An empty or null string draws nothing, and the background is left unpainted.
			if (barcodeStr == null || barcodeStr == String.Empty)
				return;

			int[] barcodeNumber = new int[barcodeStr.Length];
			// Each character must be a digit, or Convert.ToInt32 throws a FormatException.
			for (int i = 0; i < barcodeStr.Length; i++)
				barcodeNumber[i] = Convert.ToInt32(barcodeStr[i].ToString());

			//обходим случай когда линиии уже чем выделяется под изображение

			Rectangle rectText = new Rectangle(rect.X, rect.Y + rect.Height - font.Height, rect.Width, font.Height);
			// The image is centred horizontally. Its width reduces to lineWidth * _barCount, so
			// with a width of 2 it is 134. When the symbol is wider than rect, the X offset
			// becomes negative.
			Rectangle rectImage = new Rectangle(rect.X + ((rect.Width - (lineWidth * _barCount)) / 2), rect.Y,
				rect.Width - (rect.Width - (lineWidth * _barCount)), rect.Height - font.Height);
			//массив строк кодов цифр штрихкодов
			string[] lineSingleValueArr = new string[_barcodeBase];
			//расчет  
			for (int i = 0; i < _barcodeBase / 2; i++)
			{
				lineSingleValueArr[i] = _aValueArr[barcodeNumber[i], 0];
			}
			for (int i = _barcodeBase / 2; i < _barcodeBase; i++)
			{
				lineSingleValueArr[i] = _aValueArr[barcodeNumber[i], 2];
			}

			int lineStart = 0;
			Brush blackBrush = new SolidBrush(Color.Black);
			Brush whiteBrush = new SolidBrush(Color.White);
			Pen pen = new Pen(blackBrush, (float)lineWidth);

			// The whole rect, text band included, is painted white before the bars and text are
			// drawn.
			g.FillRectangle(whiteBrush, rect);
			//левая заглушка
			DrawSymbol("101", g, rectImage, ref lineStart, pen, lineLength);
			//первые 4 цифры
			for (int i = 0; i < _barcodeBase / 2; i++)
				DrawSymbol(lineSingleValueArr[i], g, rectImage, ref lineStart, pen, lineLength - (lineLength / 5));
			//середина
			DrawSymbol("01010", g, rectImage, ref lineStart, pen, lineLength);
			//вторые 4 цифры
			for (int i = _barcodeBase / 2; i < _barcodeBase; i++)
				DrawSymbol(lineSingleValueArr[i], g, rectImage, ref lineStart, pen, lineLength - (lineLength / 5));
			//правая заглушка
			DrawSymbol("101", g, rectImage, ref lineStart, pen, lineLength);

			StringFormat drawFormat = new StringFormat();
			drawFormat.Alignment = StringAlignment.Center;
			g.DrawString(barcodeStr, font, blackBrush, rectText, drawFormat);

			blackBrush.Dispose();
			whiteBrush.Dispose();
		}

		protected override int GetImageWidth(int lineWidth)
		{
			//обчный код
			int barCount = 11;
			barCount += _barcodeBase * 7;
			return barCount * lineWidth;
		}

		public override void GetBarcodeLineParams(int imageWidth, int imageHeight, out int lineWidth, out int lineHeight)
		{
			lineHeight = imageHeight;
			// Integer division: a 140-pixel image with _barCount 67 gives a line width of 2. A
			// result of 0 is later clamped to 1 when drawing.
			lineWidth = imageWidth / _barCount;
		}
	}
}
