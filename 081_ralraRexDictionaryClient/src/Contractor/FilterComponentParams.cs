/*
 * An empty parameter type for contractor filter components; it holds no data and its constructor
 * does nothing.
 */
namespace ralraRex.Dictionary.Client.Contractor
{
    #region Contractor Filter Component Classes

    public class FilterComponentParams
    {
        #region Contructors
        public FilterComponentParams()
        {
        }
        #endregion

    }

    #endregion
}
