/*
 * Maps an import provider code to whether it needs a mapping form and, if so, which form to load.
 * IsSettingsFileRequired returns true for six fixed codes. GetForm loads a form type by assembly
 * file and full type name through Utils.CreateInstance and casts it to IXmlMapperForm.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    public class InvoiceLoaderSettingsEditor
    {

        /// <summary>
        /// Определяет нужно ли использовать форму сопоставления
        /// </summary>
        /// <param name="importProvider">Зашитый код провайдера PROVIDERS.RCODE</param>
        /// <returns>Если форма сопоставления используется - True</returns>
        public static bool IsSettingsFileRequired(string importProvider)
        {
            // Matching is exact and case-sensitive, and a null or unlisted code falls through to
            // false.
            switch (importProvider)
            {
                case "GENERIC_LOADER":
                case "GENERIC_DBF_LOADER":
                case "SST_XML_LOADER":
                case "GARDELIA_LOADER":
                case "SaratovSst":
                case "PrimorjeSst":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for any code without a case here, including GENERIC_LOADER, and also when
        /// the created object is not an IXmlMapperForm, since the cast uses as.
        /// </summary>
        public static IXmlMapperForm GetForm(string importProvider)
        {
            switch (importProvider)
            {
                case "GENERIC_DBF_LOADER":
                    return Utils.CreateInstance("GenericDBFLoader.dll", "GenericDBFLoader.DbfMapperForm") as IXmlMapperForm;
                case "SST_XML_LOADER":
                    // Four of the codes load from the same invoice client assembly and differ only
                    // in the type name.
                    return Utils.CreateInstance("ralraRex.Invoice.Client.dll", "ralraRex.Invoice.Client.XmlLoader.XmlMapperForm") as IXmlMapperForm;
                case "SaratovSst":
                    return Utils.CreateInstance("ralraRex.Invoice.Client.dll", "ralraRex.Invoice.Client.XmlLoader.Saratov.SaratovXmlMapperForm") as IXmlMapperForm;
                case "GARDELIA_LOADER":
                    return Utils.CreateInstance("ralraRex.Invoice.Client.dll", "ralraRex.Invoice.Client.GardeliaLoader.MapperForm") as IXmlMapperForm;
                case "PrimorjeSst":
                    return Utils.CreateInstance("ralraRex.Invoice.Client.dll", "ralraRex.Invoice.Client.XmlLoader.Primorje.PrimorjeXmlMapperForm") as IXmlMapperForm;
                default:
                    return null;
            }
        }
    }
}
