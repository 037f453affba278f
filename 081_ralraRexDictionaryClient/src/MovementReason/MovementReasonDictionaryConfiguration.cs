/*
 * Gives the shared dictionary actions the Перемещение ДС edit dialog and business-logic object.
 * Each action constructor creates its own instance of this configuration.
 */
using ralraRex.Common;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.Client.MovementReason.Actions;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server.MovementReason;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.MovementReason
{
    class MovementReasonDictionaryConfiguration : DictionaryActionConfiguration
    {
        // Кэширование объекта бизнес-логики, так как он используется в нескольких действиях
        private MOVEMENT_REASON_BL businessLogicInterface;

        public override DialogBase CreateNewEditForm()
        {
            return new MovementReasonForm();
        }

        public override IDictionaryBL BusinessLogicInterface
        {
            // The business-logic object is fetched from BLProvider on first access and reused for
            // later reads, but only within the same configuration instance.
            get { return businessLogicInterface ?? (businessLogicInterface = (MOVEMENT_REASON_BL)BLProvider.Instance.GetBL(typeof(MOVEMENT_REASON_BL))); }
        }
    }
}
