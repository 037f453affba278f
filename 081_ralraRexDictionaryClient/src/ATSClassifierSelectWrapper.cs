/*
 * Wraps a selection plugin control so the selected record can be read and set as an ATS classifier
 * id, with the id stored in the base wrapper's SelectedMasterId. The full business object is
 * loaded from its business-logic layer on demand, and the plugin is identified to the base wrapper
 * by a fixed code.
 */
namespace ralraRex.Dictionary.Client
{
    using System.ComponentModel;

    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;

    public class ATSClassifierSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "ATS_Classifier";

        public ATSClassifierSelectWrapper()
        {
            // The handler is attached once, when the wrapper is built, and stays attached for the
            // life of the wrapper.
            this.PluginControl.Selecting += this.OnSelecting;
        }

        public long IdAtsClassifier
        {
            get
            {
                return this.SelectedMasterId;
            }

            set
            {
                this.SelectedMasterId = value;
            }
        }

        /// <summary>
        /// Each read runs a fresh Load for the current id instead of returning a cached object.
        /// </summary>
        public ATS_CLASSIFIER AtsClassifier
        {
            get
            {
                var atsClassifierBl = (ATS_CLASSIFIER_BL) BLProvider.Instance.GetBL(typeof(ATS_CLASSIFIER_BL));
                return atsClassifierBl.Load(this.IdAtsClassifier);
            }
        }

        protected override string PluginCode
        {
            get
            {
                return pluginCode;
            }
        }

        private void OnSelecting(object sender, CancelEventArgs cea)
        {
        }

        private bool IsRowSelected()
        {
            // An id of zero counts as no selection.
            return this.IdAtsClassifier != 0;
        }
    }
}
