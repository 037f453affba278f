/*
 * Keeps a list of BusinessEntityReference descriptions for each upper-cased table or type name,
 * loaded from XML, and separately holds a per-thread Hashtable cache that callers switch on and
 * off. The Instance property creates the object lazily and loads ReferenceManagerConfig.xml
 * located through Utils.FindFile. The public constructor also makes any new instance the one
 * Instance returns, but it loads no configuration. Reference lists are read through the two
 * indexers. The caches are only created, handed out and removed here.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
    /// <summary>
    /// Кеш связей кодовых полей со справочниками
    /// </summary>
    public class ReferenceManager
    {
        #region Singleton

        public ReferenceManager()
        {
            // Overwrites the static field, so from then on Instance returns the most recently
            // constructed ReferenceManager.
            _Instance = this;
        }

        static ReferenceManager _Instance;

        public static ReferenceManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ReferenceManager();
                    // Configuration is loaded only on this lazy path and runs after _Instance is
                    // assigned; an exception from it propagates to the caller of Instance.
                    _Instance.Configure();
                }

                return _Instance;
            }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// One cache per thread, keyed by the thread's hash code. The Hashtable is shared and its
        /// writes are made under a lock on it.
        /// </summary>
        Hashtable RefsCaches = new Hashtable();

        public bool IsCaching
        {
            get
            {
                // True once StartCaching has run on the current thread and StopCaching has not yet
                // run.
                return RefsCaches.ContainsKey(Thread.CurrentThread.GetHashCode());
            }
        }

        public Hashtable RefsCache
        {
            get
            {
                // Null when the current thread has not started caching.
                return RefsCaches[Thread.CurrentThread.GetHashCode()] as Hashtable;
            }
        }

        /// <summary>
        /// Replaces any cache the current thread already had with a new empty Hashtable.
        /// </summary>
        public void StartCaching()
        {
            lock (RefsCaches)
                RefsCaches[Thread.CurrentThread.GetHashCode()] = new Hashtable();
        }

        /// <summary>
        /// Empties the cache before removing it, so any code still holding the Hashtable from
        /// RefsCache sees it empty.
        /// </summary>
        public void StopCaching()
        {
            Hashtable refsCache = RefsCache;
            
            if (refsCache != null)
                refsCache.Clear();
            
            lock (RefsCaches)
                RefsCaches.Remove(Thread.CurrentThread.GetHashCode());
        }

        void Configure()
        {
            string configFileName = "ReferenceManagerConfig.xml";
            // Utils.FindFile is given the file name and the application base directory. The path
            // it returns is checked with File.Exists before reading, and a missing file raises an
            // exception.
            string configName = Utils.FindFile(configFileName, AppDomain.CurrentDomain.BaseDirectory);

            if (!File.Exists(configName))
            {
                throw new Exception(string.Format("Конфигурационный файл [{0}] не найден", configName));
            }

            StreamReader reader = new StreamReader(configName);
            try
            {
                Configure(reader.ReadToEnd());
            }
            finally 
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }

        /// <summary>
        /// Maps upper-cased names to ArrayLists of BusinessEntityReference. Upper-casing makes
        /// lookups case-insensitive; for example, "Orders" and "ORDERS" share one list.
        /// </summary>
        Hashtable references = new Hashtable();

        public void AddReference(string typeName, BusinessEntityReference businessEntityReference)
        {
            ArrayList value = references[typeName.ToUpper()] as ArrayList;

            if (value == null)
            {
                value = new ArrayList();
                references[typeName.ToUpper()] = value;
            }

            // ArrayList.Contains compares with Equals, so an equal reference registered twice, for
            // example by loading the same XML again, is stored only once.
            if (!value.Contains(businessEntityReference))
            {
                value.Add(businessEntityReference);
            }
        }

        /// <summary>
        /// Looks up by Type.Name only, without the namespace, so types with the same simple name
        /// share one list.
        /// </summary>
        public BusinessEntityReference[] this[Type type]
        {
            get
            {
                return this[type.Name];
            }
        }

        public BusinessEntityReference[] this[string typeName]
        {
            get
            {
                ArrayList value = references[typeName.ToUpper()] as ArrayList;

                if (value == null)
                {
                    // An unknown name gives an empty array, never null.
                    return new BusinessEntityReference[0];
                }

                // Returns a new array each time, so changing it does not alter the stored list.
                return (BusinessEntityReference[])value.ToArray(typeof(BusinessEntityReference));
            }
        }

        /// <summary>
        /// Reads each root/References node's TableName attribute and turns each of its Reference
        /// children into one BusinessEntityReference registered under that table name. Calling this
        /// again adds to the references already stored.
        /// </summary>
        public void Configure(string xml)
        {
            try
            {
                XmlDocument reader = new XmlDocument();
                // With no XmlResolver, external DTDs or entities named in the XML are not fetched.
                reader.XmlResolver = null;
                reader.LoadXml(xml);

                foreach (XmlNode referencesNode in reader.SelectNodes("root/References"))
                {
                    string tableName         = Utils.GetString (referencesNode, "@TableName");                
                
                    foreach (XmlNode referenceNode in referencesNode.SelectNodes("Reference"))               
                    {
                        string propertyName      = Utils.GetString (referenceNode, "@PropertyName");
                        string objectType        = Utils.GetString (referenceNode, "@ObjectType");
                        string blType            = Utils.GetString (referenceNode, "@BlType");
                        bool   needResolve       = Utils.GetBool   (referenceNode, "@NeedResolve");
                        string codeFieldName     = Utils.GetString (referenceNode, "@CodeFieldName");

                        bool   needLoad          = Utils.GetBool   (referenceNode, "@NeedLoad");
                        string refIdPropertyName = Utils.GetString (referenceNode, "@refIdPropertyName");

                        AddReference(tableName, new BusinessEntityReference(propertyName, objectType
                            , blType, needResolve, codeFieldName , needLoad , refIdPropertyName));
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, and references added before the error stay
                // registered.
                Logger.Error(e);
            }
        }

        #endregion
    }
}
