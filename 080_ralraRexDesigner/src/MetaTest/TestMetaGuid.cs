/*
 * Meta test listed as the code-uniqueness check; its Execute does nothing and never calls the
 * progress callback.
 */
using ralraRex.MetaData.Core.Enums;


namespace ralraRex.Designer.MetaTest
{
    /// <summary>
    ///  Тестирование GUID-ов
    /// </summary>
    public class TestMetaGuid : IMetaTest
    {
        #region IMetaTest Members
        public void Execute(MetaTestDelegate progressChanged)
        {
        }

        public override string ToString()
        {
            return @"Проверка уникальности кодов";
        }
        #endregion
    }
}
