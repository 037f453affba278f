/*
 * Declares a callback delegate that receives one text string and returns nothing.
 */
using ralraRex.ARMPinpadWrapper;
using System;

namespace ralraRex.Pinpad
{
    internal delegate void TextSetter(String text);

}
