/*
 * Wraps a PriorityModel as a list of code and value items so its six priorities can be edited as a
 * ranking. The constructor clamps each value into 1..6. Each property setter goes through
 * SetValueByCode, which swaps values with whichever item already held the requested one.
 * GetDataForSerialization copies the current values back into a new PriorityModel. The item list
 * is the only shared state, and no item is added or removed after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Pairs one property code with its current priority; SetValueByCode changes PriorityValue in
    /// place.
    /// </summary>
    internal class PriorityItem
    {
        public PriorityItem(PriorityPropertyType code, byte value)
        {
            PropertyCode = code;
            PriorityValue = value;
        }

        public PriorityPropertyType PropertyCode { get; set; }

        public Byte PriorityValue { get; set; }
    }

    internal class PriorityModelValueChanger
    {
        /// <summary>
        /// Range bounds: 1 is the top priority and the lower numeric bound, 6 the upper numeric
        /// bound, both used by GetValidValue.
        /// </summary>
        private const byte MinPriority = 6;
        private const byte MaxPriority = 1;

        private readonly List<PriorityItem> _priorityItems;

        /// <summary>
        /// Values from the model are clamped but not deduplicated, so two properties can start with
        /// the same priority; Id and Programm are copied as they are.
        /// </summary>
        public PriorityModelValueChanger(PriorityModel model)
        {
            _priorityItems = new List<PriorityItem>();
            _priorityItems.Add(new PriorityItem(PriorityPropertyType.BestBefore, GetValidValue(model.BestBefore)));
            _priorityItems.Add(new PriorityItem(PriorityPropertyType.DateOfAcceptance, GetValidValue(model.DateOfAcceptance)));
            _priorityItems.Add(new PriorityItem(PriorityPropertyType.DateOfGovContract, GetValidValue(model.DateOfGovContract)));
            _priorityItems.Add(new PriorityItem(PriorityPropertyType.IdSupplier, GetValidValue(model.IdSupplier)));
            _priorityItems.Add(new PriorityItem(PriorityPropertyType.Denominator, GetValidValue(model.Denominator)));
            _priorityItems.Add(new PriorityItem(PriorityPropertyType.CureFormAccordance, GetValidValue(model.CureFormAccordance)));

            Id = model.Id;
            Programm = model.Programm;
        }

        public Guid Id { get; set; }
        public string Programm { get; set; }

        public byte BestBefore
        {
            get { return GetValueByCode(PriorityPropertyType.BestBefore); }
            set { SetValueByCode(PriorityPropertyType.BestBefore, value); }
        }

        public byte DateOfAcceptance
        {
            get { return GetValueByCode(PriorityPropertyType.DateOfAcceptance); }
            set { SetValueByCode(PriorityPropertyType.DateOfAcceptance, value); }
        }

        public byte DateOfGovContract
        {
            get { return GetValueByCode(PriorityPropertyType.DateOfGovContract); }
            set { SetValueByCode(PriorityPropertyType.DateOfGovContract, value); }
        }

        public byte IdSupplier
        {
            get { return GetValueByCode(PriorityPropertyType.IdSupplier); }
            set { SetValueByCode(PriorityPropertyType.IdSupplier, value); }
        }

        public byte Denominator
        {
            get { return GetValueByCode(PriorityPropertyType.Denominator); }
            set { SetValueByCode(PriorityPropertyType.Denominator, value); }
        }

        public byte CureFormAccordance
        {
            get { return GetValueByCode(PriorityPropertyType.CureFormAccordance); }
            set { SetValueByCode(PriorityPropertyType.CureFormAccordance, value); }
        }
        
        /// <summary>
        /// Builds a new model rather than returning the source one, so the result reflects the
        /// current swapped values and later edits here do not change it.
        /// </summary>
        public PriorityModel GetDataForSerialization()
        {
            return new PriorityModel
                       {
                           Id = Id,
                           Programm = Programm,
                           BestBefore = BestBefore,
                           DateOfAcceptance = DateOfAcceptance,
                           DateOfGovContract = DateOfGovContract,
                           CureFormAccordance = CureFormAccordance,
                           IdSupplier = IdSupplier,
                           Denominator = Denominator                           
                       };
        }
        
        private byte GetValueByCode(PriorityPropertyType code)
        {
            // Returns 0 only for a code with no item; the constructor adds one item for each of
            // the six properties.
            PriorityItem currentEl = _priorityItems.FirstOrDefault(x => x.PropertyCode == code);
            if (currentEl == null)
                return 0;
            return currentEl.PriorityValue;
        }

        private void SetValueByCode(PriorityPropertyType code, byte value)
        {
            // Finds the item holding the requested value before anything changes, so the swap
            // works on the original state; with duplicates only the first match in list order is
            // swapped.
            PriorityItem oldEl = _priorityItems.FirstOrDefault(x => x.PriorityValue == value);
            PriorityItem newEl = _priorityItems.FirstOrDefault(x => x.PropertyCode == code);
            if (newEl != null)
            {
                byte oldIndex = newEl.PriorityValue;
                newEl.PriorityValue = GetValidValue(value);

                // Example: BestBefore 1, DateOfAcceptance 3; setting BestBefore to 3 leaves
                // BestBefore 3 and DateOfAcceptance 1. Setting a property to its own value finds
                // that same item and restores the same value.
                if (oldEl != null)
                    oldEl.PriorityValue = oldIndex;
            }
        }

        /// <summary>
        /// Clamps into MaxPriority..MinPriority: 0 becomes 1, 9 becomes 6, 4 stays 4.
        /// </summary>
        private byte GetValidValue(byte value)
        {
            byte result;
            if (value < MaxPriority)
                result = MaxPriority;
            else
                if (value > MinPriority)
                result = MinPriority;
            else
                result = value;

            return result;
        }
    }    
}
