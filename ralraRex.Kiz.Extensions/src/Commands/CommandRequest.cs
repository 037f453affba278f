namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Запрос выполнения команды: сеанс, полное имя типа команды, полное имя типа параметра и параметр в JSON.
    /// Пустая команда - проверка связи (ответ повторяет данные).
    /// </summary>
    public class CommandRequest
    {
        public string Session { get; set; }

        public string Command { get; set; }

        public string Parameter { get; set; }

        public string Data { get; set; }
    }
}
