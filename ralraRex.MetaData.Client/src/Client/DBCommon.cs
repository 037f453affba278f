using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Общие действия с командами базы данных.
    /// </summary>
    public static class DBCommon
    {
        /// <summary>
        /// Добавляет к команде параметры метаданных (только с именем вида @ИМЯ), каждый - объектом
        /// типа parameterType. Параметр с тем же именем второй раз не добавляется.
        /// </summary>
        public static void AddParameters(IDbCommand command, Type parameterType, IEnumerable<MetaParameter> parameters)
        {
            foreach (MetaParameter parameter in parameters)
            {
                if (string.IsNullOrEmpty(parameter.Name) || !parameter.Name.StartsWith("@") || command.Parameters.Contains(parameter.Name))
                    continue;
                IDbDataParameter dbParameter = (IDbDataParameter)Activator.CreateInstance(parameterType);
                dbParameter.ParameterName = parameter.Name;
                dbParameter.Value = parameter.GetDbValue();
                command.Parameters.Add(dbParameter);
            }
        }
    }
}
