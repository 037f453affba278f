using System.Data;

namespace ralraRex.Server.Core
{
    /// <summary>
    /// Распределение резерва
    /// </summary>
    public enum EReserveDirection
    {

        /// <summary>
        /// Members have no explicit values, so they are numbered 0 to 3 in this order. Reordering
        /// changes their numbers.
        /// </summary>
        Add2Reserve,        // Пополнение резерва - без расхода подразделения
        Reserve2Add,        // Расход резерва - возврат в подразделение  - без расхода подразделения
        Reserve2Sub,        // Расход резерва с расходом подразделения
        Sub2Reserve         // Возврат расхода транзакции в резерв подразделения

    }
    public interface IREPORTS_BL
    {
        DataSet GetData(string procedure, string xmlParam);
        DataSet GetData(string procedure, string xmlParam, string connectionString); 
    }
}
