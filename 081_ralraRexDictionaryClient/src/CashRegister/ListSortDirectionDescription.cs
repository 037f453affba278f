/*
 * Pairs each ListSortDirection value with a Russian display name returned by ToString, so the
 * object can be shown directly in lists or bound controls. Two instances count as equal when their
 * directions match, and GetValues yields a fresh instance for every enum member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.CashRegister
{
    internal class ListSortDirectionDescription
    {
        private readonly ListSortDirection _direction;

        private readonly string _name;

        public ListSortDirection Direction => _direction;

        public string Name => _name;

        public ListSortDirectionDescription(ListSortDirection direction)
        {
            _direction = direction;
            switch (_direction)
            {
                case ListSortDirection.Ascending:
                    _name = "По возрастанию";
                    break;
                case ListSortDirection.Descending:
                    _name = "По убыванию";
                    break;
                default:
                    // Any value other than the two named members, such as an integer cast to the
                    // enum, throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected bool Equals(ListSortDirectionDescription other)
        {
            return _direction == other._direction;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match keeps a subclass instance from comparing equal to a base instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ListSortDirectionDescription)obj);
        }

        public override int GetHashCode()
        {
            // Uses the enum's integer value (Ascending 0, Descending 1), matching Equals, which
            // compares direction only.
            return (int)_direction;
        }

        public override string ToString()
        {
            return _name;
        }

        public static IEnumerable<ListSortDirectionDescription> GetValues()
        {
            foreach (ListSortDirection value in Enum.GetValues(typeof(ListSortDirection)))
            {
                // Each call builds new objects, so matching them to existing ones relies on Equals
                // rather than reference identity.
                yield return new ListSortDirectionDescription(value);
            }
        }
    } 
}
