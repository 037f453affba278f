/*
 * Holds the editing metadata of one SYS_OPTION and moves it to and from an XML string. The
 * metadata covers value type, numeric range, decimal places, text length, plugin and combo
 * settings, and the read-only and encrypted flags. The constructor parses a document whose root
 * element is named xml and hands that root to Deserialize. XmlData builds such a document and
 * fills it through Serialize, so both sides use the same element names. ESysOptionType2.Convert
 * turns the stored ValueType text back into the enum and falls back to Text for names it cannot
 * match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.BusinessObjects
{
    /// <summary>
    /// Holds only the static name-to-enum mapping used when a stored ValueType string is read back.
    /// </summary>
    public class ESysOptionType2
    {
        /// <summary>
        /// Resolves a type name in three steps: an exact, case-sensitive match in the switch, then
        /// Enum.TryParse, then Text. For example, "Int" returns Int from the switch, while a member
        /// name absent from the switch is still found by TryParse. A numeric string such as "7" is
        /// accepted by TryParse as that underlying value. A string matching no member name, an
        /// empty string and null all end as Text.
        /// </summary>
        public static ESysOptionType Convert(string val)
        {
            switch (val)
            {
                case "Int":
                    return ESysOptionType.Int;
                case "Float":
                    return ESysOptionType.Float;
                case "Path":
                    return ESysOptionType.Path;
                case "Plugin":
                    return ESysOptionType.Plugin;
                case "ComboBox":
                    return ESysOptionType.ComboBox;
                case "Ftp":
                    return ESysOptionType.Ftp;
                case "EsAttributes":
                    return ESysOptionType.EsAttributes;
                case "DocSelectGoodsApOnly":
                    return ESysOptionType.DocSelectGoodsApOnly;
                case "Bool":
                    return ESysOptionType.Bool;
                case "BestBeforeExpiredCellStyle":
                    return ESysOptionType.BestBeforeExpiredCellStyle;
                case "CellStyle":
                    return ESysOptionType.CellStyle;
                case "DataRowItem":
                    return ESysOptionType.DataRowItem;
                case "BalanceOffBalance":
                    return ESysOptionType.BalanceOffBalance;
                case "DataRowItemList":
                    return ESysOptionType.DataRowItemList;
                case "DoctorBonusSetup":
                    return ESysOptionType.DoctorBonusSetup;
                case "Time":
                    return ESysOptionType.Time;
                case "AutoCalcInterval":
                    return ESysOptionType.AutoCalcInterval;
                case "DbVersion":
                    return ESysOptionType.DbVersion;
                case "InvoiceAutoRevaluation":
                    return ESysOptionType.InvoiceAutoRevaluation;
                case "AlarmOfUnprocDocuments":
                    return ESysOptionType.AlarmOfUnprocDocuments;
                case "FixInvoiceNumRequired":
                    return ESysOptionType.FixInvoiceNumRequired;
                case "MovementOnStoryTypeByInvoiceControl":
                    return ESysOptionType.MovementOnStoryTypeByInvoiceControl;
                case "ProductionItemFormula":
                    return ESysOptionType.ProductionItemFormula;
                case "CheckInvoiceTotalAmount":
                    return ESysOptionType.CheckInvoiceTotalAmount;
                case "EfBackgroundInformation":
                    return ESysOptionType.EfBackgroundInformation;
                case "SbisSettings":
                    return ESysOptionType.SbisSettings;
                case "Falsification":
                    return ESysOptionType.Falsification;
                case "AllowNegativeAdpriceSettings":
                    return ESysOptionType.AllowNegativeAdpriceSettings;
                case "GardeliaCreateRevaluationOptPriceOnInvoice":
                    return ESysOptionType.GardeliaCreateRevaluationOptPriceOnInvoice;
                case "SurveySettings":
                    return ESysOptionType.SurveySettings;
                case "ContractControl":
                    return ESysOptionType.ContractControl;
                case "Export1c":
                    return ESysOptionType.Export1c;
                case "Nortavel":
                    return ESysOptionType.Nortavel;
                case "SimilarWordsSearch":
                    return ESysOptionType.SimilarWordsSearch;
                case "StockSort":
                    return ESysOptionType.StockSort;
                case "CorrectSum":
                    return ESysOptionType.CorrectSum;
                case "InvoiceRowColors":
                    return ESysOptionType.InvoiceRowColors;
                case "MailAccessPoint":
                    return ESysOptionType.MailAccessPoint;
                case "RabbitConfiguration":
                    return ESysOptionType.RabbitConfiguration;
                case "RestApiConfiguration":
                    return ESysOptionType.RestApiConfiguration;
                case "DiscountSyncType":
                    return ESysOptionType.DiscountSyncType;
                case "AutoRevaluationWithSupCheck":
                    return ESysOptionType.AutoRevaluationWithSupCheck;
                case "ScaleFactor":
                    return ESysOptionType.ScaleFactor;
                case "MultilineText":
                    return ESysOptionType.MultilineText;
                case "Assembler":
                    return ESysOptionType.Assembler;
                case "EuroasianEconomicUnionGoods":
                    return ESysOptionType.EuroasianEconomicUnionGoods;
                case "CustomerDisplayFolder":
                    return ESysOptionType.CustomerDisplayFolder;
                case "ProxyServer":
                    return ESysOptionType.ProxyServer;
                case "LgotaRecipeFillPriority":
                    return ESysOptionType.LgotaRecipeFillPriority;
                case "UseContractDelay":
                    return ESysOptionType.UseContractDelay;
                case "HolidaysAndWeekends":
                    return ESysOptionType.HolidaysAndWeekends;
                case "LgotaReserveDays":
                    return ESysOptionType.LgotaReserveDays;
                case "LgotaMovingGrants":
                    return ESysOptionType.LgotaMovingGrants;
                case "LgotaOrderFillPriority":
                    return ESysOptionType.LgotaOrderFillPriority;
                case "SocialCardDiscount":
                    return ESysOptionType.SocialCardDiscount;
                case "DepositedChequeDefaultLifetime":
                    return ESysOptionType.DepositedChequeDefaultLifetime;
                case "BillNumberLength":
                    return ESysOptionType.BillNumberLength;
                case "PreorderPayment":
                    return ESysOptionType.PreorderPayment;
                case "ReplicationTransportConfig":
                    return ESysOptionType.ReplicationTransportConfig;
                case "ActDisassemblingRoundExt":
                    return ESysOptionType.ActDisassemblingRoundExt;
                case "KizSendingSetting":
                    return ESysOptionType.KizSendingSetting;
                case "AutomaticMovementAfterProduction":
                    return ESysOptionType.AutomaticMovementAfterProduction;
                case "KizAutoPosting":
                    return ESysOptionType.KizAutoPosting;
                case "KizCertExpiration":
                    return ESysOptionType.KizCertExpiration;
                case "InternetOrderGardeliaParameters":
                    return ESysOptionType.InternetOrderGardeliaParameters;
                case "KizGoodsGroup":
                    return ESysOptionType.KizGoodsGroup;
                case "ActReturnKsfCheck":
                    return ESysOptionType.ActReturnKsfCheck;
                case "MakeOtherQuantityEqualsDocQuantityForDigitalInvoice":
                    return ESysOptionType.MakeOtherQuantityEqualsDocQuantityForDigitalInvoice;
                case "KizPeriodExpiration":
                    return ESysOptionType.KizPeriodExpiration;
                case "ActDeductionValidationControl":
                    return ESysOptionType.ActDeductionValidationControl;
            }

            // Reached only for strings that no case above matched, so any enum member name written
            // by Serialize round-trips even without a case of its own.
            ESysOptionType res;
            if (Enum.TryParse(val, out res))
            {
                return res;
            }

            // Text is the result for any unrecognised input, so a bad stored value yields a usable
            // type instead of an exception.
            return ESysOptionType.Text;
        }
    }

    /// <summary>
    /// Mutable settings object whose properties carry System.ComponentModel display attributes, so
    /// a property grid can show them grouped by Category with the given names and descriptions.
    /// </summary>
    public class SYS_OPTION_PROPERTY
    {
        /// <summary>
        /// minValue starts at 0, maxValue at 1000 and maxLength at 100. These defaults stand when
        /// the constructor gets null, empty or unparsable XML, or XML whose root is not named xml.
        /// </summary>
        private int minValue;
        private int maxValue = 1000;
        private int maxLength = 100;
        
        private string pluginCode;
        private string comboValues;
        
        /// <summary>
        /// Only records the flag; nothing in this class encrypts or decrypts a value.
        /// </summary>
        private bool is_readonly;
        private bool is_encripted;
        private bool usePluginCode;
        private ESysOptionType valueType;
        private int decimalPlaces;

        /// <summary>
        /// Accepts the XML produced by XmlData, and a null or empty string skips parsing entirely.
        /// An exception from LoadXml or Deserialize is logged and not rethrown. Fields set before
        /// the failure keep their new values and the rest keep their defaults.
        /// </summary>
        public SYS_OPTION_PROPERTY(string xmlData)
        {
            if (!string.IsNullOrEmpty(xmlData))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmlData);
                    // Looks up the root by the element name xml, matching what XmlData writes. A
                    // document with another root name yields null here, and Deserialize then
                    // returns without changing anything.
                    XmlNode root = doc.SelectSingleNode("xml");
                    Deserialize(root);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Builds a fresh document on each call, so the string reflects the current property values
        /// and can be fed back to the constructor or stored in SYS_OPTION.XML_DATA.
        /// </summary>
        public string XmlData()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "xml", null);
            Serialize(root);
            return doc.InnerXml;
        }


        [DisplayName("Тип значения")]
        [Category("Параметры")]
        [Description("По типу значения определяется редактор")]
        public ESysOptionType ValueType
        {
            get { return valueType; }
            set { valueType = value; }
        }

        [Description("Используется для цифровых значений")]
        [Category("Параметры для Numeric")]
        [DisplayName("Минимальное значение")]
        public int MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        [Description("Используется для цифровых значений")]
        [DisplayName("Максимальное значение")]
        [Category("Параметры для Numeric")]
        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        [Description("Используется для цифровых значений")]
        [Category("Параметры для Numeric")]
        [DisplayName("Кол-во знаков после запятой")]
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = value; }
        }

        [Category("Параметры для Text")]
        [Description("Максимальная длина строки")]
        [DisplayName("Максимальная длина")]
        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }

        [Category("Параметры")]
        [Description("Мнемокод плагина")]
        [DisplayName("Код плагина")]
        public string PluginCode
        {
            get { return pluginCode; }
            set { pluginCode = value; }
        }

        [Description("Список значений")]
        [Category("Параметры")]
        [DisplayName("Значения")]
        public string ComboValues
        {
            get { return comboValues; }
            set { comboValues = value; }
        }

        [DisplayName("Только чтение")]
        [Description("Константа только для чтения")]
        [Category("Параметры")]
        public bool IsReadOnly
        {
            get { return is_readonly; }
            set { is_readonly = value; }
        }

        [Category("Параметры")]
        [Description("Зашифрованное значение")]
        [DisplayName("Зашифровано")]
        public bool IsEncrypted
        {
            get { return is_encripted; }
            set { is_encripted = value; }
        }

        [Category("Параметры")]
        [DisplayName("Код/Id плагина")]
        [Description("Использовать код плагина")]
        public bool UsePluginCode
        {
            get { return usePluginCode; }
            set { usePluginCode = value; }
        }

        /// <summary>
        /// Read-only view of ComboValues, split on commas with each piece trimmed and hidden from
        /// property grids by Browsable(false). For example, "a, b ,c" gives a, b and c, and "a,,b"
        /// keeps an empty middle entry. A null or empty ComboValues gives a one-item list holding
        /// an empty string. A new list is built on every read, so changes to it do not reach
        /// ComboValues.
        /// </summary>
        [Browsable(false)]
        public List<string> ComboValues2
        {
            get
            {
                List<string> res = new List<string>();
                foreach (string s in (comboValues ?? string.Empty).Split(','))
                    res.Add(s.Trim());
                return res;
            }
        }


        /// <summary>
        /// Writes each setting as a child element of root, with booleans as 1 or 0 and ValueType by
        /// enum name so Convert can map it back. A null root writes nothing.
        /// </summary>
        public void Serialize(XmlNode root)
        {
            if (root == null) return;

            Utils.AddNode(root, "MinValue", MinValue);
            Utils.AddNode(root, "MaxValue", MaxValue);
            Utils.AddNode(root, "MaxLength", MaxLength);
            Utils.AddNode(root, "DecimalPlaces", DecimalPlaces);
            Utils.AddNode(root, "IsReadOnly", IsReadOnly ? 1 : 0);
            Utils.AddNode(root, "IsEncrypted", IsEncrypted ? 1 : 0);
            Utils.AddNode(root, "UsePluginCode", UsePluginCode ? 1 : 0);
            Utils.AddNode(root, "PluginCode", PluginCode);
            Utils.AddNode(root, "ValueType", valueType.ToString());
            Utils.AddNode(root, "ComboValues", comboValues);
        }

        /// <summary>
        /// Reads back exactly the element names Serialize writes, so renaming one on either side
        /// breaks the round trip for that setting. A null root leaves every field unchanged.
        /// </summary>
        public void Deserialize(XmlNode root)
        {
            if (root == null) return;

            MinValue = Utils.GetInt(root, "MinValue");
            MaxValue = Utils.GetInt(root, "MaxValue");
            MaxLength = Utils.GetInt(root, "MaxLength");
            DecimalPlaces = Utils.GetInt(root, "DecimalPlaces");
            IsReadOnly = Utils.GetBool(root, "IsReadOnly");
            IsEncrypted = Utils.GetBool(root, "IsEncrypted");
            UsePluginCode = Utils.GetBool(root, "UsePluginCode");
            PluginCode = Utils.GetString(root, "PluginCode");
            // Going through Convert means an unknown ValueType name becomes Text instead of
            // throwing.
            valueType = ESysOptionType2.Convert(Utils.GetString(root, "ValueType"));
            comboValues = Utils.GetString(root, "ComboValues");
        }
    }
}
