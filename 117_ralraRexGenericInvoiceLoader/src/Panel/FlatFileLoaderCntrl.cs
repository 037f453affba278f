/*
 * Declares callback delegates that return an example file path and a BaseMapper.
 */
using System.Windows.Forms;

namespace ralraRex.GenericInvoiceLoader.Panel
{
    public delegate string GetExampleFile();
    public delegate BaseMapper GetMapper();
}
