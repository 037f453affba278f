/*
 * Checks a line bound for a stock robot against the robot's distribution matrix. A stored
 * procedure returns how much of the goods can still be loaded, and the line fails if it asks for
 * more or if the goods are missing from the matrix.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.Movement.BusinessObjects;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Client;
using StockRobotSetting = ralraRex.StockRobot.Client.StockRobotSetting;
using System;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.Movement.Client.Validation
{

    /// <summary>
    /// Провека на матрицы от StockRobot-а
    /// </summary>
    internal class InvalidMatrixValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public InvalidMatrixValidationError(MOVEMENT movement, MOVEMENT_ITEM movementItem)
        {
            // Skipped when the destination is not a robot store, or is a robot of type
            // GOODS_LIST_ONLY_QUANTITY, so only the other robot types are checked against the
            // matrix.
            if (!RobotManager.Instance.IsStockRobot(movement.ID_STORE_TO) || RobotManager.Instance.IsStockRobot(movement.ID_STORE_TO, StockRobotSetting.RobotType.GOODS_LIST_ONLY_QUANTITY))
                return;

            // The procedure gets the destination store, the movement's global id, the goods id and
            // the requested quantity.
            SqlCommand sqlCommand = new SqlCommand("USP_ROBOT_VALIDATE_ITEM_WITH_MATRIX") { CommandType = CommandType.StoredProcedure };
            sqlCommand.Parameters.Add("@ID_STORE_TO", SqlDbType.BigInt).Value = movement.ID_STORE_TO;
            sqlCommand.Parameters.Add("@ID_MOVEMENT_GLOBAL", SqlDbType.UniqueIdentifier).Value = movement.ID_MOVEMENT_GLOBAL;
            sqlCommand.Parameters.Add("@ID_GOODS", SqlDbType.BigInt).Value = movementItem.ID_GOODS;
            sqlCommand.Parameters.Add("@QUANTITY", SqlDbType.BigInt).Value = movementItem.QUANTITY;

            // RunSqlCommand takes the command by ref and returns a DataSet; only the first row of
            // the first table is read.
            DataSet ds = MultiServerBL.RunSqlCommand(ref sqlCommand);

            DataRow row;
            decimal Q;
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                row = ds.Tables[0].Rows[0];
                Q = Convert.ToDecimal(row["QUANTITY"]);

                // Example: a requested QUANTITY of 10 with an available Q of 7 fails and the
                // message shows 7; a Q of 10 or more passes and sets no message.
                if (Q < movementItem.QUANTITY)
                {
                    _message = "Указано неверное количество, по матрице с учетом остатков и резерва доступно загрузить: " + Q;
                    _summaryMessage = $"Указано неверное количество для товара : {movementItem.GOODS_NAME}";
                }
            }
            else
            {
                // No table or no row means the goods are not in the matrix, and that is an error
                // whatever the quantity.
                _message = "Не найден товар в матрице распределения";
                _summaryMessage = "Не найден товар в матрице распределения";
            }
        }
    }
}
