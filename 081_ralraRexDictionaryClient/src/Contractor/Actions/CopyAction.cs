/*
 * Sets EEditMode.Copy through the EditFormAction base constructor; all behaviour is inherited.
 */
using ralraRex.Interfaces;
using System.Collections.Generic;


namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    class CopyAction : EditFormAction
    {
        public CopyAction() : base(EEditMode.Copy)
        {
        }
    }
}
