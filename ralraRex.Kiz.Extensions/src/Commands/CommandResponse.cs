namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Ответ на команду: сеанс запроса, результат в JSON, отчет об ошибке (<see cref="CommandTicket"/> в JSON).
    /// </summary>
    public class CommandResponse
    {
        public string Session { get; set; }

        public string Result { get; set; }

        public string Report { get; set; }
    }
}
