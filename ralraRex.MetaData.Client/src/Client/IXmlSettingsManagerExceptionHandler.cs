using System;
using System.Windows.Forms;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Что делать при ошибке чтения или записи настроек: Retry - повторить, прочее - закончить с
    /// этим ответом.
    /// </summary>
    public interface IXmlSettingsManagerExceptionHandler
    {
        DialogResult Handle(Exception exception, bool saving);
    }
}
