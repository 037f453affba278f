/*
 * Nested helpers of the invoice editing form that fit generic document features to INVOICE
 * objects. The optimistic-lock and store-reminder subclasses cast the edited object to INVOICE and
 * read its global id or store id. Saving the chosen store is skipped when a system option lists
 * that store's type. AddItemsHelperInvoice sends item setup, editing and calculation back to the
 * owning form. InvoiceItemNavigation steps the item grid's binding position for next and previous
 * browsing, and PricingModelRecalc is a plain holder of recalculation settings.
 */
using ralraRex.BusinessObjects.SysOptions;
using ralraRex.Client.Core;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.Actions;
using ralraRex.Invoice.Client.Actions.Kiz;
using ralraRex.Invoice.Client.Views;
using ralraRex.Invoice.Server;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Extensions;
using ralraRex.MetaData.Interfaces;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Представляет форму редактирования накладных. Содержит таблицу для работы с объектами Товар, цена, закупочная цена, торговая наценка, торговая надбавка
    /// Содержит возможность работы с закладками
    /// </summary>
    public partial class InvoiceForm : Form, IObject
    {
        #region Nested type: OptimisticLockDocumentFeatureInvoice

        /// <summary>
        /// <see cref="OptimisticLockDocumentFeature"/>
        /// </summary>
        internal class OptimisticLockDocumentFeatureInvoice : OptimisticLockDocumentFeature
        {
            #region Overrides of OptimisticLockDocumentFeature

            /// <summary>
            /// The cast means any edited object other than an INVOICE throws InvalidCastException.
            /// The timestamp is looked up by the invoice's global id, not by a local key.
            /// </summary>
            public override long LoadTimestamp(object editObject)
            {
                return GetTimestamp(((INVOICE) editObject).ID_INVOICE_GLOBAL);
            }

            #endregion
        }

        #endregion

        #region Nested type: PricingModelRecalc

        /// <summary>
        /// Carries recalculation settings as settable properties with no logic of its own. Neither
        /// constructor sets CheckLastRetailPrice, so it stays false unless assigned.
        /// </summary>
        internal class PricingModelRecalc
        {
            #region

            /// <summary>
            /// Creates <see cref="PricingModelRecalc"/>
            /// </summary>
            public PricingModelRecalc()
            {
            }

            /// <summary>
            /// Creates <see cref="PricingModelRecalc"/>
            /// </summary>
            public PricingModelRecalc(PricingRecalculationType recalcType, decimal percent,
                                      List<LAST_LOT_GROUP> groups)
            {
                RecalcType = recalcType;
                Percent = percent;
                Groups = groups;
            }

            #endregion

            public PricingRecalculationType RecalcType { get; set; }
            public decimal Percent { get; set; }
            /// <summary>
            /// The constructor stores the caller's list reference, so later changes to that list
            /// are visible through Groups.
            /// </summary>
            public List<LAST_LOT_GROUP> Groups { get; set; }
            public bool CheckLastRetailPrice { get; set; }
        }

        #endregion

        #region Nested type: StoreReminderFeatureInvoice

        /// <summary>
        /// <see cref="StoreReminderFeature"/>
        /// </summary>
        internal class StoreReminderFeatureInvoice : StoreReminderFeature
        {
            #region Overrides of StoreReminderFeature

            /// <summary>
            /// GetStore and SetStore both ignore storeTypeCheckMode and work on the invoice's
            /// single ID_STORE field.
            /// </summary>
            protected override long GetStore(object editObject, int storeTypeCheckMode)
            {
                return ((INVOICE) editObject).ID_STORE;
            }

            protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
            {
                ((INVOICE) editObject).ID_STORE = idStore;
            }

            protected override int DocumentTypeId
            {
                get { return 2; }
            }

            protected override string Mnemocode
            {
                get { return "INVOICE"; }
            }

            /// <summary>
            /// The base save is skipped only when the INVOICE_CHANGE_STORE option exists, the
            /// object is an INVOICE, its store loads, and that store's global type id is in the
            /// option's StoreTypeList. For example, with the list holding types 1 and 3, a store of
            /// type 3 is not saved and a store of type 2 is. Every other path ends in the base
            /// save.
            /// </summary>
            protected override void SaveStore(object editObject, int storeTypeCheckMode, string storeNodeName)
            {
                var sysOption = SysOption.GetValue<SysOptionInvoiceChangeStore>("INVOICE_CHANGE_STORE");
                if (sysOption != null)
                {
                    var inv = editObject as INVOICE;
                    if (inv != null)
                    {
                        // Load's result is taken with as, so a missing or non-STORE result becomes
                        // null and falls through to the base save.
                        var store = new STORE_BL().Load(inv.ID_STORE) as STORE;
                        if (store != null && sysOption.StoreTypeList.Contains(store.ID_STORE_TYPE_GLOBAL))
                        {
                            return;
                        }
                    }
                }

                base.SaveStore(editObject, storeTypeCheckMode, storeNodeName);
            }

            #endregion
        }

        #endregion

        #region Nested type: AddItemsHelperInvoice

        private class AddItemsHelperInvoice : AddItemsHelper<INVOICE_ITEM>
        {
            private readonly InvoiceForm _invoiceForm;
            /// <summary>
            /// Not readonly, because SetValuesChangedArgs can replace it after construction.
            /// </summary>
            private ValuesChangedEventArgs _valuesChangedEventArgs;

            #region

            /// <summary>
            /// Creates <see cref="AddItemsHelperInvoice"/>
            /// </summary>
            public AddItemsHelperInvoice(InvoiceForm invoiceForm,
                                         ValuesChangedEventArgs valuesChangedEventArgs)
            {
                _invoiceForm = invoiceForm;
                _valuesChangedEventArgs = valuesChangedEventArgs;
            }

            #endregion

            #region Overrides of AddItemsHelper<INVOICE_ITEM>

            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return _valuesChangedEventArgs; }
            }

            protected override bool AllowEditSingleItemByBarcode
            {
                get { return true; }
            }

            /// <summary>
            /// Always returns false, so every new item is treated as distinct from the existing
            /// ones.
            /// </summary>
            protected override bool IsDuplicate(INVOICE_ITEM sourceItem, INVOICE_ITEM newItem)
            {
                return false;
            }

            protected override decimal GetItemQuantity(INVOICE_ITEM item)
            {
                return item.QUANTITY;
            }

            protected override void SetItemQuantity(INVOICE_ITEM item, decimal quantity)
            {
                item.QUANTITY = quantity;
            }

            /// <summary>
            /// Binding is done by the form's ItemBind. The method always reports success.
            /// </summary>
            protected override bool InitItem(INVOICE_ITEM item)
            {
                _invoiceForm.ItemBind(item);
                return true;
            }

            /// <summary>
            /// Hands the existing item to the form's editor and ignores newItem. It always returns
            /// false.
            /// </summary>
            public override bool EditSingleItem(INVOICE_ITEM editingItem, INVOICE_ITEM newItem, EEditMode itemEditMode)
            {
                _invoiceForm.AddEditItem(editingItem, itemEditMode);
                return false;
            }

            /// <summary>
            /// On insert, RETAIL_VAT and SUPPLIER_VAT are both set from VAT before the form
            /// calculates, so a new row starts with all three rates equal. On edit, the stored
            /// rates are kept.
            /// </summary>
            protected override void CalculateItem(INVOICE_ITEM editingItem, INVOICE_ITEM newItem, EEditMode itemEditMode)
            {
                if (itemEditMode == EEditMode.Insert)
                {
                    editingItem.RETAIL_VAT = editingItem.VAT;
                    editingItem.SUPPLIER_VAT = editingItem.VAT;
                }

                // The last argument is true only in Edit mode, so the form can tell a
                // recalculation of an existing row from one for a new row.
                _invoiceForm.CalculateItem(editingItem, false, itemEditMode == EEditMode.Edit);
            }

            #endregion

            /// <summary>
            /// Lets the form swap in new event args, which ValuesChangedArgs then returns.
            /// </summary>
            public void SetValuesChangedArgs(ValuesChangedEventArgs value)
            {
                _valuesChangedEventArgs = value;
            }
        }

        #endregion

        #region Nested type: InvoiceItemNavigation

        /// <summary>
        /// Wraps the item grid's BindingSource so an item dialog can move between rows. Navigation
        /// is only enabled when the form was opened in Edit mode.
        /// </summary>
        public class InvoiceItemNavigation
        {
            private readonly EEditMode _editMode;
            private readonly TableEditorControl _items;

            public InvoiceItemNavigation(TableEditorControl items, EEditMode editMode)
            {
                _items = items;
                _editMode = editMode;
            }

            public bool HasNext
            {
                // With Count 5, HasNext is true at Position 3 and false at Position 4. It is
                // always false when not in Edit mode.
                get { return _editMode == EEditMode.Edit && _items.BindingSource.Position < _items.BindingSource.Count - 1; }
            }

            public bool HasPrev
            {
                // False at the first row (Position 0) and whenever the mode is not Edit.
                get { return _editMode == EEditMode.Edit && _items.BindingSource.Position > 0; }
            }

            public INVOICE_ITEM Current
            {
                // When the source has no current row, Current is null and the cast yields null. A
                // row of any other type throws.
                get { return (INVOICE_ITEM) _items.BindingSource.Current; }
            }

            public void Next()
            {
                // Next does not test HasNext itself. Changing Position also changes what Current
                // returns.
                _items.BindingSource.Position = _items.BindingSource.Position + 1;
            }

            public void Prev()
            {
                // Like Next, this does no bounds check of its own.
                _items.BindingSource.Position = _items.BindingSource.Position - 1;
            }
        }

        #endregion
    }
}
