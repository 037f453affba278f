/*
 * Draws a Data Matrix symbol from a string into a given rectangle of a Graphics surface, using a
 * temporary DevExpress barcode control rendered to a bitmap. The string is first treated as Base64
 * binary data and falls back to plain text; a null, empty or whitespace string draws nothing.
 */
using System;
using System.Drawing;
using ralraRex.LabelPrinting.BusinessObjects;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraEditors;

namespace ralraRex.LabelPrinting.Client.Encoders
{
	public class DataMatrixEncoder : EANEncoderBase
	{
		public override void DrawBarcodeOnGraphics(String base64, int lineWidth, int lineLength, Graphics g, System.Drawing.Rectangle rect, Font font)
		{
            if(!string.IsNullOrWhiteSpace(base64))
	        {
                using (BarCodeControl barCodeControl = new BarCodeControl())
		        {
                    barCodeControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			        barCodeControl.Size = new Size(rect.Width, rect.Height);
                    barCodeControl.AutoModule = true;
			        DataMatrixGenerator barCodeGenerator = new DataMatrixGenerator();
			        barCodeControl.Symbology = barCodeGenerator;
                    barCodeControl.ShowText = false;


			        barCodeControl.BackColor = Color.White;
			        barCodeGenerator.MatrixSize = DataMatrixSize.MatrixAuto;		
			        // Binary compaction is used when the string decodes as Base64; if decoding
			        // throws, the catch switches to text compaction and encodes the raw string.
			        try
			        {
                        barCodeGenerator.CompactionMode = DataMatrixCompactionMode.Binary;
                        barCodeControl.BinaryData = Convert.FromBase64String(base64);
			        }
			        catch
			        {
				        barCodeGenerator.CompactionMode = DataMatrixCompactionMode.Text;
				        barCodeControl.Text = base64;
			        }

                    // The control is rendered at the rectangle's size and drawn without scaling,
                    // clipped to rect.
                    Size barCodeSize = barCodeControl.Size;
                    Bitmap barCodeImage = new Bitmap(barCodeSize.Width, barCodeControl.Size.Height);
					barCodeControl.DrawToBitmap(barCodeImage, new Rectangle(new Point(), barCodeControl.Size));
					g.DrawImageUnscaledAndClipped(barCodeImage, rect);
		        }
            }
		}
	}
}
