/*
 * Runs the ATS classifier group dialog for adding, copying and editing a group. Each public method
 * puts the object being edited in _group, fills ATSGroupEditForm, attaches an OKClick handler and
 * shows the form modally. The handler copies the form fields back into _group and saves it,
 * through Insert for new objects and through Update for existing ones. The handler can reach the
 * object only through _group, so one controller instance should run one dialog at a time.
 */
using System;
using ralraRex.Common.ContextBound;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.ATS_Classifier
{
    internal class ATSClassifierController
    {
        private ATS_CLASSIFIER_BL _businessLogicInterface = null;
        private ATS_CLASSIFIER _group;

        public ATSClassifierController(ATS_CLASSIFIER_BL bl)
        {
            BusinessLogicInterface = bl;
        }

        /// <summary>
        /// The new object exists before the dialog opens, so it is returned even if OKClick never
        /// fires; only the handler inserts it. Its parent is the given id, passed to the form
        /// through IdParentGroup.
        /// </summary>
        public ATS_CLASSIFIER AddNew(long idParentGroup)
        {
            this._group = new ATS_CLASSIFIER();
            using (ATSGroupEditForm ef = new ATSGroupEditForm())
            {
                ef.IdParentGroup = idParentGroup;
                ef.OKClick += new EventHandler<CancelEventArgs>(SaveNew);
                ef.ShowDialog();
                return _group;
            }
        }

        public ATS_CLASSIFIER Copy(ATS_CLASSIFIER group)
        {
            // The dialog writes into a new object built from the source, not into the source
            // instance itself; saving goes through SaveNew, as in AddNew.
            this._group = new ATS_CLASSIFIER(group);
            using (ATSGroupEditForm ef = new ATSGroupEditForm())
            {
                SetEditedValues(ef, this._group);
                ef.OKClick += new EventHandler<CancelEventArgs>(SaveNew);
                ef.ShowDialog();
                return _group;
            }
        }

        public ATS_CLASSIFIER Edit(ATS_CLASSIFIER group)
        {
            // Edit works on the caller's own instance, so changes written on OK are visible
            // through the caller's reference as well.
            this._group = group;
            using (ATSGroupEditForm ef = new ATSGroupEditForm())
            {
                SetEditedValues(ef, this._group);
                ef.OKClick += new EventHandler<CancelEventArgs>(Update);
                ef.ShowDialog();
                return _group;
            }
        }

        private ATS_CLASSIFIER_BL BusinessLogicInterface
        {
            get { return _businessLogicInterface; }
            set { _businessLogicInterface = value; }
        }

        private void SaveNew(object sender, CancelEventArgs e)
        {
            ATSGroupEditForm ef = (ATSGroupEditForm)sender;

            GetEditedValues(ef, _group);
            BusinessLogicInterface.Insert(_group);
        }

        /// <summary>
        /// Update is called through a cast to ContextBoundServerPluginBase, which throws
        /// InvalidCastException if the business logic object is of another type.
        /// </summary>
        private void Update(object sender, CancelEventArgs e)
        {
            ATSGroupEditForm ef = (ATSGroupEditForm)sender;

            GetEditedValues(ef, _group);
            ((ContextBoundServerPluginBase)BusinessLogicInterface).Update(_group);
        }

        /// <summary>
        /// Copies the same three fields as SetEditedValues, in the opposite direction.
        /// </summary>
        private void GetEditedValues(ATSGroupEditForm ef, ATS_CLASSIFIER group)
        {
            group.Mnemocode = ef.GroupCode;
            group.Name = ef.GroupName;
            group.IdParent = ef.IdParentGroup;
        }

        private void SetEditedValues(ATSGroupEditForm ef, ATS_CLASSIFIER group)
        {
            ef.GroupCode = group.Mnemocode;
            ef.GroupName = group.Name;
            ef.IdParentGroup = group.IdParent;
        }
    }
}
