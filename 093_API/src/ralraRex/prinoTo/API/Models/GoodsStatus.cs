using System;

namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Есть ли товар с данным глобальным идентификатором в базе
    /// </summary>
    public class GoodsStatus
    {
        public Guid IdGoodsGlobal { get; set; }

        public bool Exists { get; set; }
    }
}
