/*
 * Pairs each goods-matching type, ConcuredType, with a Russian display label and a row colour,
 * both fixed in the constructor. TryParse turns a name into a type. Equals and GetHashCode compare
 * by type alone, so instances for the same type are interchangeable. IsValidFlag sorts the types
 * into automatic matches, which count, and all the others.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    using System.Drawing;
    public class ConcuredTypeDescription
    {
        private readonly ConcuredType _type;
        private readonly string _description;
        private readonly Color _color;
        public ConcuredTypeDescription(ConcuredType type)
        {
            _type = type;
            // Each listed type gets a fixed label and colour, and NotConcured and CodeFromConract
            // both use white; a value outside the listed members throws
            // ArgumentOutOfRangeException.
            switch (_type)
            {
                case ConcuredType.NotConcured:
                    _description = "Не подобрано";
                    _color = Color.White;
                    break;
                case ConcuredType.ByCode:
                    _description = "По коду";
                    _color = Color.FromArgb(192,255,192);
                    break;
                case ConcuredType.ByBarcode:
                    _description = "По ШК";
                    _color = Color.Yellow;
                    break;
                case ConcuredType.ByName:
                    _description = "По наименованию";
                    _color = Color.Orange;
                    break;
                case ConcuredType.ByPercent:
                    _description = "По проценту соответствия";
                    _color = Color.LightGray;
                    break;
                case ConcuredType.Manual:
                    _description = "Вручную";
                    _color = Color.LightBlue;
                    break;
                case ConcuredType.CodeFromConract:
                    _description = "Код из договора";
                    _color = Color.White;
                    break;
                case ConcuredType.Unknown:
                    _description = "Неизвестно";
                    _color = Color.Empty;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static bool TryParse(string s, out ConcuredType concuredType)
        {
            // Parsing ignores case, so "bycode" gives ByCode. A null or unrecognised name throws
            // inside the try and is caught, which returns false with the result left at Unknown.
            concuredType = ConcuredType.Unknown;
            try
            {
                concuredType = (ConcuredType)Enum.Parse(typeof(ConcuredType), s, true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Color Color
        {
            get { return _color; }
        }

        public ConcuredType Type
        {
            get { return _type; }
        }

        public string Description
        {
            get { return _description; }
        }

        public override bool Equals(object obj)
        {
            // Two descriptions are equal when their types match, whatever their labels. Any other
            // object falls back to reference equality, and GetHashCode hashes the type alone so
            // the two stay consistent.
            var colorFlag = obj as ConcuredTypeDescription;
            if (colorFlag != null)
            {
                return colorFlag._type == _type;
            }
            return base.Equals(obj);
        }

        public override string ToString()
        {
            return _description;
        }

        public override int GetHashCode()
        {
            return _type.GetHashCode();
        }

        /// <summary>
        /// Включать ли данную строку в базу как значение готовности к выгрузке схем
        /// </summary>
        /// <param name="concuredType">Вид сопоставления</param>
        public static bool IsValidFlag(ConcuredType concuredType)
        {
            // Matches by code, barcode, name or percent return true, while NotConcured, Manual and
            // Unknown return false; any value not listed here throws ArgumentOutOfRangeException.
            switch (concuredType)
            {
                case ConcuredType.NotConcured:
                case ConcuredType.Manual:
                case ConcuredType.Unknown:
                    return false;
                case ConcuredType.ByCode:
                case ConcuredType.ByBarcode:
                case ConcuredType.ByName:
                case ConcuredType.ByPercent:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException("concuredType");
            }
        }
    }
}
