using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.Client.Core.Controls;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.MetaData.Client;
using Xunit;

namespace ralraRex.Dictionary.Client.Tests
{
    public class SearchPanelTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// A marking code the scanner typed under the Russian keyboard layout is read in Latin when
        /// the GTIN_SCAN_LANGUAGE_CORRECT option is on, so the goods are looked up by its GTIN+SGTIN.
        /// The box sits on the deduction form (no defect-status read) and the form cancels the lookup.
        /// </summary>
        [Fact]
        public void RussianLayoutScanIsSearchedByLatinGtinSgtin()
        {
            var box = new ralraRexBarCodeGoodsSelectTextBox();
            var form = new Form { Name = "ActDeductionForm" };
            var outer = new Panel();
            var inner = new Panel();
            form.Controls.Add(outer);
            outer.Controls.Add(inner);
            inner.Controls.Add(box);
            box.BeforeSelectGoods += (s, e) => e.Cancel = true;
            var holder = (bool?[])typeof(ralraRexBarCodeGoodsSelectTextBox).GetField("GTINScanLanguageCorrectSysOptionHolder", Any).GetValue(null);
            holder[0] = true;

            box.Text = "01" + "04607028390018" + "21" + "5ЛЗЫЧТИ8РЗМЕЛ";
            var args = new object[] { null, null, null, null, null, null };
            var source = typeof(ralraRexBarCodeGoodsSelectTextBox).GetMethod("SelectGoods", Any).Invoke(box, args);

            Assert.Equal(GoodsFoundSource.Empty, source);
            Assert.Equal("04607028390018" + "5KPSXNB8HPVTK", args[1]);
        }

        /// <summary>
        /// A marking code scanned into a box that sits right on its form, not three levels deep, is
        /// checked for the defective-return status: the scan reaches DBTools.GetKizStatus (no
        /// database here) rather than failing on the missing ancestors.
        /// </summary>
        [Fact]
        public void ScanInBoxRightOnItsFormReachesTheDefectCheck()
        {
            var box = new ralraRexBarCodeGoodsSelectTextBox();
            var form = new Form();
            form.Controls.Add(box);
            var holder = (bool?[])typeof(ralraRexBarCodeGoodsSelectTextBox).GetField("GTINScanLanguageCorrectSysOptionHolder", Any).GetValue(null);
            holder[0] = true;

            box.Text = "01" + "04607028390018" + "21" + "5KPSXNB8HPVTK";
            var args = new object[] { null, null, null, null, null, null };
            var error = Assert.Throws<TargetInvocationException>(() => typeof(ralraRexBarCodeGoodsSelectTextBox).GetMethod("SelectGoods", Any).Invoke(box, args)).InnerException;

            Assert.IsNotType<NullReferenceException>(error);
            Assert.Contains("DBTools.GetKizStatus", error.StackTrace);
        }

        /// <summary>
        /// A barcode hit reaches the document form through the panel: one goods found by its barcode
        /// is handed on at once; in the internal-barcode mode a hit by the goods barcode is dropped.
        /// </summary>
        [Fact]
        public void BarcodeHitIsHandedOnOrDroppedByMode()
        {
            var panel = new ralraRexSearchPanel { SearchPlugin = SearchPlugin.Goods };
            var handed = new List<ValuesChangedEventArgs>();
            panel.ValuesChanged += (s, e) => handed.Add(e);
            var box = (ralraRexBarCodeGoodsSelectTextBox)typeof(ralraRexSearchPanel).GetField("gstbBarcode", Any).GetValue(panel);
            var raise = (EventHandler<GoodsChangedEventArgs>)typeof(ralraRexBarCodeGoodsSelectTextBox).GetField("GoodsChanged", Any).GetValue(box);
            var goods = new List<DataRowItem> { new DataRowItem(7, Guid.NewGuid(), "7", "Аспирин") };
            var hit = new GoodsChangedEventArgs(GoodsFoundSource.GOODS, "4601234567890", goods, new List<DataRowItem>(), new List<DataRowItem>(), 2, false);

            raise(box, hit);
            var modes = (ComboBox)typeof(ralraRexSearchPanel).GetField("cbValues", Any).GetValue(panel);
            modes.SelectedItem = new SKDescription(SKValus.ISK);
            raise(box, hit);

            var only = Assert.Single(handed);
            Assert.Equal(SearchType.ByBarcode, only.SearchType);
            Assert.Same(goods, only.Goods);
        }
    }
}
