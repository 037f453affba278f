/*
 * Wraps a KeywordsDictionary value with a Russian display label, fixed in the constructor, so
 * ToString can show it in a list. Equality and hashing use only the wrapped value, so two
 * instances built for the same dictionary compare equal.
 */
using System;

namespace ralraRex.UpdateServer.Tasks.Controls
{
    public class KeywordsDictionaryDescription
    {
        private readonly KeywordsDictionary _type;
        private readonly string _description;

        public KeywordsDictionary Type { get { return _type; } }
        public string Description { get { return _description; } }

        public KeywordsDictionaryDescription(KeywordsDictionary type)
        {
            _type = type;
            switch (type)
            {
                case KeywordsDictionary.GOODS:
                    _description = "Товары";
                    break;

                case KeywordsDictionary.ES_GOODS:
                    _description = "Товары EC";
                    break;

                default:
                    // Any value other than GOODS or ES_GOODS, such as an integer cast to the enum,
                    // is rejected here, so _description is never left null.
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        public override string ToString()
        {
            return _description;
        }

        public override bool Equals(object obj)
        {
            var inst = obj as KeywordsDictionaryDescription;
            if (inst != null)
                return inst.Type.Equals(Type);

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return _type.GetHashCode();
        }
    }
}
