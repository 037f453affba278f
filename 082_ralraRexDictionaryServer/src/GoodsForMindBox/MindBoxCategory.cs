/*
 * One catalogue category; a category whose ParentId is Guid.Empty is written without a parentId
 * attribute.
 */
using System;

namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    internal class MindBoxCategory
    {
        public Guid CategoryId { get; set; }

        public Guid ParentId { get; set; }

        public string Name { get; set; }
    }
}
