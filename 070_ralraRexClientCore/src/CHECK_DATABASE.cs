using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Client.Core
{
    /// <summary>
    /// Проверка базы данных из списка проверок: что проверяется и может ли проверка исправить
    /// найденное. IS_RUN и IS_CORRECT отмечает пользователь перед запуском.
    /// </summary>
    public class CHECK_DATABASE
    {
        private bool isRun = true;

        [TableKeyField]
        public long ID_CHECK_DATABASE { get; set; }

        [Grid(Caption = "Выполнить", ReadOnly = false)]
        public bool IS_RUN
        {
            get { return isRun; }
            set { isRun = value; }
        }

        [TableField]
        [Grid(Caption = "Проверка")]
        public string NAME { get; set; }

        [TableField]
        [Grid(Caption = "Описание")]
        public string DESCRIPTION { get; set; }

        /// <summary>Проверка умеет исправлять найденные ошибки.</summary>
        [TableField]
        [Grid(Caption = "Исправляет")]
        public bool IS_CORRECTABLE { get; set; }

        /// <summary>Исправлять найденное (только для исправляющих проверок).</summary>
        [Grid(Caption = "Исправлять", ReadOnly = false)]
        public bool IS_CORRECT { get; set; }
    }
}
