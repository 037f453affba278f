/*
 * Business-logic wrapper for the drug-post export that hands all data work to one
 * DRUGPOST_EXPORT_DALC instance. Both constructors create that instance, and the second also gives
 * it a DbProvider. GetDragpostExportHeader just passes the DALC's result through, and mainDALC
 * exposes the same instance to the base class.
 */
namespace ralraRex.Export.PharmReferenceExport.BusinessLogic
{
    public class DRUGPOST_EXPORT_BL : ralraRex.Common.BusinessLogicBase
    {
        #region private area

        private DRUGPOST_EXPORT_DALC dalc;

        #endregion

        #region constructor

        /// <summary>
        /// class constructor
        /// </summary>
        public DRUGPOST_EXPORT_BL()
        {
            dalc = new DRUGPOST_EXPORT_DALC();
        }

        /// <summary>
        /// class constructor with DbProvider
        /// </summary>
        /// <param name="provider"></param>
        public DRUGPOST_EXPORT_BL(ralraRex.Common.DbProvider provider)
        {
            // The DALC is created first so the provider can be set on it; the parameterless
            // constructor leaves DbProvider at whatever the DALC starts with.
            dalc = new DRUGPOST_EXPORT_DALC();
            dalc.DbProvider = provider;
        }
        #endregion

        #region methods

        public string GetDragpostExportHeader()
        {
            return dalc.GetDragpostExportHeader();
        }

        /// <summary>
        /// Returns the same DALC the methods here use, so base-class operations and this class
        /// share one provider.
        /// </summary>
        public override ralraRex.Common.DALCBase mainDALC
        {
            get { return dalc; }
        }
        #endregion
    }
}
