/*
 * Provides a base class for barcode encoders with check digit computation, digit parsing and
 * run-length bar drawing, plus an encoder that draws EAN-128 codes through DevExpress reporting.
 * Callers use DrawBarcode, which forwards to the overridable DrawBarcodeOnGraphics. The string
 * GenImage overloads parse digits and hand them to the int[] overload. GetCRC checks the input
 * length against _barcodeBase, so that field must hold the full code length, check digit included,
 * before Encode or GetCRC is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.BarCode;

namespace ralraRex.LabelPrinting.Client.Encoders
{
    public abstract class EANEncoderBase
    {
        /// <summary>
        /// Full code length including the check digit; GetCRC accepts exactly one digit fewer.
        /// </summary>
        protected int _barcodeBase;
        protected int _barCount;//длинна штрихкода в числах

        protected readonly string[,] _aValueArr;

        public EANEncoderBase()
        {
            this._aValueArr = new string[10, 3]{ 
                 {"0001101","0100111","1110010"},
				 {"0011001","0110011","1100110"},
				 {"0010011","0011011","1101100"},
				 {"0111101","0100001","1000010"},
				 {"0100011","0011101","1011100"},
				 {"0110001","0111001","1001110"},
				 {"0101111","0000101","1010000"},
				 {"0111011","0010001","1000100"},
				 {"0110111","0001001","1001000"},
				 {"0001011","0010111","1110100"}};
        }

        /// <summary>
        /// Draws relative to the origin by passing an empty rectangle.
        /// </summary>
        protected void DrawSymbol(string symb, Graphics g, ref int position, Pen pen, int lineLen)
        {
            DrawSymbol(symb, g, new Rectangle(0, 0, 0, 0), ref position, pen, lineLen);
        }

        /// <summary>
        /// Draws one pattern of '0' and '1' characters. Every character advances position by the
        /// pen width, and each run of consecutive '1's is filled as a single black rectangle
        /// lineLen high. For "0110" with pen width 2 from position 0, one bar is drawn at rect.X+2,
        /// 4 wide, and position ends at 8.
        /// </summary>
        protected void DrawSymbol(string symb, Graphics g, Rectangle rect, ref int position, Pen pen, int lineLen)
        {
            Rectangle bar = new Rectangle(0, 0, 0, lineLen);
            Brush lBrush = new SolidBrush(Color.Black);
            foreach (char ch in symb.ToCharArray())
            {
                if (ch == '1')
                {
                    if (bar.Width == 0)
                    {
                        bar.X = rect.X + position;
                        bar.Y = rect.Y ;
                    }
                    // The pen width is truncated to an int, so a width below 1 adds nothing.
                    bar.Width = bar.Width + (int)pen.Width;
                }
                else if (bar.Width != 0)
                {
                    g.FillRectangle(lBrush, bar);
                    bar.Width = 0;
                }
                position = position + (int)pen.Width;
            }
            // Fills a run of bars that reaches the end of the pattern.
            if (bar.Width != 0)
            {
                g.FillRectangle(lBrush, bar);

            }
            lBrush.Dispose();
        }

        /// <summary>
        /// Turns each character into one digit and appends the check digit, so with _barcodeBase
        /// 13, "400638133393" becomes 13 digits ending in 1. Any character that is not a digit
        /// makes Convert.ToInt32 throw, and a wrong length makes GetCRC throw.
        /// </summary>
        public int[] Encode(string codeStr)
        {
            if (codeStr == null || codeStr == string.Empty) throw new Exception("Строка для кодирования не может быть пустой");

            int[] resAr = new int[codeStr.Length];
            for (int i = 0; i < codeStr.Length; i++) 
                resAr[i] = Convert.ToInt32(codeStr[i].ToString());

            int[] resAr1 = new int[resAr.Length + 1];
            resAr.CopyTo(resAr1, 0);
            resAr1[resAr1.Length - 1] = GetCRC(resAr);

            return resAr1; 
        }

        public int GetCRC(string barcode)
        {
            if (barcode.Length != this._barcodeBase - 1)
            {
                throw new Exception("Неверная длинна штрихкода");
            }
            int[] barcodeNumber = new int[barcode.Length];
            for (int i = 0; i < barcode.Length; i++) barcodeNumber[i] = Convert.ToInt32(barcode[i].ToString());
            return GetCRC(barcodeNumber);
        }

        public int GetCRC(int[] barcodeNumber)
        {
            if (barcodeNumber.Length != this._barcodeBase - 1)
            {
                throw new Exception("Неверная длинна штрихкода");
            }
            int sumOdd = 0;
            int sumEven = 0;
            // Weights alternate 3 and 1 from the rightmost digit, so for EAN-13 even indexes (1st,
            // 3rd... digit) weigh 1 and odd indexes weigh 3.
            for (int index = (this._barcodeBase - 1) % 2; index < this._barcodeBase - 1; index += 2)
            {
                sumEven += barcodeNumber[index];
            }
            for (int index = this._barcodeBase % 2; index < this._barcodeBase - 1; index += 2)
            {
                sumOdd += barcodeNumber[index];
            }
            // Example with _barcodeBase 13 and digits 400638133393: the even indexes sum to 20 and
            // the odd indexes to 23, so sumRes is 89 and the result is 80 + 10 - 89 = 1.
            int sumRes = sumOdd * 3 + sumEven;
            // A sum already divisible by 10 gives 0 instead of 10.
            if (sumRes % 10 == 0) return 0;
            return (sumRes / 10) * 10 + 10 - sumRes;
        }

        /// <summary>
        /// Base defaults: image width 0, line size 1 by 1, no image and no drawing.
        /// </summary>
        protected virtual int GetImageWidth(int lineWidth)
        {
            return 0;
        }

        public virtual void GetBarcodeLineParams(int imageWidth, int imageHeight, out int lineWidth, out int lineHeight)
        {
            lineWidth = 1;
            lineHeight = 1;
        }

        public virtual Image GenImage(int[] barcodeNumber, int lineWidth, int lineLength, int verticalRes, int horisontalRes)
        {
            return null;
        }

        public virtual void DrawBarcodeOnGraphics(String barcode, int lineWidth, int lineLength, Graphics g, System.Drawing.Rectangle rect, Font font)
        {
        }

        /// <summary>
        /// Clamps line width and length to at least 1, returns null for a null or empty string, and
        /// parses each character as a digit before calling the int[] overload.
        /// </summary>
        public virtual Image GenImage(string barcodeStr, int lineWidth, int lineLength, int verticalRes, int horisontalRes)
        {
            if (lineWidth < 1) lineWidth = 1;
            if (lineLength < 1) lineLength = 1;

            if (barcodeStr == null || barcodeStr == string.Empty) return null;
            int[] barcodeNumber = new int[barcodeStr.Length];
            for (int index = 0; index < barcodeStr.Length; index++)
            {
                barcodeNumber[index] = Convert.ToInt32(barcodeStr[index].ToString());
            }
            return GenImage(barcodeNumber, lineWidth, lineLength, verticalRes, horisontalRes);
        }

        public virtual void DrawBarcode(string barcodeStr, int lineWidth, int lineLength, Graphics g, Rectangle rect, Font font)
        {
            DrawBarcodeOnGraphics(barcodeStr, lineWidth, lineLength, g, rect, font);
        }

        public virtual Image GenImage(string barcodeStr, int lineWidth, int lineLength)
        {
            // Passes 600 by 600 as the resolution arguments.
            return GenImage(barcodeStr, lineWidth, lineLength, 600, 600);
        }
    }

    public class EAN128Encoder : EANEncoderBase
    {
        /// <summary>
        /// Builds a throwaway report with one detail band holding one barcode control sized to
        /// rect, exports it as an EMF image into memory and draws that image unscaled, clipped to
        /// rect. A null, empty or whitespace string draws nothing.
        /// </summary>
        public override void DrawBarcodeOnGraphics(String barcodeStr, int lineWidth, int lineLength, Graphics g, System.Drawing.Rectangle rect, Font font)
        {
            if (!string.IsNullOrWhiteSpace(barcodeStr))
            {
                using (XtraReport report = new XtraReport())
                {
                    report.Bands.Add(new DetailBand());

                    XRBarCode barcode = new XRBarCode();
                    report.Bands[0].Controls.Add(barcode);
                    barcode.Size = new Size(rect.Width, rect.Height);
                    EAN128Generator sym = new EAN128Generator();
                    // The Code 128 character set is chosen automatically from the text.
                    sym.CharacterSet = Code128Charset.CharsetAuto;
                    sym.HumanReadableText = false;
                    barcode.Symbology = sym;
                    barcode.Text = barcodeStr;
                    barcode.Alignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                    barcode.AutoModule = true;
                    barcode.Font = font;
                    barcode.ShowText = true;
                    barcode.StylePriority.UseTextAlignment = false;
                    barcode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
                    barcode.Dpi = 100F;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        report.ExportToImage(ms, System.Drawing.Imaging.ImageFormat.Emf);
                        // The stream is rewound so that Image.FromStream reads from its start.
                        ms.Position = 0L;
                        Image img = Image.FromStream(ms);
                        g.DrawImageUnscaledAndClipped(img, rect);
                    }
                }
            }
        }
    }
}
