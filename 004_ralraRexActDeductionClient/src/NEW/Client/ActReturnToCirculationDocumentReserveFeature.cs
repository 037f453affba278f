/*
 * Overrides each shown hook of DocumentReserveFeature with an empty body, so loading, validation,
 * saving, form closing and load completion add no work here, while IsEnabled reports the feature
 * as on for any edit object.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
    public class ActReturnToCirculationDocumentReserveFeature : DocumentReserveFeature
    {
        public override void AfterLoad(Object editObject, EEditMode editMode)
        {
        }

        public override void AfterValidate(Object editObject, EEditMode editMode)
        {
        }

        public override void AfterSave(Object editObject, EEditMode editMode)
        {
        }

        public override void BeforeValidate(object editObject, EEditMode editMode)
        {
        }

        public override void EditingFormClosing(Object editObject, Boolean isReadOnly, Form editingForm, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// The argument is never read, so this returns true even for null.
        /// </summary>
        public override Boolean IsEnabled(Object editObject)
        {
            return true;
        }

        public override void LoadComplete(Object editObject, Boolean isReadOnly, EEditMode editMode)
        {
        }
    }
}
