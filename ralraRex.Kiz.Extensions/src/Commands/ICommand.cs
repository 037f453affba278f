using System;

namespace ralraRex.Kiz.Extensions.Commands
{
    /// <summary>
    /// Команда, выполняемая сервисом eF по запросу клиента (<see cref="ServerCommander"/>).
    /// </summary>
    public interface ICommand
    {
        /// <summary>Тип параметра команды.</summary>
        Type ParameterType { get; }

        /// <summary>Выполнить команду и вернуть результат.</summary>
        object Execute(object parameter);
    }
}
