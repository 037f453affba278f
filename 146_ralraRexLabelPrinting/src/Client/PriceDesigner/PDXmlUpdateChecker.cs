/*
 * Rewrites a label template XML file in place, replacing outdated identifiers with current ones.
 * The constructor that takes a file name fills in the replacement list. IsForUpdate reports
 * whether any replacement applies, and Update backs the file up to "<name>.old", applies the
 * replacements and saves. Both methods split the list by tag, then walk each non-comment child of
 * Template/TemplateEntities, matching Properties children and the FontStyle node
 * case-insensitively against OldID. The parameterless constructor leaves the list null, so
 * ListForUpdate must be set before either method runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    //класс для разовой проверки указанного в классе списка элементов у прайсинфо
    //подлежащих замене на актуальные значения
    public class PDXmlUpdateChecker
    {
        #region private members
        
        private String _fileName; //имя файла
        private List<ElementsForUpdate> _listForUpdate; //список элементов подлежащих замене
        #endregion
        #region public methods
        
        public List<ElementsForUpdate> ListForUpdate
        {
            get { return _listForUpdate; }
            set { _listForUpdate = value; }
        }
        public String FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public PDXmlUpdateChecker()
        {
        }
        public PDXmlUpdateChecker(String fileName)
        {
            FileName = fileName;
            // INTERNAL_BARCODE and EXTERNAL_BARCODE both become BARCODE. The barcode kind then
            // goes into a separate value that Update writes right after it, followed by the view
            // value.
            _listForUpdate = new List<ElementsForUpdate>()
            {
                new ElementsForUpdate("RUB","RUBS",ElementsForUpdate.Tags.Properties),
                new ElementsForUpdate("KOP","KOPS",ElementsForUpdate.Tags.Properties),
                new ElementsForUpdate("UNIT_NAME","SCALING_RATIO",ElementsForUpdate.Tags.Properties),
                new ElementsForUpdate("COUNTRY","COUNTRY_NAME",ElementsForUpdate.Tags.Properties),
                new ElementsForUpdate("DOCUMENT_NAME","INVOICE_NUM",ElementsForUpdate.Tags.Properties),
                new ElementsForUpdate("STORE_NAME","DRUGSTORE_NAME",ElementsForUpdate.Tags.Properties),
                new ElementsForUpdate("INTERNAL_BARCODE","BARCODE",ElementsForUpdate.Tags.Properties),
                new ElementsForUpdate("EXTERNAL_BARCODE","BARCODE",ElementsForUpdate.Tags.Properties),
                new ElementsForUpdate("Normal","Regular",ElementsForUpdate.Tags.FontStyle)
                
            };
        }
        public void Update()
        {
            // The copy overwrites any earlier .old file. File.Copy throws if FileName does not
            // exist, because this method, unlike IsForUpdate, does not check first.
            File.Copy(FileName, String.Format("{0}.old", FileName), true); //резервное копирование для истории
            //Считываем содержимое файла
            string xmlStr = File.ReadAllText(FileName, System.Text.Encoding.GetEncoding(1251));
            //Создаем объект - документ
            XmlDocument xmlDocument = new XmlDocument();
            XmlDocument resXmlDocument = new XmlDocument();
            //Загружаем в В объект - документ файл с xml данными документа
            xmlDocument.LoadXml(xmlStr);
            //Разделяем список элементов
            List<ElementsForUpdate> _tagFontStyleList = new List<ElementsForUpdate>();
            List<ElementsForUpdate> _propertiesList = new List<ElementsForUpdate>();
            // A rule tagged None falls to the default branch and lands in neither list.
            foreach (ElementsForUpdate item in _listForUpdate)
            {
                switch (item.Tag)
                {
                    case ElementsForUpdate.Tags.Properties: //список - для секций Properties
                        _propertiesList.Add(item);
                        break;
                    case ElementsForUpdate.Tags.FontStyle: //список - для секций FontStyle
                        _tagFontStyleList.Add(item);
                        break;
                    default:
                        break;
                }
            }
            //перебираем узлы Entities
            foreach (XmlNode Entity in xmlDocument["Template"]["TemplateEntities"].ChildNodes)
            {
                // Comment nodes among the entities are skipped. Template and TemplateEntities must
                // both exist, or the foreach above throws on a null node.
                if (Entity is XmlComment) continue; //если област, то переходим к следующей итерации
                // Holds the positions of the non-comment children of Properties. Barcode handling
                // then addresses values by logical order while comment nodes stay where they are.
                List<int> indexList = new List<int>();
                //перебираем POperties
                if (_propertiesList.Count > 0)
                {
                    if (IsNodeExists(Entity, "Properties"))
                    {
                        if (Entity["Properties"].ChildNodes.Count > 0)
                        {
                            for (int i = 0; i < Entity["Properties"].ChildNodes.Count; i++)
                            {
                                XmlNode item = Entity["Properties"].ChildNodes[i];
                                if (item is XmlComment) continue;
                                indexList.Add(i);
                            }
                        }
                        if (indexList.Count > 0)
                        {
                            // indexList grows while this loop runs. The loop therefore also visits
                            // the positions appended for barcode settings, and values shifted
                            // toward the end are still compared.
                            for (int j = 0; j < indexList.Count; j++)
                            {
                                XmlNode item = Entity["Properties"].ChildNodes.Item(indexList[j]);
                                if (item is XmlComment) continue; //если област, то переходим к следующей итерации
                                foreach (ElementsForUpdate eItem in _propertiesList)
                                {
                                    // After a rename, the loop keeps comparing the new text
                                    // against the remaining rules in list order.
                                    if (item.InnerText.ToUpper() == eItem.OldID.ToUpper())
                                    {
                                        item.InnerText = eItem.NewID;
                                        // Turns one barcode value into three consecutive values:
                                        // BARCODE, its type and its view. Two nodes are appended,
                                        // each copying the current last value, and then the values
                                        // after the barcode shift two places toward the end.
                                        // Example: [A, INTERNAL_BARCODE, B] with j=1 becomes [A,
                                        // BARCODE, B, B, B] after the appends. The shift copies
                                        // position 2 to 4 and position 1 to 3. Then position 2
                                        // becomes Internal and position 3 becomes Num, which gives
                                        // [A, BARCODE, Internal, Num, B].
                                        if (eItem.OldID.ToUpper() == "INTERNAL_BARCODE" || eItem.OldID.ToUpper() == "EXTERNAL_BARCODE")
                                        {
                                            // The index recorded next is Count - 1, which treats
                                            // the newly added node as the last child.
                                            ralraRex.MetaData.Core.Utils.AddNode(Entity["Properties"], "string",
                                                Entity["Properties"].ChildNodes.Item(Entity["Properties"].ChildNodes.Count - 1).InnerText);
                                            indexList.Add(Entity["Properties"].ChildNodes.Count - 1);

                                            ralraRex.MetaData.Core.Utils.AddNode(Entity["Properties"], "string",
                                                Entity["Properties"].ChildNodes.Item(Entity["Properties"].ChildNodes.Count - 1).InnerText);
                                            indexList.Add(Entity["Properties"].ChildNodes.Count - 1);

                                            // The shift runs backwards from the end, so each value
                                            // is copied before it can be overwritten. A lone
                                            // [INTERNAL_BARCODE] at j=0 only copies position 0
                                            // into position 2 and ends as [BARCODE, Internal,
                                            // Img].
                                            if ((j + 2) < indexList.Count)
                                            {
                                                for (Int32 k = indexList.Count - 1; k > (j + 1); k--)
                                                {
                                                    Entity["Properties"].ChildNodes.Item(indexList[k]).InnerText =
                                                        Entity["Properties"].ChildNodes.Item(indexList[k - 2]).InnerText;
                                                }
                                            }
                                            //штрих-код
                                            Entity["Properties"].ChildNodes.Item(indexList[j + 1]).InnerText =
                                                eItem.OldID.ToUpper() == "EXTERNAL_BARCODE" ? SpaceBarcodeElement.BarcodeTypeEnum.External.ToString() :
                                                eItem.OldID.ToUpper() == "NOPRINT_BARCODE" ? SpaceBarcodeElement.BarcodeTypeEnum.NoPrint.ToString() :
                                                            SpaceBarcodeElement.BarcodeTypeEnum.Internal.ToString();
                                            // The view is Num when the section holds other values
                                            // besides the barcode and its two settings, otherwise
                                            // Img.
                                            Entity["Properties"].ChildNodes.Item(indexList[j + 2]).InnerText =
                                                indexList.Count > 3 ? 
                                                    SpaceBarcodeElement.BarcodeViewEnum.Num.ToString() : 
                                                    SpaceBarcodeElement.BarcodeViewEnum.Img.ToString();
                                            // The message appears once for every barcode found in
                                            // a section that holds other values. It shows in the
                                            // middle of the scan, before the file is saved.
                                            if (indexList.Count > 3)
                                            {
                                                MessageBox.Show(String.Format("Штрих-код может быть НЕединственным в секции только в численном представлении.{0}Представление штрих-кода установлено в \"Число\"", Environment.NewLine), "Внимание!!!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //перебираем FontStyle
                if (_tagFontStyleList.Count > 0)
                {
                    // GetString is read again for each rule. The first matching rule rewrites
                    // FontStyle, and later rules compare against the new text.
                    if (IsNodeExists(Entity, "FontStyle"))
                    {
                        foreach (ElementsForUpdate eItem in _tagFontStyleList)
                        {
                            String fontStyle = ralraRex.MetaData.Core.Utils.GetString(Entity, "FontStyle").ToUpper();
                            if (String.IsNullOrEmpty(fontStyle) || fontStyle != eItem.OldID.ToUpper()) continue;
                            Entity["FontStyle"].InnerText = eItem.NewID;
                        }
                    }
                }

            }
            // Only the modified in-memory document is written back. The untouched original
            // survives in the .old copy.
            xmlDocument.Save(FileName);
        }
        //проверка доступности операции обновления
        public bool IsForUpdate()
        {
            // A missing file returns false instead of throwing. The scan below mirrors Update but
            // stops at the first value Update would change.
            if (!File.Exists(FileName)) return false;
            //Считываем содержимое файла
            string xmlStr = File.ReadAllText(FileName, System.Text.Encoding.GetEncoding(1251));
            //Создаем объект - документ
            XmlDocument xmlDocument = new XmlDocument();
            //Загружаем в В объект - документ файл с xml данными документа
            xmlDocument.LoadXml(xmlStr);
            //Разделяем список элементов
            List<ElementsForUpdate> _tagFontStyleList = new List<ElementsForUpdate>();
            List<ElementsForUpdate> _propertiesList = new List<ElementsForUpdate>();
            foreach (ElementsForUpdate item in _listForUpdate)
            {
                switch (item.Tag)
                {
                    case ElementsForUpdate.Tags.Properties: //список - для секций Properties
                        _propertiesList.Add(item);
                        break;
                    case ElementsForUpdate.Tags.FontStyle: //список - для секций FontStyle
                        _tagFontStyleList.Add(item);
                        break;
                    default:
                        break;
                }
            }
            //перебираем узлы Entities
            foreach (XmlNode Entity in xmlDocument["Template"]["TemplateEntities"].ChildNodes)
            {
                if (Entity is XmlComment) continue;
                //перебираем POperties
                if (_propertiesList.Count > 0)
                {
                    if (IsNodeExists(Entity, "Properties"))
                    {
                        // Nothing is modified here, so a plain foreach is enough and no index list
                        // is needed.
                        foreach (XmlNode item in Entity["Properties"].ChildNodes)
                        {
                            if (item is XmlComment) continue;
                            foreach (ElementsForUpdate eItem in _propertiesList)
                            {
                                if (item.InnerText.ToUpper() == eItem.OldID.ToUpper())
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                //перебираем FontStyle
                if (_tagFontStyleList.Count > 0)
                {
                    if (IsNodeExists(Entity, "FontStyle"))
                    {
                        foreach (ElementsForUpdate eItem in _tagFontStyleList)
                        {
                            String fontStyle = ralraRex.MetaData.Core.Utils.GetString(Entity, "FontStyle").ToUpper();
                            if (String.IsNullOrEmpty(fontStyle) || fontStyle != eItem.OldID.ToUpper()) continue;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        #region private methods
      
        /// <summary>
        /// Checks direct children only, with an exact, case-sensitive name match. It guards the
        /// Entity["..."] indexers, which return null when the child is missing.
        /// </summary>
        private bool IsNodeExists(XmlNode parentNode, String name)
        {
            foreach (XmlNode cNode in parentNode)
            {
                if (cNode.Name == name) return true;
            }
            return false;
        }
        #endregion
    }
}
