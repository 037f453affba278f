using System;

namespace ralraRex.Client.Core.MetaComponents
{
    /// <summary>
    /// Какие значения выгружать из справок по кодам и наименованиям
    /// </summary>
    [FlagsAttribute]
    public enum EDictValueMnemocode
    {
        /// <summary>
        /// Flags combine; Name | ID (3) exports both.
        /// </summary>
        Empty = 0,
        Name = 1,
        ID = 2
    }
}
