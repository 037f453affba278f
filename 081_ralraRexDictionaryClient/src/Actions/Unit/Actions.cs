/*
 * Wires the unit dictionary's add, edit, delete, restore and copy actions to one configuration
 * type. Each action's constructor hands a new UnitDictionaryConfiguration to its base action. That
 * configuration supplies the edit dialog and fetches the UNIT_BL business logic from BLProvider on
 * demand, so all five actions use the same form type and the same source of business logic.
 */
namespace ralraRex.Dictionary.Client.Actions.Unit
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.Dictionary.Client.Tools.DictionaryActions;
    using ralraRex.Dictionary.Server;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Common;

    class UnitDictionaryConfiguration : DictionaryActionConfiguration
    {
        public override ralraRex.Controls.Windows.DialogBase CreateNewEditForm()
        {
            // Returns a new dialog on every call, so each add or edit gets its own form instance.
            return new UnitForm();
        }

        UNIT_BL businessLogicInterface = null;
        public override Interfaces.IDictionaryBL BusinessLogicInterface
        {
            get
            {
                // The lookup runs once per configuration instance and is then cached; since every
                // action builds its own configuration, each action object does its own lookup, and
                // the cast throws if the provider returns another type.
                if (businessLogicInterface == null)
                    businessLogicInterface = (UNIT_BL)BLProvider.Instance.GetBL(typeof(UNIT_BL));
                return businessLogicInterface;
            }
        }
    }

    // Произвести действия на событие : Добавление новой строки
    class AddAction : DictionaryAddAction
    {
        public AddAction() : base(new UnitDictionaryConfiguration()) { }
    }

    // Произвести действия на событие : редактирование строки
    class EditAction : DictionaryEditAction
    {
        public EditAction() : base(new UnitDictionaryConfiguration()) { }
    }

    // Произвести действия на событие : удаление строки
    class DeleteAction : DictionaryDeleteAction
    {
        public DeleteAction() : base(new UnitDictionaryConfiguration()) { }
    }

    // Произвести действия на событие : восстановление строки
    class RestoreAction : DictionaryRestoreAction
    {
        public RestoreAction() : base(new UnitDictionaryConfiguration()) { }
    }

    // Произвести действия на событие : Копирование
    class CopyAction : DictionaryCopyAction
    {
        public CopyAction() : base(new UnitDictionaryConfiguration()) { }
    }
}
