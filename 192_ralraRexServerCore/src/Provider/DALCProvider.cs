using System;
using System.Collections;

using ralraRex.Common;
using ralraRex.CommonEx;

namespace ralraRex.Server.Core.Provider
{
	/// <summary>
	/// Process-wide cache handing out one DALCBase instance per concrete DALC type.
	/// </summary>
	public class DALCProvider
	{
		#region provider
		private DALCProvider()
		{
			this._dalcs = new Hashtable();
		}
		/// <summary>
		/// Created eagerly during type initialization; the private constructor keeps this the only
		/// instance.
		/// </summary>
		private static DALCProvider _provider = new DALCProvider();
		public static DALCProvider Instance 
		{
			get
			{
				return _provider;
			}
		}
		#endregion

		private Hashtable _dalcs;

		/// <summary>
		/// The check and the Add run under a lock, so each type is created and added only once
		/// even when several threads ask for it at the same time.
		/// </summary>
		public DALCBase GetDALC(Type dalcType)
		{
			lock(this._dalcs)
			{
			if(!this._dalcs.ContainsKey(dalcType))
			{
				// The type needs a public parameterless constructor and must derive from DALCBase,
				// otherwise this throws.
				DALCBase dalc = (DALCBase)Activator.CreateInstance(dalcType);
				this._dalcs.Add(dalcType, dalc);
			}

			return (DALCBase)this._dalcs[dalcType];
			}
		}
	}
}
