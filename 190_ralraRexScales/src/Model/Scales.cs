using System;
using System.Net;
using System.ComponentModel;

namespace ralraRex.Scales.Model
{
    /// <summary>
    /// Весы
    /// </summary>
    public class Scales
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public Guid? IdScales { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [Description("Наименование")]
        public string Name { get; set; }

        /// <summary>
        /// IP-адрес
        /// </summary>
        [Description("IP-адрес")]
        public IPAddress IPAddress { get; set; }

        /// <summary>
        /// Пароль для доступа к весам
        /// </summary>
        [Description("Пароль для доступа к весам")]
        public int Pwd { get; set; }

        /// <summary>
        /// Статус
        /// </summary>
        [Description("Статус")]
        public string Status { get; set; }

        public override string ToString()
        {
            return $"{Name} ({IPAddress})";
        }
    }
}
