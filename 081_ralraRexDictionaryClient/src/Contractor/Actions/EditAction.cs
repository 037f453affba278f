/*
 * Sets EEditMode.Edit through the EditFormAction base constructor; all behaviour is inherited.
 */
using ralraRex.Interfaces;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    class EditAction : EditFormAction
    {
        public EditAction() : base(EEditMode.Edit)
        {
        }
    }
}
