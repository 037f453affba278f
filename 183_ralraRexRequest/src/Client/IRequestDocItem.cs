/*
 * One goods line of a request: goods id, quantity, classifier.
 */
using System;

namespace ralraRex.Request.Client
{
    public interface IRequestDocItem
    {
        long IdGoods { get; }
        decimal Quantity { get; }
        Guid IdGoodsClassifier { get; }
    }
}
