using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects
{
  /// <summary>
  /// Модель ответа фискального бокса
  /// </summary>
  /// <typeparam name="T">Тип объекта, инкапсулируемого в ответе</typeparam>
  internal class Response<T>
  {
    /// <summary>
    /// Массив с данными, возвращается только при успешном завершении запроса
    /// </summary>
    [JsonProperty("data")]
    public T Data { get; set; }
    
    /// <summary>
    /// Массив с ошибкой, возвращается только если метод выполнен неуспешно
    /// </summary>
    [JsonProperty("error")]
    public Error Error { get; set; }
    
    /// <summary>
    /// Было ли выполнение метода успешным
    /// </summary>
    [JsonProperty("is_success")]
    public bool IsSuccess { get; set; }
  }
}
