using ralraRex.Export.PharmReferenceExport.BusinessObjects;

namespace ralraRex.Export.PharmReferenceExport.BusinessLogic
{
    /// <summary>
    /// Business-logic wrapper for saving links between registry codes and drug names; all work is
    /// passed to the DALC.
    /// </summary>
    public class EGK_TO_COD_BL : ralraRex.Common.BusinessLogicBase
    {
        #region private area

        private EGK_TO_COD_DALC dalc;

        #endregion

        #region constructor

        /// <summary>
        /// class constructor
        /// </summary>
        public EGK_TO_COD_BL()
        {
            dalc = new EGK_TO_COD_DALC();
        }

        /// <summary>
        /// class constructor with DbProvider
        /// </summary>
        /// <param name="provider"></param>
        public EGK_TO_COD_BL(ralraRex.Common.DbProvider provider)
        {
            // Passing a provider lets the caller share its connection source with this instance.
            dalc = new EGK_TO_COD_DALC();
            dalc.DbProvider = provider;
        }
        #endregion
        #region methods
        /// <summary>
        /// Добавить или обновить связь ЕГК с наименованием препарата
        /// </summary>
        /// <param name="egkToCod">Связь ЕГК с наименованием препарата</param>
        public void InsertUpdate(EGK_TO_COD egkToCod)
        {
            dalc.InsertUpdate(egkToCod);
        }

        public override ralraRex.Common.DALCBase mainDALC
        {
            get { return dalc; }
        }


        #endregion
    }
}
