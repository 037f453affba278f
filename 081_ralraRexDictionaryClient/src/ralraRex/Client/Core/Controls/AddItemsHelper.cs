/*
 * Merges a batch of new items into an existing list. For each item, InitItem may skip it, and
 * FindDuplicate looks for a matching element already in source using the subclass's IsDuplicate.
 * EditItem then applies quantity and calculation hooks to the match, or to the new item if there
 * is none. Only items with no match are appended. The return value tells whether anything was
 * appended, and selected lists, for each accepted item, either the existing match or the new item.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.Controls;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Properties;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Client.Core.Controls
{
    public abstract class AddItemsHelper<T> where T : class
    {
        protected abstract bool IsDuplicate(T sourceItem, T newItem);
        protected abstract decimal GetItemQuantity(T item);
        protected abstract void SetItemQuantity(T item, decimal quantity);
        protected abstract ValuesChangedEventArgs ValuesChangedArgs { get; }
        protected abstract void CalculateItem(T editingItem, T newItem, EEditMode itemEditMode);

        protected virtual bool InitItem(T item)
        {
            return true;
        }

        public virtual bool EditSingleItem(T editingItem, T newItem, EEditMode itemEditMode)
        {
            return true;
        }

        /// <summary>
        /// Skips the same reference so an item already in source does not match itself, and returns
        /// the first match or null.
        /// </summary>
        private T FindDuplicate(IEnumerable<T> source, T item)
        {
            foreach (var t in source)
            {
                if (!ReferenceEquals(t, item) && IsDuplicate(t, item))
                    return t;
            }
            return null;
        }

        protected virtual bool AllowEditSingleItemByBarcode
        {
            get { return false; }
        }

        /// <summary>
        /// The single path is taken for a one-item batch that is neither an in-place stock search
        /// nor a barcode search, unless AllowEditSingleItemByBarcode permits barcode. It runs
        /// CalculateItem and then lets EditSingleItem accept or reject. Otherwise the result is
        /// always true.
        /// </summary>
        protected virtual bool EditItem(bool single, T editingItem, T newItem, EEditMode itemEditMode)
        {
            bool byBarcode = ValuesChangedArgs != null &&
                             ValuesChangedArgs.SearchType == SearchType.ByBarcode;
            if (single && (!byBarcode || AllowEditSingleItemByBarcode) &&
                (ValuesChangedArgs == null || ValuesChangedArgs.SearchType != SearchType.StockInplace))
            {
                if (itemEditMode == EEditMode.Add ||
                    (itemEditMode == EEditMode.Edit && byBarcode))
                {
                    CalculateItem(editingItem, newItem, itemEditMode);
                }

                if (!EditSingleItem(editingItem, newItem, itemEditMode))
                {
                    return false;
                }
                return true;
            }

            if (byBarcode)
            {
                // A barcode scan adds BarcodeQuantity to the current quantity when editing, or to
                // 0 when adding. For example, an existing quantity of 2 plus a scanned 1 gives 3.
                var quantity = itemEditMode == EEditMode.Edit ? GetItemQuantity(editingItem) : 0;
                // For marked entities, the quantity grows only when the mark count already covers
                // the quantity, or when the barcode source is internal, unknown or STU code.
                if (editingItem is IKizEntity == false || !((ISimpleKizEntity)editingItem).IS_KIZ || ((ISimpleKizEntity)editingItem).Kiz.Count >= quantity || ValuesChangedArgs.BarcodeSource == GoodsFoundSource.INTERNAL_BARCODE || ValuesChangedArgs.BarcodeSource == GoodsFoundSource.UNKNOWN || ValuesChangedArgs.BarcodeSource == GoodsFoundSource.STU_CODE)
                {
                    SetItemQuantity(editingItem, quantity + ValuesChangedArgs.BarcodeQuantity);
                }
            }
            if (ValuesChangedArgs != null && ValuesChangedArgs.SearchType == SearchType.StockInplace)
            {
                // An in-place stock search sets the quantity outright instead of adding to it.
                SetItemQuantity(editingItem, ValuesChangedArgs.BarcodeQuantity);
            }

            if (itemEditMode == EEditMode.Add ||
                (itemEditMode == EEditMode.Edit && byBarcode))
            {
                CalculateItem(editingItem, newItem, itemEditMode);
            }
            return true;
        }

        protected virtual bool IsItemKiz(T editingItem)
        {
            return false;
        }

        public virtual bool AddItems(IList<T> source, IList<T> items, out List<T> selected)
        {
            selected = new List<T>();
            // An empty batch returns false with an empty selected list. A null batch would throw
            // here.
            if (items.Count == 0)
                return false;
            bool result = false;
            foreach (var item in items)
            {
                if (!InitItem(item))
                    continue;
                T duplicateItem = FindDuplicate(source, item);
                // A batch of one item uses the single-edit path. When there is a duplicate, the
                // existing item is edited with the new one as its source, in Edit mode.
                if (EditItem(items.Count == 1, duplicateItem ?? item, duplicateItem != null ? item : null, duplicateItem != null ? EEditMode.Edit : EEditMode.Add))
                {
                    if (duplicateItem == null)
                    {
                        // Calls the public instance Add found on the list's runtime type by
                        // reflection, not IList<T>.Add. Because source grows during the loop, a
                        // later equal item in the same batch finds the earlier one as its
                        // duplicate.
                        source.GetType().InvokeMember("Add", System.Reflection.BindingFlags.Public |
                            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.InvokeMethod,
                            null, source, new object[] { item });
                        result = true;
                    }
                    selected.Add(duplicateItem ?? item);
                }
            }
            return result;
        }
    }
}
