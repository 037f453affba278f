/*
 * A dictionary select control bound to the INTERNET_ORDER_STATE plugin that keeps a fully loaded
 * state object for the selected row. On each value change it first loads the object through the
 * controller, then lets the base class decide whether to cancel. If the change is cancelled, the
 * previous object is put back, so the property only follows accepted selections.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    using ralraRex.InternetOrder.InternetOrderState.BusinessObjects;

    public class UCInternetOrderStateSelect : MetaPluginDictionarySelectControl
    {
        #region Свойства

        public override string PluginMnemocode
        {
            get
            {
                return "INTERNET_ORDER_STATE";
            }
        }

        #endregion

        /// <summary>
        /// Stays null until a value change loads a state, and the as cast leaves it null if Load
        /// returns another type.
        /// </summary>
        private InternetOrderState _internetOrderState;

        public InternetOrderState InternetOrderState
        {
            get
            {
                return _internetOrderState;
            }
        }

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            InternetOrderState oldOrderState = _internetOrderState;

            _internetOrderState = new InternetOrderStateController().Load(value, MetaData.Core.EEditMode.Update) as InternetOrderState;

            bool cancel = base.OnCancelValueChanging(value);

            if (cancel)
            {
                _internetOrderState = oldOrderState;
            }

            return cancel;
        }   
        
        /// <summary>
        /// Yields false only when the base refuses to show the plugin, otherwise true.
        /// </summary>
        protected override bool OnBeforePluginShow()
        {
            bool retVal = base.OnBeforePluginShow();

            if (retVal == false)
            { 
                return false; 
            }
            
            return true;
        }  

        private void SetFilter()
        { }
    }
}
