/*
 * Describes one classifier with id, name, coefficient and priority, and shows it in lists by its
 * name.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    /// <summary>
    /// Классификатор
    /// </summary>
    public class Classifier : ITableEditorItem
    {
        public int PRIORITY {get; set;}
        /// <summary>
        /// Идентификатор
        /// </summary>
        public long ID_CLASSIFIER { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        public string NAME { get; set; }

        /// <summary>
        /// Коэффициент
        /// </summary>
        public decimal COEFFICIENT { get; set; } 

        public override string ToString()
        {
            return NAME;
        }

        /// <summary>
        /// Two classifiers are equal when their ID_CLASSIFIER values match, whatever their names or
        /// coefficients; any other object falls back to object reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            Classifier o = obj as Classifier;

            if(o != null)
            {
                return o.ID_CLASSIFIER == ID_CLASSIFIER;
            }

            return base.Equals(obj);
        }
    }
}
