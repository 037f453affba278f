/*
 * A dictionary-select control that keeps a loaded courier service object in step with the chosen
 * value. When the value is about to change, it first loads the new row through
 * CourierServiceController in read-write mode. It then asks the base class whether to cancel, and
 * if the change is cancelled it puts the previous object back. PluginMnemocode supplies the
 * "COURIER_SERVICE" code to the base control.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.InternetOrder.CourierService.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.CourierService.Client
{
    public class UCCourierServiceSelect : MetaPluginDictionarySelectControl
    {
        #region Fields

        private CourierService.BusinessObjects.CourierService courierService;

        #endregion

        #region Properties

        public override string PluginMnemocode
        {
            get { return "COURIER_SERVICE"; }
        }

        public CourierService.BusinessObjects.CourierService CourierService
        {
            get { return courierService; }
        }


        #endregion

        #region Overridable methods

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            var oldItem = courierService;
            // The new object is loaded before the base decides, so CourierService already shows
            // the candidate. A true result from the base means the change was cancelled, and the
            // old object is restored below.
            courierService = (CourierService.BusinessObjects.CourierService)new CourierServiceController().Load(value, EEditMode.ReadWrite);
            bool func = base.OnCancelValueChanging(value);
            if (func)
                courierService = oldItem;
            return func;
        }

        protected override bool OnBeforePluginShow()
        {
            bool func = base.OnBeforePluginShow();
            if (!func)
                return false;
            return true;
        }

        #endregion
    }
}
