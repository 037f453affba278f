/*
 * Loads a print template from an XML file and draws it for one goods record onto a Graphics
 * surface. Draw frames the margins, scales each entity's percentage box into them and renders it
 * in one of three ways: as an EAN-13 barcode, as a cached image file, or as text built from named
 * BARCODE_GOODS properties. Both the property table and the image cache are static and shared by
 * all calls.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMDataExchanger.Barcode
{
	/// <summary>
	/// Печать ценников/этикеток по шаблону, на PC-принтре.
	/// </summary>
	public class XmlFormatDrawer
	{
		/// <summary>
		/// Maps each public property name of BARCODE_GOODS to its PropertyInfo; a name that is not
		/// in the table looks up as null.
		/// </summary>
		static Hashtable _barcodeGoodsFieldInfo = new Hashtable();
		/// <summary>
		/// Holds bitmaps keyed by file path; later Draw calls reuse them and they are never
		/// removed.
		/// </summary>
		private static Hashtable _images = new Hashtable();

		static XmlFormatDrawer()
		{
			PropertyInfo[] piArray = typeof(BARCODE_GOODS).GetProperties();

			if (piArray == null || piArray.Length == 0)
				return;

			foreach (PropertyInfo pi in piArray)
				_barcodeGoodsFieldInfo.Add(pi.Name, pi);
		}

		/// <summary>
		/// Загружает шаблон для печати.
		/// </summary>
		/// <param name="fileName">Имя файла шаблона</param>
		/// <returns></returns>
		public static Template LoadTemplate(string fileName)
		{
			// Null is returned when the file is missing or when loading throws, because the
			// exception is swallowed.
			Template retVal = null;

			if (System.IO.File.Exists(fileName))
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(fileName);

					retVal = new Template();
					retVal.TemplateEntities = new List<TemplateEntity>();

					TemplateEntity templateEntity;

					foreach (XmlNode node in doc.SelectNodes("//TemplateEntity"))
					{
						templateEntity = new TemplateEntity();
						templateEntity.Deserialize(node);
						retVal.TemplateEntities.Add(templateEntity);
					}
				}
				catch (Exception ex) { string foo = ex.ToString(); }
			}

			return retVal;
		}

		public static void Draw(Graphics g, Rectangle margins, Template template, BARCODE_GOODS goods)
		{
			// Nothing is drawn, not even the frame, for a missing or empty template.
			if (template == null || template.TemplateEntities == null || template.TemplateEntities.Count == 0)
				return;

			using (Brush brush = new SolidBrush(Color.Black))
			using (Pen pen = new Pen(brush))
			{

				g.DrawRectangle(pen, margins.X + 1, margins.Y + 1, margins.Width - 1, margins.Height - 2);

				foreach (TemplateEntity te in template.TemplateEntities)
				{
					Rectangle teRect = new Rectangle();

					// Scaling uses integers: with margins X=10 and Width=400 and entity X=25, the
					// box starts at 25*400/100+10 = 110, and fractions are truncated.
					teRect.X = te.Rectangle.X * margins.Width / 100 + margins.X;
					teRect.Y = te.Rectangle.Y * margins.Height / 100 + margins.Y;
					teRect.Width = te.Rectangle.Width * margins.Width / 100;
					teRect.Height = te.Rectangle.Height * margins.Height / 100;

					// The barcode is always encoded as EAN-13. Any failure here, including a null
					// BARCODE value, is rethrown with the goods name and stops the remaining
					// entities.
					if (te.Properties != null && te.Properties.Count == 1 && te.Properties[0] == "BARCODE")
					{
						string barcode = String.Empty;

						PropertyInfo piBarcode = typeof(BARCODE_GOODS).GetProperty("BARCODE");

						try
						{
							if (piBarcode != null)
							{
								EANEncoderBase encoder = new EAN13Encoder();

								barcode = piBarcode.GetValue(goods, null).ToString();
								if (barcode != null && barcode != String.Empty)
								{
									int x;
									int y;

									encoder.GetBarcodeLineParams(teRect.Width, teRect.Height, out x, out y);

									encoder.DrawBarcode(barcode, x, y - te.Font.Height, g, teRect, te.Font);
								}
							}
						}
						catch (Exception ex)
						{
							throw new Exception(String.Format("Ошибка, возможно не задан штрихкод {1} для {0}: {2}", goods.GOODS_NAME, barcode, ex.Message));
						}

						// A barcode entity never falls through to the text path.
						continue;
					}

					if (te.Properties != null && te.Properties.Count == 2 && te.Properties[0] == "IMAGE")
					{
						try
						{
							Image im = null;

							// A file that is missing or fails to load is not cached, so it is
							// tried again on every call and that entity draws nothing.
							if (_images[te.Properties[1]] != null)
							{
								im = (Image)_images[te.Properties[1]];
							}
							else
							{
								try
								{
									if (System.IO.File.Exists(te.Properties[1]))
									{
										im = new Bitmap(te.Properties[1]);
										if (im != null)
											_images.Add(te.Properties[1], im);
									}
								}
								catch (Exception ex)
								{
									ARMLogger.InfoException(ex);
								}

							}

							if (im != null)
							{
								g.DrawImage(im, teRect);
							}
						}
						catch (Exception ex)
						{
							throw ex;
						}
						continue;
					}


					try
					{
						StringFormat format = new StringFormat();
						format.Alignment = te.StringAlignment;

						string data = String.Empty;

						// With no properties, Format is drawn as literal text.
						if (te.Properties == null || te.Properties.Count == 0)
							data = te.Format;
						else
						{
							List<object> dataList = new List<object>();
							foreach (string prop in te.Properties)
							{
								PropertyInfo pi = (PropertyInfo)_barcodeGoodsFieldInfo[prop];
								// Unknown names are skipped, which shifts later placeholders: for
								// names A, X, B with X unknown, B fills {1}.
								if (pi == null)
									continue;

								object val = pi.GetValue(goods, null);

								string toAdd = String.Empty;

								if (val != null)
									toAdd = val.ToString();

								dataList.Add(toAdd);
							}

							if (dataList.Count != 0)
							{
								object[] dataArray = new object[dataList.Count];
								dataList.CopyTo(dataArray);

								data = String.Format(te.Format, dataArray);
								// Text that contains the marker Не определено (not defined) is
								// blanked entirely.
								if (data.Contains("Не определено"))
									data = String.Empty;

							}
						}

						g.DrawString(data, te.Font, brush, teRect, format);
					}
					catch (Exception ex)
					{
						// Errors in the text path, such as a Format with more placeholders than
						// values, are only logged, and drawing continues with the next entity.
						ARMLogger.InfoException(new Exception("Ошибка при формировании ценника/этикетки", ex));
					}
				}
			}
		}
	}
}
