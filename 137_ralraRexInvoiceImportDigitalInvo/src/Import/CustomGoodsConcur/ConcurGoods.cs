/*
 * Holds one candidate goods record for matching: ids, code, barcode, name, producer, country,
 * register price and VAT rate. Setting NAME, PRODUCER or COUNTRY runs CustomGoodsConcur
 * normalization at once and caches the results in private fields, which the Normalized* properties
 * then return. FromMapping builds an instance from a ConcurGoodsMapping through those setters,
 * while Clone copies the cached values directly. Equality and hashing use GUID_ES when one is set,
 * and ID_GOODS otherwise, each together with REGISTER_PRICE.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class ConcurGoods : ITableEditorItem, IEquatable<ConcurGoods>, ICloneable
    {
        /// <summary>
        /// These cached normalized forms start empty. Only the NAME, PRODUCER and COUNTRY setters
        /// recompute them, and Clone copies them as they are.
        /// </summary>
        private string normalizedCountry = "";
        private string normalizedName = "";
        private string normalizedNameForCreate = "";
        private string normalizedProducer = "";
        private string normFirstWord = "";

        /// <summary>
        /// Being private, this constructor is reached only through FromMapping and Clone; it sets
        /// the numeric fields to zero and IMPORTANT to false.
        /// </summary>
        private ConcurGoods()
        {
            SimPercent = 0;
            VAT_RATE = 0;

            REGISTER_PRICE = 0;
            IMPORTANT = false;

            ID_COUNTRY = 0;
            ID_PRODUCER = 0;
            ID_GOODS = 0;
        }

        /// <summary>
        /// A non-empty GUID_ES makes Equals and GetHashCode identify the item by GUID instead of
        /// ID_GOODS.
        /// </summary>
        public bool IsEs { get { return guid_es != Guid.Empty; } }

        public bool IsGoods { get { return ID_GOODS > 0; } }

        public long ID_GOODS { get; set; }

        private Guid guid_es = Guid.Empty;

        public Guid GUID_ES
        {
            get { return guid_es; }
            set { guid_es = value; }
        }

        private string code = "";

        public string CODE
        {
            get { return code; }
            set { code = value; }
        }

        public string BARCODE { get; set; }

        private string name = "";

        public string NAME
        {
            get { return name; }
            set
            {
                name = value;
                // Two normalized forms are kept. The one built with true as the second argument
                // feeds NormalizedName and the first word, the one built with false feeds
                // NormalizedNameForCreate, and a null result becomes an empty string.
                normalizedName = CustomGoodsConcur.NormGoodsName(name, true, true, true) ?? "";
                normalizedNameForCreate = CustomGoodsConcur.NormGoodsName(name, false, true, true) ?? "";
                // Split() with no arguments splits on whitespace: a normalized name "aspirin tab
                // 500" gives "aspirin", and an empty name gives an empty first word.
                normFirstWord = normalizedName.Split()[0];
            }
        }

        public long ID_PRODUCER { get; set; }

        private string producer = "";

        public string PRODUCER
        {
            get { return producer; }
            set
            {
                producer = value;
                normalizedProducer = (CustomGoodsConcur.NormProducer(producer, true) ?? string.Empty);
            }
        }

        public long ID_COUNTRY { get; set; }

        private string country = "";

        public string COUNTRY
        {
            get { return country; }
            set
            {
                country = value;
                normalizedCountry = (CustomGoodsConcur.NormCountry(country, true) ?? string.Empty);
            }
        }

        public bool IMPORTANT { get; set; }

        public decimal? RegisterPrice
        {
            get
            {
                // Zero stands for "no register price": 0 gives null, and 153.20 gives 153.20.
                if (REGISTER_PRICE != 0)
                {
                    return REGISTER_PRICE;
                }
                return null;
            }
        }

        public decimal REGISTER_PRICE { get; set; }

        public decimal VAT_RATE { get; set; }

        public decimal SimPercent { get; set; }

        private string first_word = "";

        public string FIRST_WORD
        {
            get { return first_word; }
            set { first_word = value; }
        }

        public static bool IsNullOrEmpty(ConcurGoods value)
        {
            // Only ID_GOODS is checked, so an item that has a GUID_ES but an ID_GOODS of 0 also
            // counts as empty.
            return value == null || value.ID_GOODS==0;
        }

        public static ConcurGoods FromMapping(ConcurGoodsMapping map)
        {
            // The object initializer runs the NAME, PRODUCER and COUNTRY setters, so the
            // normalized fields are filled here; SimPercent is not mapped and stays 0.
            var result = new ConcurGoods
            {
                ID_GOODS = map.GetLong(ConcurGoodsField.ID_GOODS),
                GUID_ES = map.GetGuid(ConcurGoodsField.GUID_ES),
                CODE = map.GetString(ConcurGoodsField.CODE),
                BARCODE = map.GetString(ConcurGoodsField.BARCODE),
                NAME = map.GetString(ConcurGoodsField.NAME),
                ID_PRODUCER = map.GetLong(ConcurGoodsField.ID_PRODUCER),
                PRODUCER = map.GetString(ConcurGoodsField.PRODUCER),
                ID_COUNTRY = map.GetLong(ConcurGoodsField.ID_COUNTRY),
                COUNTRY = map.GetString(ConcurGoodsField.COUNTRY),
                IMPORTANT = map.GetBool(ConcurGoodsField.IMPORTANT),
                REGISTER_PRICE = map.GetDecimal(ConcurGoodsField.REGISTER_PRICE),
				VAT_RATE = map.GetDecimal(ConcurGoodsField.VAT_RATE),
                FIRST_WORD = map.GetString(ConcurGoodsField.FIRST_WORD)
            };
            return result;
        }


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ConcurGoods)obj);
        }

        public override int GetHashCode()
        {
            if (IsEs)
            {
                // The hash follows the same split as Equals: the identity key's hash times 397,
                // XOR the register price hash. An ID_GOODS of 5 gives 1985 before the XOR.
                return (GUID_ES.GetHashCode() * 397) ^ REGISTER_PRICE.GetHashCode();
            }
            return (ID_GOODS.GetHashCode() * 397) ^ REGISTER_PRICE.GetHashCode();
        }

        public object Clone()
        {
            // Backing fields are assigned directly and the setters are bypassed, so the normalized
            // strings are copied, not recomputed, and SimPercent is carried over.
            return new ConcurGoods
                       {
                           ID_GOODS=ID_GOODS,
                           guid_es=guid_es,
                           code=code,
                           BARCODE=BARCODE,
                           name=name,
                           ID_PRODUCER=ID_PRODUCER,
                           producer=producer,
                           ID_COUNTRY=ID_COUNTRY,
                           country=country,
                           IMPORTANT=IMPORTANT,
                           REGISTER_PRICE=REGISTER_PRICE,
                           VAT_RATE=VAT_RATE,
                           SimPercent=SimPercent,
                           normFirstWord=normFirstWord,
                           first_word=first_word,
                           normalizedName=normalizedName,
                           normalizedNameForCreate=normalizedNameForCreate,
                           normalizedProducer=normalizedProducer,
                           normalizedCountry=normalizedCountry
                       };
        }


        public bool Equals(ConcurGoods other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The identity key is chosen by this instance's IsEs, and two items with the same key
            // but a different REGISTER_PRICE are not equal.
            if(IsEs)
            {
                return GUID_ES.Equals(other.GUID_ES) && REGISTER_PRICE == other.REGISTER_PRICE;
            }
            return ID_GOODS == other.ID_GOODS && REGISTER_PRICE == other.REGISTER_PRICE;
        }


        public string NormalizedNameForCreate
        {
            get { return normalizedNameForCreate; }
        }

        public string NormalizedName
        {
            get
            {
                return normalizedName;
            }
        }

        public string NormalizedProducer
        {
            get
            {
                return normalizedProducer;
            }
        }

        public string NormalizedCountry
        {
            get
            {
                return normalizedCountry;
            }
        }
        public string NormFirstWord
        {
            get { return normFirstWord; }
        }
    }
}
