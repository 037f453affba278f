/*
 * Loads label templates from XML and draws one goods object onto a Graphics surface according to
 * them. The constructor indexes the public properties of the goods type by name, and the static
 * loaders build a Template from a file or a string. Draw then walks the template entities and
 * scales each box from percentages into the target rectangle. From the entity's property list it
 * chooses plain text, a fixed label, an image, a linear barcode, a QR code or a DataMatrix code.
 * The helper methods read goods values by reflection through the shared name index and format them
 * with the entity's Format string, so Draw expects goods of the type passed to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.LabelPrinting.Client.Encoders;
using ralraRex.MetaData.Core;

namespace ralraRex.LabelPrinting.Client.Drawers
{
    /// <summary>
    /// Дровер, который может отформатировать и отрисовать строку с товаром
    /// </summary>
    public class XmlFormatDrawer
    {
        /// <summary>
        /// Словарь, который связывает текстовые свойства объекта Good и их названия в настройках BarcodePrintFormat
        /// </summary>
        private Hashtable _barcodeGoodsFieldInfo = new Hashtable();

        /// <summary>
        /// Словарь, который кеширует уже однажды загруженные картинки
        /// </summary>
        private Hashtable _images = new Hashtable();

        /// <summary>
        /// Every public property of t is indexed by its exact, case-sensitive name, and template
        /// property strings must match these names to pull values.
        /// </summary>
        public XmlFormatDrawer(Type t)
        {
            // Из переданного описателя типа получить множество элементов
            PropertyInfo[] props = t.GetProperties();

            if (props == null || props.Length == 0)
            {
                // A type without public properties leaves the index empty, so every later lookup
                // misses and entities that name properties draw empty text.
                return;
            }

            // По каждому элементу добавляем запись в таблицу
            foreach (PropertyInfo p in props)
            {
                // Hashtable.Add throws on a duplicate key, which happens if the type exposes two
                // public properties with the same name.
                _barcodeGoodsFieldInfo.Add(p.Name, p);
            }
        }

        /// <summary>
        /// Загрузка формата из файла
        /// </summary>
        /// <param name="fileName">Полное имя файла</param>
        /// <returns></returns>
        public static Template LoadTemplate(string fileName)
        {
            Template template = null;
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load throws on a missing file or malformed XML, and LoadTemplate does
            // not catch it.
            doc.Load(fileName);
            template = new Template();
            template.TemplateEntities = new List<TemplateEntity>();

            // SHOW_BORDER is read from the root element named Template, with true as the fallback.
            template.BORDER_SHOW = Utils.GetBool(doc["Template"], "SHOW_BORDER", true);

            // The // path selects TemplateEntity elements at any depth in document order, and that
            // order becomes the drawing order.
            foreach (XmlNode n in doc.SelectNodes("//TemplateEntity"))
            {
                var te = new TemplateEntity();
                te.Deserialize(n);
                template.TemplateEntities.Add(te);
            }

            return template;
        }


        #region GetTemplate (Методы для внешних использований)

        /// <summary>
        /// Getting template with error handling
        /// </summary>
        /// <param name="xmlText">XML undeserialized string with template</param>
        /// <param name="template">It will contain template after method execution</param>
        /// <returns>True - If everything OK, else False</returns>
        public static bool TryGetTemplate(string xmlText, out Template template)
        {
            // The out parameter is set first so that it is null whenever false is returned.
            template = null;
            try
            {
                template = GetTemplateInternal(xmlText);
                return true;
            }
            catch (Exception)
            {
                // Any failure, from bad XML to an unparsable Border value, is reported only as
                // false.
                return false;
            }
        }

        /// <summary>
        /// Getting template without error handling
        /// </summary>
        /// <param name="xmlText">XML undeserialized string with template</param>
        /// <returns>Template if we have it or null</returns>
        private static Template GetTemplateInternal(string xmlText)
        {
            // These are the same steps as LoadTemplate, but the XML is parsed from a string
            // instead of a file, and exceptions are left to the public callers.
            Template template;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlText);
            template = new Template();
            template.TemplateEntities = new List<TemplateEntity>();

            template.BORDER_SHOW = Utils.GetBool(doc["Template"], "SHOW_BORDER", true);

            foreach (XmlNode n in doc.SelectNodes("//TemplateEntity"))
            {
                var te = new TemplateEntity();
                te.Deserialize(n);
                template.TemplateEntities.Add(te);
            }

            return template;
        }

        /// <summary>
        /// Getting template with error handling
        /// </summary>
        /// <param name="xmlText">XML undeserialized string with template</param>
        /// <returns>Template if we have it or null</returns>
        public static Template GetTemplate(string xmlText)
        {
            try
            {
                return GetTemplateInternal(xmlText);
            }
            catch (Exception e)
            {
                e.ToString();
            }

            // This line is reached only when parsing failed; the exception text is discarded, so
            // callers see only null.
            return null;
        }

        #endregion

        /// <summary>
        /// Форматирование переданного объекта Good по переданному шаблону и его отрисовка на переданном объекте Graphics
        /// в границах переданного прямоугольника
        /// </summary>
        public void Draw(Graphics g, Rectangle margins, Template template, object goods)
        {
            // When the template has no entities nothing is drawn, not even the outer frame.
            if (template == null
                || template.TemplateEntities == null
                || !template.TemplateEntities.Any())
            {
                return;
            }

            // One black brush and one pen serve every entity and are disposed when drawing ends.
            using (Brush brush = new SolidBrush(Color.Black))
            using (Pen pen = new Pen(brush))
            {
                if (template.BORDER_SHOW)
                {
                    // DrawRectangle covers width plus one pixel, so this frame starts one pixel in
                    // from the top-left, ends on margins.Right and stops one pixel above
                    // margins.Bottom.
                    g.DrawRectangle(pen, margins.X + 1, margins.Y + 1, margins.Width - 1, margins.Height - 2);
                }

                foreach (TemplateEntity te in template.TemplateEntities)
                {
                    Rectangle rect = new Rectangle();
                    // Entity coordinates are percentages of margins, computed in integer
                    // arithmetic that truncates; with X = 10, margins.X = 20 and margins.Width =
                    // 350, rect.X = 10 * 350 / 100 + 20 = 55.
                    rect.X = te.Rectangle.X * margins.Width / 100 + margins.X;
                    rect.Y = te.Rectangle.Y * margins.Height / 100 + margins.Y;
                    rect.Width = te.Rectangle.Width * margins.Width / 100;
                    rect.Height = te.Rectangle.Height * margins.Height / 100;

                    // The Border frame is drawn before the content, so the content can paint over
                    // it.
                    if (te.Border == TemplateEntity.BorderStyleEnum.Solid)
                    {
                        g.DrawRectangle(pen, rect);
                    }

                    if (te.Properties != null && te.Properties.Any())
                    {
                        int proplen = te.Properties.Count;
                        // The first property string picks the mode, and the number of strings
                        // decides which modes are checked.
                        string mode = te.Properties[0];

                        // With one string, BORDER draws only a frame, LABEL prints Format as fixed
                        // text, and any other string is treated as a goods property name for
                        // DrawText.
                        if (proplen == 1)
                        {
                            if (mode == "BORDER")
                            {
                                g.DrawRectangle(pen, rect);
                            }
                            else if (mode == "LABEL")
                            {
                                StringFormat strFormat = new StringFormat();
                                strFormat.Alignment = te.StringAlignment;
                                g.DrawString(te.Format, te.Font, brush, rect, strFormat);
                            }
                            else
                            {
                                DrawText(g, rect, goods, te, brush);
                            }
                        }
                        else if (proplen == 2)
                        {
                            // The second string is a parameter: an image path for IMAGE, or a
                            // numeric flag for GOODS_CODE and KIZ_BARCODE.
                            string param1 = te.Properties[1];
                            if (mode == "IMAGE")
                            {
                                DrawImage(g, rect, te);
                            }
                            else if (mode == "GOODS_CODE")
                            {
                                // "0" gives false and plain text, while any non-zero number such
                                // as "1" gives the QR code; a non-numeric value throws
                                // FormatException, which Draw does not catch.
                                var pr = Convert.ToBoolean(Convert.ToInt16(param1));

                                if (pr)
                                {
                                    DrawQRcode(g, rect, goods, te, brush);
                                }
                                else
                                {
                                    DrawText(g, rect, goods, te, brush);
                                }
                            }
                            else if (mode == "KIZ_BARCODE")
                            {
                                var pr = Convert.ToBoolean(Convert.ToInt16(param1));

                                if (pr)
                                {
                                    DrawDataMatrixCode(g, rect, goods, te, brush);
                                }
                                else
                                {
                                    DrawText(g, rect, goods, te, brush);
                                }
                            }
                            else
                            {
                                // Unknown two-string modes fall back to DrawText, which looks up
                                // both strings as property names.
                                DrawText(g, rect, goods, te, brush);
                            }
                        }
                        else if (proplen == 3)
                        {
                            // With three strings, BARCODE draws bars only when the last string is
                            // Img and draws text otherwise; three-string modes other than BARCODE
                            // and IS_KIZ draw nothing.
                            string propName = te.Properties[2];
                            if (mode == "BARCODE") // штрих-код
                            {
                                if (propName == "Img")
                                {
                                    DrawBarcode(g, rect, goods, te);
                                }
                                else
                                {
                                    DrawText(g, rect, goods, te, brush);
                                }
                            }
                            else if (mode == "IS_KIZ")
                            {
                                // The goods property named IS_KIZ is read, and if the goods type
                                // has none, the entity draws nothing.
                                PropertyInfo prop = goods.GetType().GetProperty("IS_KIZ");
                                if (prop != null)
                                {
                                    var isKiz = Convert.ToBoolean(prop.GetValue(goods, null));
                                    // Properties[1] is used when the flag is true and
                                    // Properties[2] otherwise, inserted as {0} into Format; with
                                    // Format "KIZ: {0}" and strings [IS_KIZ, yes, no], a true flag
                                    // prints "KIZ: yes".
                                    string format = string.Format(te.Format, isKiz ? te.Properties[1] : propName);
                                        
                                    StringFormat strFormat = new StringFormat();
                                    strFormat.Alignment = te.StringAlignment;
                                    g.DrawString(format, te.Font, brush, rect, strFormat);
                                }
                            }
                        }
                        else
                        {
                            // Four or more strings always go to DrawText as a list of property
                            // names.
                            DrawText(g, rect, goods, te, brush);
                        }
                    }
                    else
                    {
                        // Without property strings, DrawText prints Format as it stands.
                        DrawText(g, rect, goods, te, brush);
                    }
                }
            }
        }

        /// <summary>
        /// Выводит текст
        /// </summary>
        private void DrawText(Graphics g, Rectangle margins, object goods, TemplateEntity te, Brush brush)
        {
            try
            {
                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = te.StringAlignment;
                string str = string.Empty;
                // With no property names, Format is printed literally without string.Format, so
                // any braces appear as written.
                if (te.Properties == null || !te.Properties.Any())
                {
                    str = te.Format;
                }
                else
                {
                    var lstProperty = new List<object>();
                    int i = 0;

                    foreach (string pn in te.Properties)
                    {
                        // Names missing from the index are skipped, so placeholders shift; with
                        // [Name, Missing, Price] only two values are collected and {1} receives
                        // Price.
                        PropertyInfo gpi = (PropertyInfo)_barcodeGoodsFieldInfo[pn];
                        i++;
                        if (gpi != null)
                        {
                            object value = gpi.GetValue(goods, new object[] { });
                            // A null value becomes an empty string, and other values pass through
                            // PreFormatValue, which may turn them into text.
                            lstProperty.Add(value == null ? string.Empty : PreFormatValue(value));
                        }
                    }

                    // Numbers
                    // 1. "{0:n0}"
                    // 2. "{0:n2}"

                    // DateTime
                    // 1. "{0:d}",Short date pattern
                    // 2. "{0:D}" Long date pattern
                    // 3. "{0:f}" Full date/time pattern (short time)
                    // 4. "{0:F}" Full date/time pattern (long time)
                    // 5. "{0:g}" General date/time pattern (short time)
                    // 6. "{0:G}" General date/time pattern (long time)
                    // 7. "{0:t}" Short time pattern
                    // 8. "{0:T}" Long time pattern

                    if (lstProperty.Count != 0)
                    {
                        // If at least one value was found, the values become the arguments of
                        // Format; if none were found, str stays empty and an empty string is
                        // drawn.
                        var par = new object[lstProperty.Count];
                        lstProperty.CopyTo(par);
                        str = string.Format(te.Format, par);
                    }
                }
                // DrawString wraps the text inside the rectangle; any error, including a Format
                // with more placeholders than values, is logged and this entity is skipped.
                g.DrawString(str, te.Font, brush, margins, strFormat);

            }
            catch (Exception e)
            {
                Logger.Error("Ошибка при формировании ценника/этикетки " + e.Message);
            }

        }

        /// <summary>
        /// Форматирует параметры.
        /// </summary>
        /// <param name="value">Параметры</param>
        /// <returns></returns>
        private object PreFormatValue(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // DBNull is treated like null and gives an empty string.
            if (value == DBNull.Value)
            {
                return string.Empty;
            }

            if (value is bool)
            {
                // Booleans print as the Russian words for no and yes.
                return (bool)value == false ? "Нет" : "Да";
            }

            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                // Dates at or beyond the SQL Server datetime limits print empty, so
                // DateTime.MinValue shows as blank; dates inside the range are returned unchanged
                // for Format to render.
                if (d <= SqlDateTime.MinValue.Value ||
                    d >= SqlDateTime.MaxValue.Value)
                {
                    return string.Empty;
                }
            }

            return value;

        }

        /// <summary>
        /// Выводит картинку
        /// </summary>
        /// <param name="g"></param>
        /// <param name="margins"></param>
        /// <param name="te"></param>
        private void DrawImage(Graphics g, Rectangle margins, TemplateEntity te)
        {
            try
            {
                Image image = null;
                // Properties[1] is both the image file path and the cache key, so each file is
                // loaded once per drawer instance and kept for the drawer's lifetime.
                if (_images[te.Properties[1]] != null)
                {
                    image = (Image)_images[te.Properties[1]];
                }
                else
                {
                    try
                    {
                        // A missing file is not cached, so it is checked again on every draw, and
                        // nothing is drawn for it.
                        if (File.Exists(te.Properties[1]))
                        {
                            image = new Bitmap(te.Properties[1]);
                            if (image != null)
                            {
                                _images.Add(te.Properties[1], image);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A load failure is logged and the entity is left empty rather than
                        // stopping the label.
                        Logger.ErrorException(ex);
                    }
                }

                if (image != null)
                {
                    // The image is stretched to fill the entity rectangle, whatever its aspect
                    // ratio.
                    g.DrawImage(image, margins);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Выводит штрих-код
        /// </summary>
        /// <param name="g"></param>
        /// <param name="margins"></param>
        /// <param name="goods"></param>
        /// <param name="te"></param>
        private void DrawBarcode(Graphics g, Rectangle margins, object goods, TemplateEntity te)
        {
            string barcodeStr = string.Empty;
            try
            {
                // The value comes from the goods property named by Properties[0], the same string
                // that selected BARCODE mode in Draw, so the goods type needs a property with that
                // name.
                PropertyInfo gpi = (PropertyInfo)_barcodeGoodsFieldInfo[te.Properties[0]];
                if (gpi != null)
                {
                    object value = gpi.GetValue(goods, new object[] { });
                    barcodeStr = value == null ? string.Empty : value.ToString();
                }

                // An empty or missing value draws nothing, not even a caption.
                if (!string.IsNullOrEmpty(barcodeStr))
                {
                    BarcodeType? barcodeType = null;
                    var barcodeItem = goods as IBarcodeItem;
                    if (barcodeItem != null)
                        barcodeType = barcodeItem.BarcodeType;

                    EANEncoderBase encoder;
                    // Goods that are not IBarcodeItem, or whose type is External or Internal, get
                    // an EAN encoder chosen by digit count; any other BarcodeType uses EAN128
                    // whatever the length.
                    if (barcodeType == null || (barcodeType != null && (barcodeType == BarcodeType.External || barcodeType == BarcodeType.Internal)))
                    {
                        // Eight digits select EAN-8 and thirteen select EAN-13; any other length,
                        // such as a 12-digit value, throws and ends in the wrapped exception
                        // below.
                        switch (barcodeStr.Length)
                        {
                            case 8:
                                encoder = new EAN8Encoder();
                                break;
                            case 13:
                                encoder = new EAN13Encoder();
                                break;
                            default:
                                throw new Exception(string.Format("Неверная длина ШК: [{0}]", barcodeStr));
                        }
                    }
                    else
                    {
                        encoder = new EAN128Encoder();
                    }

                    int lineWidth, lineHight;
                    // The encoder derives the line width from the rectangle; for EAN13Encoder it
                    // is width / 95 modules, so a 300-pixel box gives 3-pixel lines.
                    encoder.GetBarcodeLineParams(margins.Width, margins.Height, out lineWidth, out lineHight);
                    // The bar height is reduced by one font line so that the caption fits below
                    // the bars.
                    encoder.DrawBarcode(barcodeStr, lineWidth, lineHight - te.Font.Height, g, margins, te.Font);
                }
            }
            catch (Exception e)
            {
                // Each failure is rethrown with the goods text and the barcode value, and Draw
                // does not catch it, so the remaining entities of the label are not drawn.
                throw new Exception(string.Format("Ошибка, неверный штрихкод [{1}] для {0}:\r\n{2}", goods.ToString(), barcodeStr, e.Message));
            }
        }

        /// <summary>
        /// Отрисовка QR кода.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="margins"></param>
        /// <param name="goods"></param>
        /// <param name="te"></param>
        /// <param name="brush"></param>
        private void DrawQRcode(Graphics g, Rectangle margins, object goods, TemplateEntity te, Brush brush)
        {
            try
            {
                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = te.StringAlignment;
                string str = string.Empty;

                // Values are looked up as in DrawText; with [GOODS_CODE, 1] the value of a goods
                // property named GOODS_CODE is formatted by Format, and "1" yields a value only if
                // the type has a property with that name.
                var lstProperty = new List<object>();
                int i = 0;

                foreach (string pn in te.Properties)
                {
                    PropertyInfo gpi = (PropertyInfo)_barcodeGoodsFieldInfo[pn];
                    i++;
                    if (gpi != null)
                    {
                        object value = gpi.GetValue(goods, new object[] { });
                        lstProperty.Add(value == null ? string.Empty : PreFormatValue(value));
                    }
                }

                // Numbers
                // 1. "{0:n0}"
                // 2. "{0:n2}"

                // DateTime
                // 1. "{0:d}",Short date pattern
                // 2. "{0:D}" Long date pattern
                // 3. "{0:f}" Full date/time pattern (short time)
                // 4. "{0:F}" Full date/time pattern (long time)
                // 5. "{0:g}" General date/time pattern (short time)
                // 6. "{0:G}" General date/time pattern (long time)
                // 7. "{0:t}" Short time pattern
                // 8. "{0:T}" Long time pattern

                if (lstProperty.Any())
                {
                    var par = new object[lstProperty.Count];
                    lstProperty.CopyTo(par);
                    str = string.Format(te.Format, par);
                }

                // The formatted text is drawn first, and then the code is drawn over the same
                // rectangle.
                g.DrawString(str, te.Font, brush, margins, strFormat);

                var encoder = new QREncoder();

                int lineWidth, lineHight;
                encoder.GetBarcodeLineParams(margins.Width, margins.Height, out lineWidth, out lineHight);
                // The formatted text is also the encoded content; if it is empty or whitespace,
                // QREncoder returns without drawing.
                encoder.DrawBarcode(str, lineWidth, lineHight - te.Font.Height, g, margins, te.Font);

            }
            catch(Exception e)
            {
                // Errors are logged rather than rethrown, unlike in DrawBarcode, so drawing
                // continues with the next entity.
                Logger.Error("Ошибка при формировании ценника/этикетки " + e.Message);
            }
        }

        /// <summary>
        /// Отрисовка DataMatrix кода.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="margins"></param>
        /// <param name="goods"></param>
        /// <param name="te"></param>
        /// <param name="brush"></param>
        private void DrawDataMatrixCode(Graphics g, Rectangle margins, object goods, TemplateEntity te, Brush brush)
        {
            try
            {
                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = te.StringAlignment;
                string str = string.Empty;

                var lstProperty = new List<object>();
                int i = 0;

                // Values come from goods properties named by the strings in Properties, as in
                // DrawQRcode; with [KIZ_BARCODE, 1] that is a property named KIZ_BARCODE.
                foreach (string pn in te.Properties)
                {
                    PropertyInfo gpi = (PropertyInfo)_barcodeGoodsFieldInfo[pn];
                    i++;
                    if (gpi != null)
                    {
                        object value = gpi.GetValue(goods, new object[] { });
                        lstProperty.Add(value == null ? string.Empty : PreFormatValue(value));
                    }
                }

                // Numbers
                // 1. "{0:n0}"
                // 2. "{0:n2}"

                // DateTime
                // 1. "{0:d}",Short date pattern
                // 2. "{0:D}" Long date pattern
                // 3. "{0:f}" Full date/time pattern (short time)
                // 4. "{0:F}" Full date/time pattern (long time)
                // 5. "{0:g}" General date/time pattern (short time)
                // 6. "{0:G}" General date/time pattern (long time)
                // 7. "{0:t}" Short time pattern
                // 8. "{0:T}" Long time pattern

                if (lstProperty.Any())
                {
                    var par = new object[lstProperty.Count];
                    lstProperty.CopyTo(par);
                    str = string.Format(te.Format, par);
                }

                // As in DrawQRcode, the text is drawn before the DataMatrix encoder draws into the
                // same rectangle, using the formatted text as its content.
                g.DrawString(str, te.Font, brush, margins, strFormat);

                var encoder = new DataMatrixEncoder();

                int lineWidth, lineHight;
                encoder.GetBarcodeLineParams(margins.Width, margins.Height, out lineWidth, out lineHight);
                encoder.DrawBarcode(str, lineWidth, lineHight - te.Font.Height, g, margins, te.Font);

            }
            catch(Exception e)
            {
                // The error is logged and swallowed, so a failed code does not stop the rest of
                // the label.
                Logger.Error("Ошибка при формировании ценника/этикетки " + e.Message);
            }
        }
    }
}
