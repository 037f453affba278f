/*
 * Unloads one FarmMarket refusal through an access point that uses the file protocol and points at
 * a fresh temporary folder, then reads the written INI file back line by line. The order has two
 * items, one with a passed quantity of zero, and the import settings are left at their defaults.
 * The folder is deleted at the end.
 */
using System;
using System.IO;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.PriceList.PriceList.Server;
using Xunit;

namespace ralraRex.PriceList.Tests
{
    /// <summary>
    /// Unloading order refusals for FarmMarket: one DEF&lt;number&gt;.INI per order with its flag
    /// file, sent through the settings' access point (a folder here).
    /// </summary>
    public class OrdersRefusalTests
    {
        [Fact]
        public void FarmMarketRefusalIsSentAsIniWithFlag()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // With the file protocol the access point writes into FILE_DIRECTORY, so the result
            // can be read straight from disk.
            var point = new AccessPointManager(new ACCESS_POINT { MNEMOCODE = "REFUS", ACTIVE_PROTOCOL = ACCESS_POINT.PROTOCOL_FILE, FILE_DIRECTORY = dir });
            var order = new ORDERS { DOC_NUM = "15", COMMENT = "нет в наличии" };
            order.Items.Add(new ORDER_ITEM { GOODS_CODE = "A-1", QUANTITY_PASS = 2, PRICE = 10.5m });
            order.Items.Add(new ORDER_ITEM { GOODS_CODE = "B-2", QUANTITY_PASS = 0, PRICE = 3m });

            new ORDERS_BL().RefusalUnloadFarmMarket(new[] { order }, new CONFIGURATION_IMPORT(), point);

            Assert.True(File.Exists(Path.Combine(dir, "DEF15.INI.FLG")));
            var lines = File.ReadAllLines(Path.Combine(dir, "DEF15.INI"));
            // Records are numbered from 1 in item order, and the zero-quantity item still gets its
            // own record. The expected price is built with decimal formatting, so it follows the
            // current culture's separator as the writer does.
            Assert.Equal(new[] { "[HEADER]", "ID=15", "COMMENT=нет в наличии", "RECORDCOUNT=2",
                    "", "[Record1]", "RECORD_ID=A-1", "KOLVO=2", "CENA=" + 10.5m,
                    "", "[Record2]", "RECORD_ID=B-2", "KOLVO=0", "CENA=3" },
                lines);
            Directory.Delete(dir, true);
        }
    }
}
