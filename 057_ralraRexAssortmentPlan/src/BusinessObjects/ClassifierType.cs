/*
 * Describes one kind of classifier, keyed by a mnemocode string from which the enum Type and the
 * display Name are derived. The enum constructor sets the mnemocode, and the setter then fills
 * Type and Name. The empty constructor leaves all three unset until Mnemocode is assigned.
 * Equality rests on the mnemocode and text output on the derived Name.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.AssortmentPlan.BusinessObjects
{
    /// <summary>
    /// Тип классификатора
    /// </summary>
    public class ClassifierType : ITableEditorItem
    {
        private string _mnemocode;
        public int Priority { get; set; }


        public string Mnemocode
        {
            get
            {
                return _mnemocode;
            }
            set
            {
                _mnemocode = value;
                // Only GOODS_GROUP, CONTRACTOR_GROUP and ATS are mapped; any other string is
                // stored, but Type and Name keep their earlier values.
                switch (value)
                {
                    case "GOODS_GROUP" :
                        this.Type = EClassifierTypes.GoodsGroup;
                        this.Name = "Категория товара";
                        break;
                    case "CONTRACTOR_GROUP" :
                        this.Type = EClassifierTypes.ContractorGroup;
                        this.Name = "Категория контрагента";
                        break;
                    case "ATS":
                        this.Type = EClassifierTypes.ATS;
                        this.Name = "Классификатор АТХ";
                        break;
                }
            }
        }

        public string Name { get; set; }

        public EClassifierTypes Type { get; set; }

        public ClassifierType(EClassifierTypes value)
        {
            // Assigning through the Mnemocode property rather than the field is what fills Type
            // and Name; an enum value outside the three cases leaves the object as the empty
            // constructor does.
            switch(value)
            {
                case EClassifierTypes.GoodsGroup:
                    Mnemocode = "GOODS_GROUP";
                    break;
                case EClassifierTypes.ContractorGroup:
                    Mnemocode = "CONTRACTOR_GROUP";
                    break;
                case EClassifierTypes.ATS:
                    Mnemocode = "ATS";
                    break;
                default:
                    break;
            }
        }

        public ClassifierType()
        {
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Matching is on the mnemocode string alone, so two instances built from the same enum
        /// value are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ClassifierType o = obj as ClassifierType;

            if (o != null)
            {
                return o._mnemocode == _mnemocode;
            }

            return base.Equals(obj);
        }
    }
}
