/*
 * Container business object that holds a validatable list of unloaded items. Validation events
 * raised through the list are forwarded to any subscriber of the public ValidateItem delegate. Its
 * row identity properties return fixed empty values, so it carries no row of its own.
 */
using System;

using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.RobotUnloadedItems
{
    internal class ROBOT_UNLOADED: IBusinessObject
    {
        public ValidationHandler ValidateItem;

        private ValidatableList<ROBOT_UNLOADED_ITEM> _items;

        public ROBOT_UNLOADED()
        {
            _items = new ValidatableList<ROBOT_UNLOADED_ITEM>(OnValidateItem);
        }

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return string.Empty; }
        }

        [XmlProperty("ITEM")]
        public ValidatableList<ROBOT_UNLOADED_ITEM> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        private void OnValidateItem(object sender,ValidationArgs e)
        {
            // With no subscriber attached, the validation event is ignored.
            if (ValidateItem != null)
                ValidateItem(sender, e);
        }
    }
}
