/*
 * Wraps one GosContractFilterType value with a fixed code and a Russian display text. ToString
 * returns that text, so the filter kinds can be listed in a control and compared by kind. Equals
 * and GetHashCode both depend only on the enum value, so two instances built from the same value
 * are interchangeable as dictionary keys or as selected list items.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public class GosContractFilterTypeDescription
    {
        private readonly GosContractFilterType _filterType;
        private readonly string _code;
        private readonly string _description;

        public GosContractFilterType FilterType { get { return _filterType; } }
        public string Description { get { return _description; } }
        public string Code { get { return _code; } }

        public GosContractFilterTypeDescription(GosContractFilterType filterType)
        {
            _filterType = filterType;
            // Each known enum member maps to a code equal to its member name. Any other value,
            // such as an undefined cast integer, throws ArgumentOutOfRangeException, so every
            // constructed instance has a code and a description.
            switch (_filterType)
            {
                case GosContractFilterType.NAME:
                    _code = "NAME";
                    _description = "Наименование контракта";
                    break;

                case GosContractFilterType.PROGRAMM:
                    _code = "PROGRAMM";
                    _description = "Программа";
                    break;

                case GosContractFilterType.FUNDING:
                    _code = "FUNDING";
                    _description = "Источник финансирования";
                    break;

                case GosContractFilterType.CONTRACTOR:
                    _code = "CONTRACTOR";
                    _description = "Заказчик";
                    break;

                case GosContractFilterType.LOT:
                    _code = "LOT";
                    _description = "Лот";
                    break;
                    
                case GosContractFilterType.PROTOKOL:
                    _code = "PROTOKOL";
                    _description = "Протокол";
                    break;
                    
                case GosContractFilterType.GOODS:
                    _code = "GOODS";
                    _description = "Содержит товар";
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override bool Equals(object obj)
        {
            var client = obj as GosContractFilterTypeDescription;
            if (client != null)
                return client._filterType == _filterType;
            // For an object of another type this falls back to reference equality, which cannot
            // match this instance.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return _filterType.GetHashCode();
        }

        public override string ToString()
        {
            return _description;
        }
    }
}
