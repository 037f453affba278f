/*
 * Binds the unsatisfied demand reason dictionary's add, delete, edit, restore and copy actions to
 * one configuration type, which creates the reason edit form and obtains
 * UNSATISFIED_DEMAND_REASON_BL on demand. Each action builds its own configuration instance
 * through its base constructor. Delete and restore extend the base behaviour by reloading the grid
 * after the base action runs, so the grid shows the changed row state; the other actions rely
 * entirely on their base classes.
 */
namespace ralraRex.Dictionary.Client.UnsatisfiedDemand
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Data;

    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using ralraRex.Dictionary.Client.Tools.DictionaryActions;
    using ralraRex.Dictionary.Server;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Common;

    class UnsatisfiedDemandReasonDictionaryConfiguration : DictionaryActionConfiguration
    {
        public override ralraRex.Controls.Windows.DialogBase CreateNewEditForm()
        {
            return new UnsatisfiedDemandReasonForm();
        }
        UNSATISFIED_DEMAND_REASON_BL businessLogicInterface = null;
        public override Interfaces.IDictionaryBL BusinessLogicInterface
        {
            get
            {
                // Cached per configuration instance after the first lookup; the cast throws if the
                // provider returns a different business logic type.
                if (businessLogicInterface == null)
                    businessLogicInterface = (UNSATISFIED_DEMAND_REASON_BL)BLProvider.Instance.GetBL(typeof(UNSATISFIED_DEMAND_REASON_BL));
                return businessLogicInterface;
            }
        }
    }

    // Произвести действия на событие : Добавление новой строки
    class UnsatisfiedDemandReasonAdd : DictionaryAddAction
    {
        public UnsatisfiedDemandReasonAdd() : base(new UnsatisfiedDemandReasonDictionaryConfiguration()) { }
    }

    // Произвести действия на событие : удаление строки
    class UnsatisfiedDemandReasonDelete : DictionaryDeleteAction
    {
        public UnsatisfiedDemandReasonDelete()
            : base(new UnsatisfiedDemandReasonDictionaryConfiguration())
        { }
        public override void Execute(MetaData.Core.IGridController gridController, DataRow row)
        {
            // The base delete runs first and the refresh follows, so if the base call throws, the
            // grid is not reloaded.
            base.Execute(gridController, row);
            gridController.RefreshData();
        }
    }

    // Произвести действия на событие : Редактировать
    class UnsatisfiedDemandReasonEdit : DictionaryEditAction
    {
        public UnsatisfiedDemandReasonEdit() : base(new UnsatisfiedDemandReasonDictionaryConfiguration()) { }
    }

    // Произвести действия на событие : Восстановить
    class UnsatisfiedDemandReasonRestore : DictionaryRestoreAction
    {
        public UnsatisfiedDemandReasonRestore()
            : base(new UnsatisfiedDemandReasonDictionaryConfiguration())
        { }
        public override void Execute(MetaData.Core.IGridController gridController, DataRow row)
        {
            // As with delete, the grid reloads only after the base restore returns normally,
            // picking up the restored row's new state.
            base.Execute(gridController, row);
            gridController.RefreshData();
        }
    }

    // Произвести действия на событие : Копирование
    class UnsatisfiedDemandReasonCopy : DictionaryCopyAction
    {
        public UnsatisfiedDemandReasonCopy() : base(new UnsatisfiedDemandReasonDictionaryConfiguration()) { }
    }
}
