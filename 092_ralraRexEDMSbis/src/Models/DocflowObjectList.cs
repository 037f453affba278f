/*
 * Typed wrapper that converts between a List<T> and the library's object list. The parsing
 * constructor makes one T per library entry through the parameterless constructor and Parse, and
 * Create turns each item back into a library object in list order.
 */
using System;
using System.Collections.Generic;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class DocflowObjectList<T> : IDocflowObjectList where T : IDocflowObject, new()
    {
        /// <summary>
        /// Starts with an empty list, so Create on a fresh instance yields an empty library list;
        /// the parsing constructor chains here before filling.
        /// </summary>
        public DocflowObjectList()
        {
            List = new List<T>();
        }

        public DocflowObjectList(DocflowAXLib.ISimpleObjectList simpleObjectList):
            this()
        {
            if (simpleObjectList == null)
                throw new ArgumentNullException("simpleObjectList");

            for (int i = 0; i < simpleObjectList.count; i++)
            {
                // T's Parse must be supported: for a type whose Parse throws
                // NotSupportedException, any non-empty source list makes this constructor throw.
                var item = new T();
                item.Parse(simpleObjectList.At(i));
                List.Add(item);
            }
        }

        public List<T> List { get; set; }

        public DocflowAXLib.SimpleObjectList Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObjectList();

            foreach(T item in List)
                result.Add(item.Create(docflow));

            return result;
        }
    }
}
