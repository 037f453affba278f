/*
 * A BindingList of INT_COLOR_PAIR items that adds nothing beyond a parameterless constructor, so
 * bound controls get the base list-change notifications.
 */
using ralraRex.Dictionary.BusinessObjects;
using System.ComponentModel;

namespace ralraRex.Client.Core.BusinessObjects
{
    public class INT_COLOR_PAIR_LIST : BindingList<INT_COLOR_PAIR>
    {
        public INT_COLOR_PAIR_LIST()
        {
        }
    }
}
