namespace ralraRex.Kiz.Presentations.KizPresentation
{
    /// <summary>
    /// Вид данных кода группы
    /// </summary>
    public interface IKizInfoView
    {
        /// <summary>
        ///     Код получен
        /// </summary>
        event System.Action<string> KizInfoReceived;


        /// <summary>
        ///     Просмотр закрыт
        /// </summary>
        event System.Action ViewClosed;


        /// <summary>
        ///     Задает источник данных
        /// </summary>
        void SetDatasource(object datasource);


        /// <summary>
        ///     Выводит сообщение об ошибке
        /// </summary>
        void WriteError(string error);


        /// <summary>
        ///     Выводит информацию
        /// </summary>
        void WriteInfo(string info);


        /// <summary>
        ///     Выводит сообщение об ожидании
        /// </summary>
        void WriteWait(string wait);


        /// <summary>
        ///     Отображает окно
        /// </summary>
        void Show();
    }
}
