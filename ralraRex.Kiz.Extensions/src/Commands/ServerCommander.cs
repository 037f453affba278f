using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Выполнение команды на стороне сервиса: параметр читается из JSON, результат пишется в JSON.
    /// </summary>
    public static class ServerCommander
    {
        /// <summary>
        /// Выполнить команду; null - проверка связи, ответ содержит данные запроса.
        /// </summary>
        public static CommandResponse Run(ICommand command, CommandRequest request)
        {
            var response = new CommandResponse { Session = request.Session };
            if (command == null)
            {
                response.Result = request.Data;
                return response;
            }

            var parameter = string.IsNullOrWhiteSpace(request.Data)
                ? null
                : Newtonsoft.Json.JsonConvert.DeserializeObject(request.Data, command.ParameterType);
            var result = command.Execute(parameter);
            response.Result = GTINUtils.Write(Kz.Json, result);
            return response;
        }
    }
}
