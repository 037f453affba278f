using System;
using ralraRex.Dictionary.Client.BusinessObjects;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// One document line: goods, quantity and goods classifier id.
    /// </summary>
    public interface IRequestDocItem
    {
        long IdGoods { get; }
        decimal Quantity { get; }
        Guid IdGoodsClassifier { get; }
    }
}
