/*
 * Typed and argument-checked wrappers over the entity cache and the settings-expression factory.
 * GetEntity<T> forwards typeof(T) as the cache key type, and both BuildDelegate overloads validate
 * arguments then pass the entity's runtime type with the settings id, combination rule and
 * conditions.
 */
namespace ralraRex.SupplierDataCheck
{
    using ralraRex.SupplierDataCheck.Interfaces;
    using ralraRex.SupplierDataCheck.Models;

    public static class Extensions
    {
        /// <summary>
        /// T must be the exact registered type, such as List&lt;PriceGosContractProjection&gt;
        /// rather than an interface; a null cache result casts to null for reference types.
        /// </summary>
        public static T GetEntity<T>(this IEntityCache cache, object id)
        {
            var type = typeof(T);
            return (T)cache.GetEntity(type, id);
        }

        public static SettingsPredicat BuildDelegate(this SettingsExpressionFactory factory, object entity, SupplierSettingsProjection projection)
        {
            if (entity == null)
                throw new System.ArgumentNullException("entity");
            if (projection == null)
                throw new System.ArgumentNullException("projection");

            // Uses entity.GetType(), not a static type, so a derived entity builds a delegate for
            // its own runtime type.
            return factory.BuildDelegate(entity.GetType(), projection.Id, projection.CombinationRule, projection.Conditions);
        }

        public static SettingsPredicat BuildDelegate(this SettingsExpressionFactory factory, object entity, SUPPLIER_CHECK_SETTINGS settings, System.Collections.Generic.IList<SUPPLIER_CHECK_CONDITION> conditions)
        {
            if (entity == null)
                throw new System.ArgumentNullException("entity");
            if (settings == null)
                throw new System.ArgumentNullException("settings");
            if (conditions == null)
                throw new System.ArgumentNullException("conditions");

            return factory.BuildDelegate(entity.GetType(), settings.ID_SUPPLIER_CHECK_SETTINGS, settings.CombinationRule, conditions);
        }
    }
}
