/*
 * Declares a delegate that takes a string to set as text.
 */
namespace ralraRex.ARMCasherNew.Forms
{
    internal delegate void TextSetter(string text);
}
