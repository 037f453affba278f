using System.Reflection;

namespace ralraRex.Kiz.Extensions.ExchangeInfo
{
    /// <summary>
    /// Копирование записей статистики обмена.
    /// </summary>
    public static class ExchangeInfoHelper
    {
        /// <summary>
        /// Новая запись типа <typeparamref name="T"/> со значениями из <paramref name="source"/>.
        /// </summary>
        public static T CreateInfo<T>(IExchangeInfoUnit source) where T : IExchangeInfoUnit, new()
        {
            var result = new T();
            if (source == null)
                return result;

            foreach (var property in typeof(IExchangeInfoUnit).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                property.SetValue(result, property.GetValue(source, null), null);
            return result;
        }
    }
}
