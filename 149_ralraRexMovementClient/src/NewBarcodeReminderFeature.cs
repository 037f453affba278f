using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client
{
    /// <summary>
    ///  Запоминает признак новых штрихкодов и подставляет его в новые документы.
    /// </summary>
    internal class NewBarcodeReminderFeature : ObjectControllerFeature
    {
        /// <summary>
        /// Stored as "1" or "0" under one registry key shared by all movement documents.
        /// </summary>
        private void SaveNewBarcodeCheck(bool newBarcode)
        {
            Utils.RegistrySave("MOVEMENT_NEW_BARCODE", newBarcode ? "1" : "0");
        }

        /// <summary>
        /// Returns true only when the stored value is "1"; the out value matches the returned value
        /// and the caller applies it only on true.
        /// </summary>
        private bool LoadNewbarCodeCheck(out bool newBarcode)
        {
            newBarcode = false;
            var result = Utils.RegistryLoad("MOVEMENT_NEW_BARCODE", null);

            if (string.IsNullOrEmpty(result))
            {
                return false;
            }
            else
            {
                newBarcode = result == "1";
                return newBarcode;
            }
        }

        public override void AfterSave(object editObject, EEditMode editMode)
        {
            // Only new documents record the option, so editing an older document leaves the
            // remembered value as it was.
            if (editMode != EEditMode.New) return;
            var obj = editObject as MOVEMENT;

            SaveNewBarcodeCheck(obj.NEW_BARCODE);
        }

        public override void AfterLoad(object editObject, EEditMode editMode)
        {
            // The remembered value is applied only to new documents and only when it was stored as
            // true.
            if (editMode != EEditMode.New) return;
            var obj = editObject as MOVEMENT;
            if (LoadNewbarCodeCheck(out bool result))
            {
                obj.NEW_BARCODE = result;
            }
        }
    }
}
