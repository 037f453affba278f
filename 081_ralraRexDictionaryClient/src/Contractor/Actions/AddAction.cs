/*
 * Opens the contractor form in add mode through the shared form action.
 */
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    class AddAction : EditFormAction
    {
        public AddAction() : base(EEditMode.emAdd) {}
    }
}
