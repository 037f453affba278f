/*
 * Enumerates the value kinds a data converter handles, numbered from one.
 */
using System;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.DataConverter
{
    public enum DataType
    {
        String = 1,
        Currency,
        Amount,
        Uint,
        DateTime,
        Array,
        Struct
    }
}
