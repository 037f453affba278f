/*
 * Contract for listing outer and inner records by a text filter and binding an outer id to an
 * inner id, or unbinding it.
 */
using System.Collections;

namespace ralraRex.ExpandedRangeImport.Client.Interfases
{
    public interface ISynchronizeBusinessLogic
    {
        #region Methods

        void Unbind(long outerId);
        void Bind(long outerId, long innerId);
        IList GetListInnerObjects(string filter);
        IList GetListOuterObjects(string filter);

        #endregion //Methods
    }
}
