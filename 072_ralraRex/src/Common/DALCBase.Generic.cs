/*
 * Puts a typed face on the non-generic DALCBase. The constructor hands typeof(T) to the base. Each
 * LoadUniversal and GetObject overload fills in the omitted arguments (lazyLoad true, parent null)
 * and casts the base's untyped result to List<T> or T. EmptyList builds a DescriptedList<T> over
 * the descriptor set that useNamedDescriptors selects.
 */
using System.Collections.Generic;
using ralraRex.Interfaces;
using System.Collections;

namespace ralraRex.Common
{
    public class DALCBase<T> : DALCBase
    {
        public DALCBase(string tableName, string viewName): base(typeof(T), tableName, viewName)
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so the base is fully set up before mapper
        /// is replaced with the given scheme.
        /// </summary>
        public DALCBase(string tableName, string viewName, MappingScheme mappingScheme)
            : this(tableName, viewName)
        {
            mapper = mappingScheme;
        }

        public IList<T> LoadUniversal(IParamSet Params)
        {
            return LoadUniversal(Params, true);
        }

        public IList<T> LoadUniversal(IParamSet Params, bool lazyLoad)
        {
            return LoadUniversal(Params, lazyLoad, null);
        }

        public IList<T> LoadUniversal(IParamSet Params, bool lazyLoad, object parent)
        {
            // The explicit cast throws InvalidCastException if the base returns an IList that is
            // not a List<T>.
            return (List<T>)base.LoadUniversal(Params, lazyLoad, parent);
        }

        public T GetObject(long id)
        {
            return GetObject(id, true);
        }

        public T GetObject(long id, bool lazyLoad)
        {
            return (T)base.GetObject(id, lazyLoad);
        }

        public T GetObject(IParamSet Params)
        {
            return GetObject(Params, true);
        }

        public T GetObject(IParamSet Params, bool lazyLoad)
        {
            return (T)base.GetObject(Params, lazyLoad);
        }

        public override IList EmptyList
        {
            get 
            {
                PropertyDescriptorCollectionEx desc;
                if (!useNamedDescriptors)
                {
                    desc = _descriptors;
                }
                else
                {
                    desc = _namedDescriptors;
                }
                return new DescriptedList<T>(desc);
            }
        }
    }
}
