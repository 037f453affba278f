/*
 * Checks the price-list edit form without a controller. The formula and the type and store pickers
 * round-trip through Object2Control and Control2Object, and the pickers' enabled state follows the
 * edit mode. The mode lives in BaseForm's private _editMode field, so the test sets it by
 * reflection before each call to SetControlsState. The last test checks that a price-list row
 * clones with a null producer.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.PriceList.PriceList.Client;
using Xunit;

namespace ralraRex.PriceList.Tests
{
    /// <summary>
    /// The price-list editor the controller opens: the formula is taken back into the list.
    /// </summary>
    public class PriceListFormTests
    {
        [Fact]
        public void FormulaIsTakenBackIntoTheList()
        {
            var list = new PRICE_LIST { FORMULA = "ЦРсНДС", ID_PRICE_LIST_TYPE = Guid.NewGuid(), ID_STORE = 3 };
            using (var form = new PriceListForm())
            {
                form.Object2Control(list);
                // The formula is cleared on the object, so the value read back can only come from
                // the form's control.
                list.FORMULA = null;
                form.Control2Object(list);
                Assert.Equal("ЦРсНДС", list.FORMULA);
                Assert.True(form.ValidateObject(list));
            }
        }

        // The add action (PriceListAdd) opens the form in its mode: type and store can be picked
        // and go back into the list; a stored list keeps them.
        [Fact]
        public void NewListGetsItsTypeAndStore()
        {
            var type = Guid.NewGuid();
            var list = new PRICE_LIST { ID_PRICE_LIST_TYPE = type, PRICE_LIST_TYPE = "Розница", ID_STORE = 3, STORE = "Склад 3" };
            using (var form = new PriceListForm())
            {
                // _editMode is declared on BaseForm, so the field is looked up on that type and
                // not on PriceListForm.
                FieldInfo mode = typeof(BaseForm).GetField("_editMode", BindingFlags.Instance | BindingFlags.NonPublic);
                var pickers = new[] { "mpType", "mpStore" };
                Func<string, Control> picker = name => (Control)typeof(PriceListForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

                // In Undefined mode both pickers are enabled.
                mode.SetValue(form, EEditMode.Undefined);
                form.SetControlsState(true);
                Assert.All(pickers, name => Assert.True(picker(name).Enabled));

                form.Object2Control(list);
                // A fresh object shows that the type, the store id and the store name all come
                // from the pickers and not from the original list.
                var saved = new PRICE_LIST();
                form.Control2Object(saved);
                Assert.Equal(type, saved.ID_PRICE_LIST_TYPE);
                Assert.Equal(3, saved.ID_STORE);
                Assert.Equal("Склад 3", saved.STORE);
                Assert.True(form.ValidateObject(saved));

                // Switching to Edit and applying the state again disables both pickers.
                mode.SetValue(form, EEditMode.Edit);
                form.SetControlsState(true);
                Assert.All(pickers, name => Assert.False(picker(name).Enabled));
            }
        }

        [Fact]
        public void RowWithoutProducerIsCopied()
        {
            // Clone copes with a null PRODUCER. It returns a PRICE_LIST_ITEM that keeps GOODS and
            // leaves the producer null.
            var copy = (PRICE_LIST_ITEM)new PRICE_LIST_ITEM { GOODS = "Аспирин" }.Clone();
            Assert.Equal("Аспирин", copy.GOODS);
            Assert.Null(copy.PRODUCER);
        }
    }
}
