/*
 * Holds one label print action: a name, a template file path, which quantity to use, a barcode
 * kind and a layout kind. Enum settings are stored typed. The upper-case string properties parse
 * them leniently with a fallback value, and the underscore properties give typed access. ToXml
 * writes the settings as child nodes, Clone copies every field including the id, and
 * GetTemplateFilePath resolves the template to an existing file.
 */
using System;
using System.Xml;
using ralraRex.LabelPrinting.Client;
using ralraRex.MetaData.Core;
using System.IO;
using System.Reflection;

namespace ralraRex.LabelPrinting.BusinessObjects
{
    public class LABEL_PRINT_ACT : ICloneable
    {
        /// <summary>
        /// Each new instance gets a fresh id; Clone and the setter carry an existing one over.
        /// </summary>
        private Guid id_label_print_act = Guid.NewGuid();
        private String name = String.Empty;
        private String template;
        private ActionUseQuantity usingQuantity = ActionUseQuantity.Label;
        public BarcodeType barcodeType;
        /// <summary>
        /// The parameterless constructor leaves this at the enum's default value. Only the other
        /// constructor or LAYOUT_TYPE can set it, because _LayoutType has no setter.
        /// </summary>
        private LayoutManagerType layoutType;

        public LABEL_PRINT_ACT()
        {

        }

        public LABEL_PRINT_ACT(LayoutManagerType type)
        {
            layoutType = type;
        }

        public String NAME
        {
            get { return name; }
            set { name = value; }
        }

        public Guid ID_LABEL_PRINT_ACT
        {
            get { return id_label_print_act; }
            set { id_label_print_act = value; }
        }

        public String TEMPLATE
        {
            get { return template; }
            set { template = value; }
        }

        /// <summary>
        /// Resolves a template path in two tries: first the value as given, then its bare file name
        /// beside the executing assembly. For example, if "templates\t.xml" does not exist,
        /// outputPath becomes the assembly folder plus "t.xml", and the result is whether that file
        /// exists. Null or empty input, or a path ending in a separator (which has an empty file
        /// name), returns false with outputPath still equal to the input.
        /// </summary>
        public static Boolean GetTemplateFilePath(String inputPath, out String outputPath)
        {
            outputPath = inputPath;
            if (String.IsNullOrEmpty(outputPath))
            {
                return false;
            }
            // 1. Значение является полным путем
            if (File.Exists(outputPath))
            {
                return true;
            }

            String filename = Path.GetFileName(outputPath);
            if (String.IsNullOrEmpty(filename))
            {
                return false;
            }
            String assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            outputPath = Path.Combine(assemblyPath, filename);
            return File.Exists(outputPath);
        }

        public Boolean GetTemplateFilePath(out String filePath)
        {
            return GetTemplateFilePath(TEMPLATE, out filePath);
        }

        public String USING_QUANTITY
        {
            get
            {
                return usingQuantity.ToString();
            }
            set
            {
                // Parsing ignores case and, as Enum.Parse does, also accepts numeric strings.
                // Null, empty or unknown text is caught and becomes Label instead of an error.
                try
                {
                    usingQuantity = (ActionUseQuantity)Enum.Parse(typeof(ActionUseQuantity), value, true);
                }
                catch
                {
                    usingQuantity = ActionUseQuantity.Label;
                }
            }
        }

        public String BARCODE_TYPE
        {
            get
            {
                return barcodeType.ToString();
            }
            set
            {
                // Same lenient parse. Anything unparseable becomes NotUsed, the one value ToXml
                // leaves out.
                try
                {
                    barcodeType = (BarcodeType)Enum.Parse(typeof(BarcodeType), value, true);
                }
                catch
                {
                    barcodeType = BarcodeType.NotUsed;
                }
            }
        }

        public ActionUseQuantity _UsingQuantity
        {
            get { return usingQuantity; }
            set { usingQuantity = value; }
        }

        public BarcodeType _BarcodeType
        {
            get { return barcodeType; }
            set { barcodeType = value; }
        }

        public String LAYOUT_TYPE
        {
            get
            {
                return layoutType.ToString();
            }
            set
            {
                // Unlike the other string setters, this parse is case-sensitive, so a name with
                // the wrong letter case falls back to TemplateXml just like unknown text.
                try
                {
                    layoutType = (LayoutManagerType)Enum.Parse(typeof(LayoutManagerType), value);
                }
                catch
                {
                    layoutType = LayoutManagerType.TemplateXml;
                }
            }
        }

        public LayoutManagerType _LayoutType
        {
            get { return layoutType; }
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_LABEL_PRINT_ACT", ID_LABEL_PRINT_ACT);
            Utils.AddNode(root, "TEMPLATE", TEMPLATE);
            Utils.AddNode(root, "USING_QUANTITY", USING_QUANTITY);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "LAYOUT_TYPE", LAYOUT_TYPE);
            // BARCODE_TYPE is written only when a barcode is used, and NotUsed is omitted. The
            // setter's fallback also yields NotUsed.
            if (barcodeType != BarcodeType.NotUsed)
            {
                Utils.AddNode(root, "BARCODE_TYPE", BARCODE_TYPE);
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            var result = new LABEL_PRINT_ACT();
            // The clone keeps the same id, so it is a copy of this action rather than a new
            // action.
            result.id_label_print_act = id_label_print_act;
            result.template = template == null ? null : (String)template.Clone();
            result.name = name == null ? null : (String)name.Clone();
            result.usingQuantity = usingQuantity;
            result.barcodeType = barcodeType;
            result.layoutType = layoutType;
            return result;
        }

        #endregion

        /// <summary>
        /// Builds a multi-line summary from the description wrappers. An undefined usingQuantity
        /// makes ActionUseQuantityDescription throw ArgumentException, so ToString throws too.
        /// </summary>
        public override string ToString()
        {
            return
                String.Format(
                    "{0}\r\n\tТип: {1}\r\n\tШаблон: {2}\r\n\tШтрих код: {3}\r\n\tКоличество: {4})",
                    name,
                    new LayoutManagerTypeDescription(layoutType),
                    template,
                    new BarcodeTypeDescription(barcodeType).Description,
                    new ActionUseQuantityDescription(usingQuantity).Description);
        }
    }
}
