/*
 * Defines the DBF code page choices; Windows and Dos are aliases with the same values as WIN and
 * DOS.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Windows.Forms;

namespace ralraRex.Export1c.Client
{
    public enum EDbfCodePage
    {
        WIN,
        DOS,
        DEFAULT,

        // Синонимы: кодировка Windows и DOS.
        Windows = WIN,
        Dos = DOS
    }
}
