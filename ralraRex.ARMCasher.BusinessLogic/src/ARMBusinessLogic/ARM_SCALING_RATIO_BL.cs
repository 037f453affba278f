using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Единицы измерения (коэффициенты фасовки) товаров в БД кассы.
    /// </summary>
    public class ARM_SCALING_RATIO_BL
    {
        private const string Columns =
            "SELECT ID_SCALING_RATIO, ID_GOODS, NUMERATOR, DENOMINATOR, NAME = dbo.fn_scale_name(ID_SCALING_RATIO) FROM SCALING_RATIO ";

        /// <summary>Единица измерения idScalingRatio; null — её нет.</summary>
        public ARM_SCALING_RATIO Load(long idScalingRatio)
        {
            return LocalDb.Query<ARM_SCALING_RATIO>(Columns + "WHERE ID_SCALING_RATIO = @idScalingRatio", new { idScalingRatio }).FirstOrDefault();
        }

        /// <summary>Действующие (не удалённые) единицы измерения товара idGoods.</summary>
        public List<ARM_SCALING_RATIO> List(long idGoods)
        {
            return LocalDb.Query<ARM_SCALING_RATIO>(Columns + "WHERE ID_GOODS = @idGoods AND DATE_DELETED IS NULL", new { idGoods });
        }
    }
}
