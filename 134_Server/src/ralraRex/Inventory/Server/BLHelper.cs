/*
 * Per-instance cache of business logic components. GetBL asks BLProvider for a type on the first
 * request and stores the result. Later requests for the same type return the stored instance. If
 * the provider returns null, GetBL throws an exception naming the type.
 */
using ralraRex.Common;

namespace ralraRex.Inventory.Server {
	internal class BLHelper {
		public BLType GetBL<BLType>() where BLType : BusinessLogicBase {
			if (!_bls.ContainsKey(typeof(BLType))) {
				BLType bl = (BLType)BLProvider.Instance.GetBL(typeof(BLType));
				if (bl == null) throw new System.Exception(string.Format("Бизнес компонент '{0}' не найден.", typeof(BLType).ToString()));
				_bls.Add(typeof(BLType), bl);
			}
			return (BLType)_bls[typeof(BLType)];
		}

		/// <summary>
		/// Keyed by the requested type, so each type is fetched from BLProvider at most once per
		/// BLHelper instance.
		/// </summary>
		private System.Collections.Generic.Dictionary<System.Type, BusinessLogicBase> _bls = new System.Collections.Generic.Dictionary<System.Type, BusinessLogicBase>();
	}
}
