/*
 * ToGroupAction variant whose base constructor flag is always true.
 */
namespace ralraRex.Dictionary.Client.Actions.Goods
{
    class MoveToGroupAction : ToGroupAction
    {
        public MoveToGroupAction()
            : base(true)
        {
        }
    }
}
