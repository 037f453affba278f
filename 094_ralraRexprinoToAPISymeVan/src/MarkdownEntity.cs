/*
 * Wraps entity objects from ProAptekaEntity in classes whose upper-case properties mirror table
 * column names. Each wrapper holds one entity that is passed to its constructor, and every
 * property reads from and writes to a field of that entity. Because nothing is copied, a change
 * made through a wrapper shows up on the wrapped entity, and the reverse holds as well. The item
 * wrapper ties a discount, a product and a member together through their integer ids.
 */
using System;
using ProAptekaEntity;

namespace ralraRex.prinoTo.API.SymeVan
{
    /// <summary>
    /// Wraps a CompensatedDiscount, the header record that the ID_DISCOUNT of an item refers to.
    /// </summary>
    public class GARRONEX_COMPENSATED_DISCOUNT
    {
        private CompensatedDiscount m_discount;

        public GARRONEX_COMPENSATED_DISCOUNT(CompensatedDiscount discount)
        {
            // A null entity is turned away here, so no property getter has to check for null
            // later.
            if (discount == null) throw new NullReferenceException("Null value in CompensatedDiscount");
            m_discount = discount;
        }

        public int ID_DISCOUNT
        {
            get { return m_discount.Id; }
            set { m_discount.Id = value; }
        }

        public string CODE
        {
            get { return m_discount.Code; }
            set { m_discount.Code = value; }
        }

        public string NAME
        {
            get { return m_discount.Name; }
            set { m_discount.Name = value; }
        }

        /// <summary>
        /// DATE_FROM and DATE_TO pass the entity's dates through unchanged; this class does no
        /// check on their order.
        /// </summary>
        public DateTime DATE_FROM
        {
            get { return m_discount.DateFrom; }
            set { m_discount.DateFrom = value; }
        }

        public DateTime DATE_TO
        {
            get { return m_discount.DateTo; }
            set { m_discount.DateTo = value; }
        }

        public int ID_MEMBER_TYPE
        {
            get { return m_discount.IdMemberType; }
            set { m_discount.IdMemberType = value; }
        }

        public int ID_DISCOUNT_TYPE
        {
            get { return m_discount.IdDiscountType; }
            set { m_discount.IdDiscountType = value; }
        }

        public int ID_STATE
        {
            get { return m_discount.IdState; }
            set { m_discount.IdState = value; }
        }

        public Boolean IS_MYHEALTH_ONLY
        {
            get { return m_discount.IsMyhealthOnly; }
            set { m_discount.IsMyhealthOnly = value; }
        }

        public string DESCRIPTION
        {
            get { return m_discount.Description; }
            set { m_discount.Description = value; }
        }

        public Boolean DELETED
        {
            // IsDeleted is nullable on this entity, so an unset value reads as false, while
            // setting it always stores true or false.
            get { return m_discount.IsDeleted.GetValueOrDefault(); }
            set { m_discount.IsDeleted = value; }
        }
    }

    /// <summary>
    /// Wraps a CompensatedDiscountMember; unlike the discount wrapper, its DELETED maps to a
    /// non-nullable flag.
    /// </summary>
    public class GARRONEX_COMPENSATED_DISCOUNT_MEMBER
    {
        private CompensatedDiscountMember m_member;

        public GARRONEX_COMPENSATED_DISCOUNT_MEMBER(CompensatedDiscountMember member)
        {
            if (member == null) throw new NullReferenceException("Null value in CompensatedDiscountMember");
            m_member = member;
        }

        public int ID_MEMBER
        {
            get { return m_member.Id; }
            set { m_member.Id = value; }
        }

        public int ID_COMPANY
        {
            get { return m_member.IdCompany; }
            set { m_member.IdCompany = value; }
        }

        /// <summary>
        /// The member is identified by both a company id and a department id, and each is passed
        /// through as is.
        /// </summary>
        public int ID_DEPARTMENT
        {
            get { return m_member.IdDepartment; }
            set { m_member.IdDepartment = value; }
        }

        public Boolean DELETED
        {
            get { return m_member.IsDeleted; }
            set { m_member.IsDeleted = value; }
        }
    }

    /// <summary>
    /// Wraps a CompensatedDiscountProduct, which an item's ID_PRODUCT refers to by this wrapper's
    /// ID_PRODUCT.
    /// </summary>
    public class GARRONEX_COMPENSATED_DISCOUNT_PRODUCT
    {
        private CompensatedDiscountProduct m_product;

        public GARRONEX_COMPENSATED_DISCOUNT_PRODUCT(CompensatedDiscountProduct product)
        {
            if (product == null) throw new NullReferenceException("Null value in CompensatedDiscountProduct");
            m_product = product;
        }

        public int ID_PRODUCT
        {
            get { return m_product.Id; }
            set { m_product.Id = value; }
        }

        /// <summary>
        /// Exposes the product's Guid key as ID_GOODS_ES_GLOBAL, beside its two integer ids.
        /// </summary>
        public Guid ID_GOODS_ES_GLOBAL
        {
            get { return m_product.EsGuid; }
            set { m_product.EsGuid = value; }
        }

        /// <summary>
        /// GARRONEX_ID maps to IdGoods, not to Id, which is exposed as ID_PRODUCT.
        /// </summary>
        public int GARRONEX_ID
        {
            get { return m_product.IdGoods; }
            set { m_product.IdGoods = value; }
        }
    }

    /// <summary>
    /// Wraps a CompensatedDiscountItem, the row that links one discount, one product and one
    /// member.
    /// </summary>
    public class GARRONEX_COMPENSATED_DISCOUNT_ITEM
    {
        private CompensatedDiscountItem m_item;

        public GARRONEX_COMPENSATED_DISCOUNT_ITEM(CompensatedDiscountItem item)
        {
            if (item == null) throw new NullReferenceException("Null value in CompensatedDiscountProduct");
            m_item = item;
        }

        public int ID_ITEM
        {
            get { return m_item.Id; }
            set { m_item.Id = value; }
        }

        /// <summary>
        /// These three ids point to the Id of the wrapped discount, product and member, shown above
        /// as ID_DISCOUNT, ID_PRODUCT and ID_MEMBER.
        /// </summary>
        public int ID_DISCOUNT
        {
            get { return m_item.IdCompensatedDiscount; }
            set { m_item.IdCompensatedDiscount = value; }
        }

        public int ID_PRODUCT
        {
            get { return m_item.IdCompensatedDiscountProduct; }
            set { m_item.IdCompensatedDiscountProduct = value; }
        }

        public int ID_MEMBER
        {
            get { return m_item.IdCompensatedDiscountMember; }
            set { m_item.IdCompensatedDiscountMember = value; }
        }

        /// <summary>
        /// Passes the integer pack limit through with no range check.
        /// </summary>
        public int MAX_PACK_AMOUNT
        {
            get { return m_item.MaxPackAmount; }
            set { m_item.MaxPackAmount = value; }
        }

        /// <summary>
        /// The decimal discount value is passed through without rounding or validation.
        /// </summary>
        public decimal DISCOUNT
        {
            get { return m_item.Discount; }
            set { m_item.Discount = value; }
        }

    }
}
