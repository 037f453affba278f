/*
 * Draws label and price-tag templates onto a Graphics surface. The static constructor indexes the
 * public properties of BARCODE_GOODS by name, so template entities can refer to goods fields by
 * name. LoadTemplate reads a template from an XML file. Draw walks its entities in order, scales
 * each rectangle from percentages into the given margins, and draws a border, a barcode, a cached
 * image or formatted text taken from the goods object. The image cache is static and shared by all
 * calls, and this class only adds to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Класс отрисовщика шаблонов
    /// </summary>
    public class XmlFormatDrawer
    {
        /// <summary>
        /// Keys are property names; the default Hashtable comparison is case-sensitive, so template
        /// names must match the property names exactly.
        /// </summary>
        private static Hashtable _barcodeGoodsFieldInfo;
        /// <summary>
        /// Maps an image file path to the bitmap loaded from it.
        /// </summary>
        private static Hashtable _images;

        static XmlFormatDrawer()
        {
            _barcodeGoodsFieldInfo = new Hashtable();
            _images = new Hashtable();

            PropertyInfo[] fields = typeof(BARCODE_GOODS).GetProperties();
            if (fields == null || fields.Length == 0) return;
            foreach (PropertyInfo fieldInfo in fields)
            {
                // запоминаем свойство по его имени
                _barcodeGoodsFieldInfo.Add(fieldInfo.Name, fieldInfo);
            }
        }

        /// <summary>
        /// Загружает шаблон из xml-файла
        /// </summary>
        /// <param name="fileName">имя файла</param>
        /// <returns>шаблон</returns>
        public static Template LoadTemplate(string fileName)
        {
            // The result is null when the file does not exist or document.Load fails.
            Template template = null;
            if (File.Exists(fileName))
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(fileName);

                    template = new Template(); 
                    template.TemplateEntities = new List<TemplateEntity>();
                    // The //TemplateEntity query finds elements at any depth in document order,
                    // and that order becomes the drawing order.
                    foreach (XmlNode node in document.SelectNodes("//TemplateEntity"))
                    {
                        TemplateEntity templateEntity = new TemplateEntity();
                        templateEntity.Deserialize(node);
                        template.TemplateEntities.Add(templateEntity);
                    }
                }
                catch (Exception e)
                {
                    // The exception is discarded. A failure while reading entities returns the
                    // template with the entities read so far.
                    e.ToString();
                }
            }
            return template;
        }

        /// <summary>
        /// Отрисовщк
        /// </summary>
        /// <param name="g">графика</param>
        /// <param name="template">шаблон</param>
        /// <param name="goods">экземпляр, из которого будет браться информация</param>
        public static void Draw(Graphics g, Rectangle margins, Template template, BARCODE_GOODS goods)
        {
            // Nothing is drawn for a null or empty template.
            if (template == null || template.TemplateEntities == null || template.TemplateEntities.Count == 0)
                return;

            // One black brush and one pen serve all entities and are disposed when drawing ends.
            using (Brush brush = new SolidBrush(Color.Black))
            {
                using (Pen pen = new Pen(brush))
                {
                    foreach (TemplateEntity te in template.TemplateEntities)
                    {
                        Rectangle r = new Rectangle();
                        // Example: with margins X 10, Width 200 and entity X 25, the result is
                        // 25*200/100+10 = 60. Integer division truncates, so an entity width of 33
                        // in a 250-wide area gives 8250/100 = 82.
                        r.X = te.Rectangle.X * margins.Width / 100 + margins.X;
                        r.Y = te.Rectangle.Y * margins.Height / 100 + margins.Y;
                        r.Width = te.Rectangle.Width * margins.Width / 100;
                        r.Height = te.Rectangle.Height * margins.Height / 100;
                        if (te.Properties != null && te.Properties.Count == 1 && te.Properties[0] == "BORDER")
                        {
                            g.DrawRectangle(pen, r);
                        }
                        else if (te.Properties != null && te.Properties.Count == 1 && te.Properties[0] == "BARCODE")
                        {
                            var result = string.Empty;
                            // The barcode value comes from BarcodePrintType.BarcodePropertyName,
                            // not from the entity's own list. If that property is null, nothing is
                            // drawn for the entity.
                            var barcodeProperty = BarcodePrintType.BarcodePropertyName;
                            try
                            {
                                var encoder = new EAN13Encoder();
                                if (barcodeProperty != null)
                                {
                                    // A null property value makes ToString throw; the catch below
                                    // turns that into the wrapped exception.
                                    result = barcodeProperty.GetValue(goods, new object[] { }).ToString();

                                    if (result != null && result != string.Empty)
                                    {
                                        // при этом учитываем ширину и высоту штрихкода
                                        int width;
                                        int height;
                                        // The bar height passed to DrawBarcode is the computed
                                        // height minus the line height of the entity's font, and
                                        // that same font goes to DrawBarcode.
                                        encoder.GetBarcodeLineParams(r.Width, r.Height, out width, out height);
                                        encoder.DrawBarcode(result, width, height - te.Font.Height, g, r, te.Font);
                                    }
                                }
                            }
                            catch(Exception ex)
                            {
                                // The message has the goods name as {0}, the value read so far as
                                // {1} and the cause as {2}. Unlike text errors, this one leaves
                                // Draw, so the remaining entities are not drawn.
                                throw new Exception(String.Format("Ошибка, возможно не задан штрихкод {1} для {0}: {2}", 
                                                                  goods.GOODS_NAME, result, ex.Message));
                            }


                        }
                        else if (te.Properties != null && te.Properties.Count == 2 && te.Properties[0] == "IMAGE")
                        {
                            try
                            {
                                Image img = null;
                                // The Hashtable indexer returns null for a missing key, so this
                                // check also serves as the lookup.
                                if (_images[te.Properties[1]] != null)
                                {
                                    img = (Image)_images[te.Properties[1]];
                                }
                                else
                                {
                                    try
                                    {
                                        // A file that does not exist is neither drawn nor cached,
                                        // so every later call checks the disk again.
                                        if (File.Exists(te.Properties[1]))
                                        {
                                            img = new Bitmap(te.Properties[1]);
                                            if (img != null)
                                            {
                                                // The bitmap stays cached for the life of the
                                                // process, and a Bitmap created from a file keeps
                                                // that file locked while it lives.
                                                _images.Add(te.Properties[1], img);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.ErrorException(ex);
                                    }
                                }
                                if (img != null)
                                {
                                    //если изображение есть
                                    g.DrawImage(img, r);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Image errors outside the file loading above go to the caller and
                                // stop the drawing of the remaining entities.
                                throw ex;
                            }
                        }
                        else
                        {
                            try
                            {
                                StringFormat stringFormat = new StringFormat();
                                stringFormat.Alignment = te.StringAlignment;
                                String text = string.Empty;
                                // An entity with no property names prints its Format string as
                                // literal text.
                                if (te.Properties == null || te.Properties.Count == 0)
                                {
                                    text = te.Format;
                                }
                                else
                                {
                                    var properties = new List<object>();
                                    //Выбираем нужные свойства из карточки товара
                                    foreach (var p in te.Properties)
                                    {
                                        // Unknown names are skipped, so later values move up. With
                                        // names A, Unknown, B and Format "{0} {1}", A fills {0}
                                        // and B fills {1}.
                                        var fieldInfo = (PropertyInfo)_barcodeGoodsFieldInfo[p];
                                        if (fieldInfo == null)
                                            continue;
                                        var val = fieldInfo.GetValue(goods, new object[] { });
                                        var v = string.Empty;
                                        // A null property value becomes an empty string, not the
                                        // text "null".
                                        if (val != null)
                                        {
                                            v = val.ToString();
                                        }
                                        properties.Add(v);
                                    }
                                    // If no name was recognized, the text stays empty instead of
                                    // showing Format. Too few values for the placeholders makes
                                    // String.Format throw, and the error is logged below.
                                    if (properties.Count != 0)
                                    {
                                        //заполняем по формату
                                        object[] param = new object[properties.Count];
                                        properties.CopyTo(param);
                                        text = String.Format(te.Format, param);
                                        // Any result containing "Не определено" blanks the whole
                                        // entity, not just that one value.
                                        if (text.Contains("Не определено"))
                                        {
                                            text = string.Empty;
                                        }
                                    }
                                }
                                //выводим текст с заданным выравниванием
                                g.DrawString(text, te.Font, brush, r, stringFormat);
                            }
                            catch (Exception ex)
                            {
                                // Text errors are only logged; this entity is left undrawn and the
                                // loop goes on to the next one.
                                Logger.Error("Ошибка при формировании ценника/этикетки " + ex.Message);
                            }
                        }

                    }
                }
            }
        }
    }
}
