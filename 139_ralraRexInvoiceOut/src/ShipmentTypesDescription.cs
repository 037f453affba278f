/*
 * Converts shipment types between three forms: the enum, the string stored in the database (the
 * enum name), and a Russian display description. Descriptions sit in a static list indexed by the
 * enum's numeric value, so the list order must match the declaration order of ShipmentTypes. Empty
 * or unparsable database strings, and descriptions not found in the list, fall back to Empty.
 */
using System;
using System.Collections.ObjectModel;

namespace ralraRex.InvoiceOut
{
    public enum ShipmentTypes
    {
        Empty,
        AUTO,
        RAIL,
        AIR,
        SELF
    }

    public class ShipmentTypesDescription
    {
        /// <summary>
        /// Index i holds the description of enum value i, so Empty has no visible text.
        /// </summary>
        static ReadOnlyCollection<string> descriptions = new ReadOnlyCollection<string>(new string[] {
                "",
                "Автотранспортный",
                "Железнодорожный",
                "Авиатранспортный",
                "Самовывоз"});

        ShipmentTypes shipmentType;
        string description;

        public ShipmentTypes ShipmentType
        {
            get { return shipmentType; }
        }

        public string Description
        {
            get { return description; }
        }

        public static ReadOnlyCollection<string> Descriptions
        {
            get { return descriptions; }
        }

        public ShipmentTypesDescription(ShipmentTypes type)
        {
            shipmentType = type;
            // The cast to int indexes descriptions directly, so a value outside the declared
            // members throws ArgumentOutOfRangeException.
            description = descriptions[(int)type];
        }

        public ShipmentTypesDescription(string desc)
        {
           
        }

        public static ShipmentTypes DbStringToShipmentTypes(string type)
        {
            if (!string.IsNullOrEmpty(type))
            {
                try
                {
                    // Parsing ignores case, so "auto" and "AUTO" both give AUTO.
                    return (ShipmentTypes)Enum.Parse(typeof(ShipmentTypes), type, true);
                }
                catch (ArgumentException)
                { 
                    // try to convert to enum failed
                }
            }
            return ShipmentTypes.Empty;
        }

        public static string ShipmentTypesToDbString(ShipmentTypes type)
        {
            return type == ShipmentTypes.Empty ? "Empty" : type.ToString();
        }

        public static string DbStringToDescription(string type)
        {
            ShipmentTypes stype = DbStringToShipmentTypes(type);
            return new ShipmentTypesDescription(stype).Description;
        }

        public static ShipmentTypes DescriptionToShipmentTypes(string desc)
        {
            // Only an exact match of the description text is found; its position is the enum
            // value, e.g. "Самовывоз" at index 4 gives SELF.
            int index = descriptions.IndexOf(desc);
            if (index >= 0)
                return (ShipmentTypes)index;
            return ShipmentTypes.Empty;
        }

        public override string ToString()
        {
            return description;
        }

        public override bool Equals(object obj)
        {
            ShipmentTypesDescription std = obj as ShipmentTypesDescription;
            // Equality compares only the shipment type, not the description text.
            return std != null && std.ShipmentType == shipmentType;
        }
    }
}
