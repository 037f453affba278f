/*
 * Business-logic entry for exporting return acts to the supplier; it adds no logic of its own and
 * exposes a ReturnActExportDALC as its main data access object.
 */
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;

namespace ralraRex.ActReturn.Server
{
    [DisplayNameEx("Экспорт актов возврата поставщику")]
    public class ReturnActExportBL : BusinessLogicBase, IReturnActExportBL
    {
        private ReturnActExportDALC dalc = new ReturnActExportDALC();

        public ReturnActExportBL()
        {
        }

        public override DALCBase mainDALC { get { return this.dalc; } }
    }
}
