/*
 * Contracts: objects build a SimpleObject from a docflow and parse one back; lists only build a
 * SimpleObjectList.
 */
using DocflowAXLib;

namespace ralraRex.EDM.Sbis.Interfaces
{
    internal interface IDocflowObject
    {
        SimpleObject Create(DocflowAXLib.IDocflow docflow);
        void Parse(ISimpleObject simpleObject);
    }

    internal interface IDocflowObjectList
    {
       SimpleObjectList Create(IDocflow docflow);
    }

 
}
