/*
 * Checks how the order import settings are read from a data row and written back, and the code
 * lists behind their enums. A DataTable shaped like the load procedure's result is turned into a
 * CONFIGURATION_IMPORT by the generic SqlLoader, which converts the strings to int, bool and enum
 * values. The object is then written to XML, and the stored values are checked. The second test
 * pins down the description types. Every enum value has a code, Parse matches exactly and falls
 * back to a default, descriptions compare by value, and ToString gives display text.
 */
using System;
using System.Data;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.PriceList.PriceList.Client;
using Xunit;

namespace ralraRex.PriceList.Tests
{
    /// <summary>
    /// The order import settings: the row USP_CONFIGURATION_IMPORT_LOAD returns, read the way
    /// CONFIGURATION_IMPORT_BL and ORDERS_BL read it, and the codes the settings form stores.
    /// </summary>
    public class ConfigurationImportTests
    {
        [Fact]
        public void LoadsTheSettingsRowAndSavesTheCodesBack()
        {
            // The columns are added without types, so every value arrives as a string. The loader
            // has to convert "7" to an int, "True" to a bool and codes such as "FarmMarket" to
            // enum values.
            var table = new DataTable();
            foreach (var name in new[] { "ID_CONFIGURATION_IMPORT", "AP_UNLOAD_REFUS", "IMPORT_KEY",
                         "RETURN_IMPORT_FORMAT", "RETURN_CHOICE_LOT", "RETURN_PRICE_SALE", "QTY_DAYS_RES", "IS_AUTO_BILL" })
                table.Columns.Add(name);
            table.Rows.Add("7", "FTP_REFUS", "KEY1", "FarmMarket", "GOODS", "RETAIL", "3", "True");

            var conf = new SqlLoader<CONFIGURATION_IMPORT>().GetList(table)[0];

            Assert.Equal(7, conf.ID_CONFIGURATION_IMPORT);
            Assert.Equal("FTP_REFUS", conf.AP_UNLOAD_REFUS);
            Assert.Equal(ImportFormat.FarmMarket, conf.RETURN_IMPORT_FORMAT);
            Assert.Equal(ChoiceLot.GOODS, conf.RETURN_CHOICE_LOT);
            Assert.Equal(PriceSale.RETAIL, conf.RETURN_PRICE_SALE);
            Assert.Equal(3, conf.QTY_DAYS_RES);
            Assert.True(conf.IS_AUTO_BILL);

            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement("XML"));
            conf.ToXml(root);
            ImportFormat format;
            // The format is stored as its code, so it is read back through Parse rather than
            // compared as text.
            Assert.True(ImportFormatDescription.Parse(root["RETURN_IMPORT_FORMAT"].InnerText, out format));
            Assert.Equal(ImportFormat.FarmMarket, format);
            Assert.Equal("RETAIL", root["RETURN_PRICE_SALE"].InnerText);
            Assert.Equal("7", root["ID_CONFIGURATION_IMPORT"].InnerText);
        }

        [Fact]
        public void CodesParseExactlyAndFallBackToTheDefault()
        {
            // Every value has a code (Parse walks all values and would throw on one without).
            foreach (ImportFormat value in Enum.GetValues(typeof(ImportFormat)))
                Assert.NotNull(new ImportFormatDescription(value).Code);
            // The same code check is repeated for the lot choice and the sale price lists.
            foreach (ChoiceLot value in Enum.GetValues(typeof(ChoiceLot)))
                Assert.NotNull(new ChoiceLotDescription(value).Code);
            foreach (PriceSale value in Enum.GetValues(typeof(PriceSale)))
                Assert.NotNull(new PriceSaleDescription(value).Code);

            ImportFormat format;
            // Parse matches case exactly. The lower-case text fails and leaves EPRIKA, the
            // format's default.
            Assert.False(ImportFormatDescription.Parse("farmmarket", out format));
            Assert.Equal(ImportFormat.EPRIKA, format);
            ChoiceLot lot;
            Assert.True(ChoiceLotDescription.Parse("GOODS", out lot));
            Assert.Equal(ChoiceLot.GOODS, lot);
            PriceSale price;
            // An empty code also fails and gives PRICE, the sale price default.
            Assert.False(PriceSaleDescription.Parse("", out price));
            Assert.Equal(PriceSale.PRICE, price);

            // The settings form removes "По прайсу" from its list by an equal description.
            Assert.Equal(new PriceSaleDescription(PriceSale.PRICE), new PriceSaleDescription(PriceSale.PRICE));
            // ToString gives the description's display text, which differs from both its code and
            // its enum name.
            Assert.Equal("ФармРынок-Заказы", new ImportFormatDescription(ImportFormat.FarmMarket).ToString());
        }
    }
}
