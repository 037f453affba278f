// Written for the build: the order form's metro selector was missing from the first commit; it is
// the same as the other internet-order dictionaries' select controls.
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    using ralraRex.InternetOrder.InternetOrderMetro.BusinessObjects;

    /// <summary>
    /// Picks a metro station from the INTERNET_ORDER_METRO plugin dictionary and keeps the matching
    /// business object in InternetOrderMetro.
    /// </summary>
    public class UCInternetOrderMetroSelect : MetaPluginDictionarySelectControl
    {
        #region Свойства

        public override string PluginMnemocode
        {
            get
            {
                return "INTERNET_ORDER_METRO";
            }
        }

        #endregion

        private InternetOrderMetro _internetOrderMetro;

        public InternetOrderMetro InternetOrderMetro
        {
            get
            {
                return _internetOrderMetro;
            }
        }

        /// <summary>
        /// Loads the station for the new row before the base decides; if the base cancels, the
        /// previous object is put back, so InternetOrderMetro stays in step with the kept value.
        /// </summary>
        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            InternetOrderMetro oldMetro = _internetOrderMetro;

            // The "as" cast leaves the field null when Load returns anything that is not an
            // InternetOrderMetro.
            _internetOrderMetro = new InternetOrderMetroController().Load(value, MetaData.Core.EEditMode.Update) as InternetOrderMetro;

            bool cancel = base.OnCancelValueChanging(value);

            if (cancel)
            {
                _internetOrderMetro = oldMetro;
            }

            return cancel;
        }   
        
        /// <summary>
        /// Returns whatever the base returns, false or true.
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
    }
}
