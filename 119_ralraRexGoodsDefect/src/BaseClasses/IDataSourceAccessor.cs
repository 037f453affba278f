namespace ralraRex.GoodsDefect.BaseClasses
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Интерфейс для доступа к таблицам и файлам, используемым в качестве источников для заполнения классификаторов актов СП
    /// </summary>
    public interface IDataSourceAccessor
    {
        /// <summary>
        /// Получение имен полей в таблице  - источнике данных
        /// </summary>
        /// <param name="uri">Указатель на источник данных</param>
        /// <returns></returns>
        List<string> GetFields(string uri);
        /// <summary>
        /// Получение специального объекта для перебора строк
        /// </summary>
        /// <param name="uri">Указатель на источник данных</param>
        /// <returns></returns>
        IEnumerator GetRowEnumerator(string uri);
        /// <summary>
        /// Получение значения по имени поля для текущей строки
        /// </summary>
        /// <param name="row"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        object GetValue(object row, string fieldName);
        /// <summary>
        /// Получение строки по индексу
        /// </summary>
        /// <param name="index">индекс строки</param>
        /// <returns>Объект данных</returns>
        object GetRow(int index);
        /// <summary>
        /// Получения количества строк
        /// </summary>
        /// <returns></returns>
        int GetRowCount();
    }
}
