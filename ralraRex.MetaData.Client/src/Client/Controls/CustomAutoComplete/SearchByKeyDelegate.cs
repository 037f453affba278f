using System.Collections.Generic;

namespace ralraRex.MetaData.Client.Controls.CustomAutoComplete
{
    /// <summary>
    /// Подсказки для введённого текста key; null - подсказок нет.
    /// </summary>
    public delegate IEnumerable<string> SearchByKeyDelegate(object sender, string key);
}
