using System.Collections.Generic;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    /// <summary>
    /// Типы классификаторов
    /// </summary>
    public class ClassifierTypes
    {
        /// <summary>
        /// Коллекция типов классификаторов
        /// </summary>
        public static List<ClassifierType> List = new List<ClassifierType>
        {
            new ClassifierType(EClassifierTypes.GoodsGroup),
            new ClassifierType(EClassifierTypes.ContractorGroup),
            new ClassifierType(EClassifierTypes.ATS)
        };
    }
}
