/*
 * Process-wide singleton that hands out business-logic plugin objects by type name. When
 * ConnectionState is Online it forwards each request to BLProvider.Instance. When Offline it
 * builds the plugin locally and caches it by name, so each name is created once. Any other state
 * yields null. Offline resolution first tries Utils.GetType. If that fails, it asks the
 * BlObject_BL plugin, obtained through this same provider, for the class's assembly name and then
 * loads that assembly.
 */
using System;
using System.Collections;
using System.Reflection;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Client.Core
{
    public class ClientBLProvider : MarshalByRefObject
    {
        private static ClientBLProvider _provider;

        public static ClientBLProvider Instance { get { return _provider; } }

        /// <summary>
        /// The static constructor creates the single instance before Instance is first read. The
        /// private constructor stops any other instance from being made.
        /// </summary>
        static ClientBLProvider()
        {
            _provider = new ClientBLProvider();
        }

        private ConnectionState _connectionState;
        public ConnectionState ConnectionState
        {
            get { return _connectionState; }
            set { _connectionState = value; }
        }

        /// <summary>
        /// Cache of offline plugin instances keyed by full type name. It is filled only in
        /// GetOfflineBL.
        /// </summary>
        private Hashtable _bls = new Hashtable();

        private ClientBLProvider()
        {
        }


        public IServerPluginBase GetBL(string serverPluginTypeName)
        {
            switch (_connectionState)
            {
                case ConnectionState.Online:
                    return BLProvider.Instance.GetBL(serverPluginTypeName);
                case ConnectionState.Offline:
                    return GetOfflineBL(serverPluginTypeName);
            }

            return null;
        }

        /// <summary>
        /// Returns the cached instance when one exists. Otherwise it resolves the type, creates it
        /// with its parameterless constructor and caches the result.
        /// </summary>
        private IServerPluginBase GetOfflineBL(string serverPluginTypeName)
        {
            if (serverPluginTypeName == null)
                return null;

            IServerPluginBase bl = _bls[serverPluginTypeName] as IServerPluginBase;
            if (bl == null)
            {
                Type type;
                type = ralraRex.Interfaces.Utils.GetType(serverPluginTypeName);
                if (type == null)
                {
                    // Goes through the public GetBL, so while Offline the lookup plugin is itself
                    // created and cached here.
                    IServerPluginBase blObject = GetBL("ralraRex.Security.BusinessLogic.BlObject_BL");
                    IList blObjects = blObject.GetList(new ParamSet("CLASS_NAME", serverPluginTypeName));
                    // Exactly one registration record must match the class name. Zero matches or
                    // duplicates both throw.
                    if (blObjects.Count != 1)
                        throw new Exception("Type " + serverPluginTypeName + " not registred");

                    BlObject blObj = (BlObject)blObjects[0];
                    Assembly asm = Assembly.Load(blObj.ASSEMBLY_NAME);
                    type = asm.GetType(serverPluginTypeName);
                }

                bl = (IServerPluginBase)Activator.CreateInstance(type);
                // The instance is cached only after it is created, so a failed lookup or
                // construction leaves no entry and is retried on the next call.
                _bls[serverPluginTypeName] = bl;
            }
            return bl;
        }

        /// <summary>
        /// Type overload that returns null for a null type and otherwise delegates by FullName, so
        /// it shares the cache keyed by name.
        /// </summary>
        public IServerPluginBase GetBL(Type serverPluginType)
        {
            if (serverPluginType == null)
                return null;
            return GetBL(serverPluginType.FullName);
        }
    }

}
