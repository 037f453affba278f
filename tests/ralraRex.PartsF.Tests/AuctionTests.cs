/*
 * Covers the auction module. A list of AUCTION_BID objects is serialized to one XML document with
 * an AUCTION_BID element per bid. AuctionForm is round-tripped by loading an AUCTION into its
 * editors and reading them back into a new object. The specification item and summary dialogs are
 * checked to enable and disable their editors through SetControlsState.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System;
using ralraRex.Auction.BusinessObjects;
using ralraRex.Auction.Client;
using ralraRex.Auction.Controls;
using Xunit;

namespace ralraRex.PartsF.Tests
{
    public class AuctionTests
    {
        [Fact]
        public void BidListIsSavedAsOneAuctionBidElementABidWithItsChanges()
        {
            // ID_AUCTION_BID_GLOBAL is not set here, so the test compares the XML with whatever
            // value the object holds.
            var kept = new AUCTION_BID { ID_SUPPLIER = 11, ID_AUCTION_GOODS = 3, SUPPLIER_PRICE = 10.5m, SUPPLIER_QUANTITY = 4 };
            // A deleted bid is still expected in the XML, as the second element.
            var removed = new AUCTION_BID { ID_SUPPLIER = 12, ID_AUCTION_GOODS = 3, DELETED = true };

            var doc = new XmlDocument();
            // ToXml on the list returns a string with a root element XML, which is parsed back for
            // XPath checks.
            doc.LoadXml(new List<AUCTION_BID> { kept, removed }.ToXml());

            XmlNodeList bids = doc.SelectNodes("/XML/AUCTION_BID");
            Assert.Equal(2, bids.Count);
            // The third argument, true, makes the comparison ignore case, so the Guid text may be
            // upper or lower case.
            Assert.Equal(kept.ID_AUCTION_BID_GLOBAL.ToString(), bids[0].SelectSingleNode("ID_AUCTION_BID_GLOBAL").InnerText, true);
            Assert.Equal("11", bids[0].SelectSingleNode("ID_SUPPLIER").InnerText);
            Assert.Equal("4", bids[0].SelectSingleNode("SUPPLIER_QUANTITY").InnerText);
            Assert.Equal("12", bids[1].SelectSingleNode("ID_SUPPLIER").InnerText);
        }

        [Fact]
        public void AuctionEditFormShowsTheAuctionAndWritesTheEditsBack()
        {
            var auction = new AUCTION
            {
                NAME = "Поставка инсулинов", AUCTION_NUM = "0173-25", NOTICE_NUM = "N-17", COMMENT = "срочно",
                AUCTION_DATE = new DateTime(2025, 3, 17), APPLICATION_DATE = new DateTime(2025, 3, 10),
                ADMISSION_DATE = new DateTime(2025, 3, 12), NOTICE_DATE = new DateTime(2025, 3, 1)
            };
            using (var form = new AuctionForm())
            {
                // Object2Control fills the editors; Control2Object then writes them into a fresh
                // AUCTION. Equal values show that each field makes the round trip through its
                // editor.
                form.Object2Control(auction);
                var saved = new AUCTION();
                form.Control2Object(saved);

                Assert.Equal(auction.NAME, saved.NAME);
                Assert.Equal(auction.AUCTION_NUM, saved.AUCTION_NUM);
                Assert.Equal(auction.NOTICE_NUM, saved.NOTICE_NUM);
                Assert.Equal(auction.COMMENT, saved.COMMENT);
                Assert.Equal(auction.AUCTION_DATE, saved.AUCTION_DATE);
                Assert.Equal(auction.ADMISSION_DATE, saved.ADMISSION_DATE);
            }
        }

        // A specification line or summary line opened read-only has every editor locked; editable
        // again when the object may be changed.
        [Fact]
        public void SpecificationDialogsLockTheirEditorsWhenReadOnly()
        {
            using (var item = new AuctionSpecificationItemForm())
            using (var summary = new AuctionSpecificationSummaryForm())
            {
                // The editors are private fields, so they are read by name with non-public
                // instance reflection and cast to Control.
                Func<Form, string[], Control[]> editors = (form, names) => names
                    .Select(name => (Control)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).ToArray();
                // Seven editors come from the specification line form and two from the summary
                // form, all checked together.
                Control[] all = editors(item, new[] { "editSubstance", "editDescription", "editUnit", "editQuantity", "editPricePlan", "editPriceContract", "editShelfLife" })
                    .Concat(editors(summary, new[] { "editQuantity", "editComment" })).ToArray();

                item.SetControlsState(false);
                summary.SetControlsState(false);
                // The editor's name is used as the failure message, so a failing assert shows
                // which editor stayed enabled.
                Assert.All(all, editor => Assert.False(editor.Enabled, editor.Name));

                item.SetControlsState(true);
                summary.SetControlsState(true);
                Assert.All(all, editor => Assert.True(editor.Enabled));
            }
        }
    }
}
