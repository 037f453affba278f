/*
 * Holds process-wide lookup lists for attributes, built once when the class is first used. The
 * private constructor fills the value types from a fixed list and loads the object types with a
 * SQL query. It then derives the item object types by filtering those against five fixed ids.
 * Every property returns the shared list itself, so a change made through one caller is seen by
 * all.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Dictionary.Server.Attribute
{
    public sealed class AttributeSingleton
    {
        /// <summary>
        /// Created by the static initializer, so the database query runs on first access to the
        /// type; if it fails, the runtime raises TypeInitializationException and later accesses
        /// fail the same way.
        /// </summary>
        private static readonly AttributeSingleton _Instance = new AttributeSingleton();

        private List<AttributeValueType> _ValueTypes = new List<AttributeValueType>();
        private List<AttributeObjectType> _ObjectTypes = new List<AttributeObjectType>();
        private List<Dictionary.BusinessObjects.AttributeObjectType> _ObjectTypesForItems = new List<Dictionary.BusinessObjects.AttributeObjectType>();


        //Private Constructor
        private AttributeSingleton()
        {
            _ValueTypes = InitValueTypes();
            using (var cmd = CustomDataService.ExecText("SELECT ID_ATTRIBUTE_OBJECT, NAME FROM MV_ATTRIBUTE_OBJECT_LIST ORDER BY NAME"))
            _ObjectTypes =
                cmd.AsCustomDataServiceReader<GenericCollectionDataLoader<AttributeObjectType>>().Collection;
            if (_ObjectTypes.Any())
            {
                // Справочники для свойств товаров
                List<System.Guid> documents4Items = new List<System.Guid>
                {
                    Guid.Parse("{9963F2B0-35F1-4ADA-A18F-AE519EE92CCF}"),
                    Guid.Parse("{E5DFCFC5-A6C0-454A-A32B-A544E887BDD5}"),
                    Guid.Parse("{2F8404D7-C422-426F-B8F8-4C5A8CA88FAF}"),
                    Guid.Parse("{5E06DEFC-A0A8-4D67-B90E-1A704949692C}"),
                    Guid.Parse("{EB35B000-4F14-463A-96BF-3FF340F4F4AD}")
                 };
                // Only object types whose Id is in the fixed list are kept, in the name order
                // returned by the query.
                _ObjectTypesForItems = _ObjectTypes.Where(w => documents4Items.Contains(w.Id)).ToList();
            }
            else
                _ObjectTypesForItems = new List<Dictionary.BusinessObjects.AttributeObjectType>();
        }

        public static AttributeSingleton Instance()
        {
            return _Instance;
        }

        public List<AttributeValueType> ValueTypes
        {
            get { return _ValueTypes; }
        }

        public List<AttributeObjectType> ObjectTypes
        {
            get { return _ObjectTypes; }
        }

        public List<Dictionary.BusinessObjects.AttributeObjectType> ObjectTypesForItems
        {
            get { return _ObjectTypesForItems; }
        }

        /// <summary>
        /// Returns a new list on each call, holding six pairs of a type code and a display label;
        /// the singleton keeps the copy made at construction.
        /// </summary>
        public static List<AttributeValueType> InitValueTypes()
        {
            return new List<AttributeValueType>
                       {
                           new AttributeValueType("VARCHAR", "Строка"),
                           new AttributeValueType("BIT", "Логический"),
                           new AttributeValueType("DATETIME", "Дата"),
                           new AttributeValueType("INT", "Число целое"),
                           new AttributeValueType("MONEY", "Число дробное"),
                           new AttributeValueType("ENUM", "Перечисление")
                       };
        }
    }
}
