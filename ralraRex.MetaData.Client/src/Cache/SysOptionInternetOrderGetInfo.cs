using System;

namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Получение сведений интернет-заказов (системная опция, XML): способ и глубина в днях.
    /// </summary>
    [Serializable]
    public class SysOptionInternetOrderGetInfo
    {
        public string Value { get; set; }

        public int Days { get; set; }
    }
}
