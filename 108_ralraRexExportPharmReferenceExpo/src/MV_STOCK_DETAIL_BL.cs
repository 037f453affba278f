/*
 * Business-logic shell for MV_STOCK_DETAIL that owns one MV_STOCK_DETAIL_DALC and exposes it as
 * mainDALC. It adds no methods of its own, so all work goes through the base class.
 */
using ralraRex.Common;
namespace ralraRex.Export.PharmReferenceExport.BusinessLogic
{
    public class MV_STOCK_DETAIL_BL : BusinessLogicBase
    {
        #region private area

        private MV_STOCK_DETAIL_DALC dalc;

        #endregion

        #region constructor

        /// <summary>
        /// class constructor
        /// </summary>
        public MV_STOCK_DETAIL_BL()
        {
            dalc = new MV_STOCK_DETAIL_DALC();
        }

        /// <summary>
        /// class constructor with DbProvider
        /// </summary>
        /// <param name="provider"></param>
        public MV_STOCK_DETAIL_BL(DbProvider provider)
        {
            // Sets the provider on the new DALC so that base-class calls use it.
            dalc = new MV_STOCK_DETAIL_DALC();
            dalc.DbProvider = provider;
        }
        #endregion

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }
    }
}
