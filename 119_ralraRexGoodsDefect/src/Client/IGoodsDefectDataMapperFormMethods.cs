namespace ralraRex.GoodsDefect.Client
{
    using System.Collections.Generic;

    /// <summary>
    /// Интерфейс для сопоставлениня полей датасорца со значениями кдассификаторов
    /// </summary>
    public interface IGoodsDefectDataMapperFormMethods
    {
        /// <summary>
        /// Для сопоставления значений кдассификаторов полям датасорца
        /// </summary>
        /// <param name="dataFields"></param>
        void LoadData(ref List<string> dataFields);
    }

}
