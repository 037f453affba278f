/*
 * Dictionary selection control for the INTERNET_ORDER_DELIVERY_TIME plugin that, alongside the
 * selected row, keeps the full delivery time business object loaded for that row. When the
 * selected value is about to change, the object for the new row is loaded first and kept only if
 * the base class does not cancel the change, so InternetOrderDeliveryTime reflects the last
 * accepted selection.
 */
using System.Windows.Forms;

using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects;

namespace ralraRex.InternetOrder.InternetOrderDeliveryTime.Client
{
	public class UCInternetOrderDeliveryTimeSelect : MetaPluginDictionarySelectControl
    {
        /// <summary>
        /// Object for the last accepted selection; stays null until a value change goes through.
        /// </summary>
        private ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime _InternetOrderDeliveryTime = null;

        public override string PluginMnemocode
        {
            get { return "INTERNET_ORDER_DELIVERY_TIME"; }
        }

        public ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime InternetOrderDeliveryTime
        {
            get { return _InternetOrderDeliveryTime; }
        }

        protected override bool OnCancelValueChanging(DataRowItem newValue)
        {
            ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime old_value = _InternetOrderDeliveryTime;
            // The new object is loaded in Edit mode and stored before the base check runs, and the
            // previous one is held in old_value so it can be put back.
            _InternetOrderDeliveryTime = (ralraRex.InternetOrder.InternetOrderDeliveryTime.BusinessObjects.InternetOrderDeliveryTime)(new InternetOrderDeliveryTimeController().Load(newValue, ralraRex.MetaData.Core.EEditMode.Edit));
            // A true result cancels the change: the previous object is restored so the field still
            // matches the unchanged selection, and true is passed on.
            if (base.OnCancelValueChanging(newValue))
            {
                _InternetOrderDeliveryTime = old_value;
                return true;
            }
            return false;
        }

        protected override bool OnBeforePluginShow()
        {
            if (!base.OnBeforePluginShow())
                return false;
            return true;
        }

        private void SetFilter()
        {
        }
 
        public UCInternetOrderDeliveryTimeSelect()
        {
        }
    }
}
