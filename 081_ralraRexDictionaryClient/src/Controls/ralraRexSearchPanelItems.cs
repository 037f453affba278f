/*
 * Pairs the item being edited in the search panel with an optional newly added item and exposes
 * combined figures for them. The name, weight flag and scaling name all come from the editing
 * item, while OverallQuantity adds the quantities of both items. ralraRexSearchPanelItem holds the
 * values for each item, and only its Quantity can change after construction.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.MetaData.Client;
using ralraRex.Client.Core;
using ralraRex.Client.Core.Controls;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Controls
{
    /// <summary>
    /// ItemName, IsWeight, ScalingName and OverallQuantity all dereference EditingItem, so they
    /// need a non-null editing item. The parameterless constructor leaves both items null.
    /// </summary>
    public class ralraRexSearchPanelItems
    {
        private readonly ralraRexSearchPanelItem _editingItem;

        public ralraRexSearchPanelItem EditingItem
        {
            get { return _editingItem; }
        }

        private readonly ralraRexSearchPanelItem _newItem;

        public ralraRexSearchPanelItem NewItem
        {
            get { return _newItem; }
        }

        public string ItemName
        {
            get { return EditingItem.Name; }
        }

        public bool IsWeight
        {
            get
            {
                return EditingItem.IsWeight;
            }
        }

        public decimal OverallQuantity
        {
            get
            {
                // A missing new item counts as zero. Editing 2 and new 3 give 5; editing 2 with no
                // new item gives 2.
                return EditingItem.Quantity + (NewItem == null ? 0 : NewItem.Quantity);
            }
        }

        public string ScalingName
        {
            get { return EditingItem.ScalingName; }
        }

        public ralraRexSearchPanelItems(ralraRexSearchPanelItem editingItem, ralraRexSearchPanelItem newItem)
        {
            _editingItem = editingItem;
            _newItem = newItem;
        }

        public ralraRexSearchPanelItems()
        {
        }
    }

    public class ralraRexSearchPanelItem
    {
        private readonly string _name;
        /// <summary>
        /// Quantity is the only mutable field, so OverallQuantity reflects later changes made
        /// through either item's setter.
        /// </summary>
        private decimal _quantity;
        private readonly bool _isWeight;
        private readonly string _scalingName;

        public bool IsWeight
        {
            get { return _isWeight; }
        }

        public decimal Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string ScalingName
        {
            get { return _scalingName; }
        }

        public ralraRexSearchPanelItem(string name, string scalingName, decimal quantity, bool isWeight)
        {
            _name = name;
            _scalingName = scalingName;
            _quantity = quantity;
            _isWeight = isWeight;
        }
    }
}
