/*
 * Tracks, for the movement being edited, which linked goods ids its lines use and which barcodes
 * those goods carry, looked up in the linked-goods dictionary passed to the constructor. AfterLoad
 * rebuilds both sets from the document's items. AddLinkedbarcode and the RemoveLinkedBarcode
 * overloads update them as lines are added or removed.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Movement.BusinessObjects;
using System;
using System.Collections.Generic;

namespace ralraRex.Movement.Client
{
    public class RefreshBarcodeCachFeature : ObjectControllerFeature
    {
        private readonly Dictionary<string, LinkedBarcode> _linkedBarcodes = new Dictionary<string, LinkedBarcode>();
        private readonly Dictionary<long, LinkedGoods> _linkedGoods = new Dictionary<long, LinkedGoods>();
        private readonly HashSet<string> linkedBarcodesByDoc = new HashSet<string>();
        private readonly HashSet<long> linkedGoodsByDoc = new HashSet<long>();
        private MOVEMENT _editObject;
        public HashSet<string> LinkedBarcodesByDoc { get => linkedBarcodesByDoc; }
        public HashSet<long> LinkedGoodsByDoc { get => linkedGoodsByDoc; }


        public override void AfterLoad(object editObject, MetaData.Core.EEditMode editMode)
        {
            LinkedBarcodesByDoc.Clear();
            LinkedGoodsByDoc.Clear();
            _editObject = (MOVEMENT)editObject;
            _editObject.Items.ForEach(AddLinkedbarcode);
            base.AfterLoad(editObject, editMode);
        }
        /// <summary>
        /// The given dictionaries replace the empty ones from the field initializers and are stored
        /// as passed, so they are shared with the caller.
        /// </summary>
        public RefreshBarcodeCachFeature(Dictionary<string, LinkedBarcode> linkedBarcodes, Dictionary<long, LinkedGoods> linkedGoods)
        {
            _linkedGoods = linkedGoods;
            _linkedBarcodes = linkedBarcodes;
        }
        public void AddLinkedbarcode(MOVEMENT_ITEM item)
        {
            // Goods absent from the linked dictionary add nothing. For goods 5 with barcode keys
            // "A" and "B", the sets become {"A","B"} and {5}.
            if (!_linkedGoods.ContainsKey(item.ID_GOODS))
            {
                return;
            }
            foreach (var keyValuePair in _linkedGoods[item.ID_GOODS].Barcodes)
            {
                if (!LinkedBarcodesByDoc.Contains(keyValuePair.Key))
                {
                    LinkedBarcodesByDoc.Add(keyValuePair.Key);
                }
            }
            if (!LinkedGoodsByDoc.Contains(item.ID_GOODS))
            {
                LinkedGoodsByDoc.Add(item.ID_GOODS);
            }
        }


        public void RemoveLinkedBarcode(MetaData.Client.DataRowItem item)
        {
            // Before AfterLoad runs there is no document. A row whose guid matches no line passes
            // null on, which the overload ignores.
            if (_editObject == null || _editObject.Items == null) return;
            var item2 = _editObject.Items.Find(x => x.ID_MOVEMENT_ITEM_GLOBAL == item.Guid);
            RemoveLinkedBarcode(item2);
        }
        public void RemoveLinkedBarcode(MOVEMENT_ITEM movementItem)
        {
            if (movementItem == null) return;
            if (linkedGoodsByDoc.Contains(movementItem.ID_GOODS))
            {
                foreach (var keyValuePair in _linkedGoods[movementItem.ID_GOODS].Barcodes)
                {
                    if (linkedBarcodesByDoc.Contains(keyValuePair.Key))
                    {
                        linkedBarcodesByDoc.Remove(keyValuePair.Key);
                    }
                }
                linkedGoodsByDoc.Remove(movementItem.ID_GOODS);
            }
        }
    }
}
