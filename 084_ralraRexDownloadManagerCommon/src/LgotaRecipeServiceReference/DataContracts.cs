// Data contracts of the benefit-drug recipe service (RecipeServiceSoap) that the generated
// reference files name and don't hold; their members are those the exchange code reads and writes.
// What else the service sends is kept (XmlAnyElement) and goes on unchanged into the stored XML.
namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    using System;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Item : Entity {
        
        /// <remarks/> The content the service sends, passed on unchanged.
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class LpuRecipeRequest : Entity {
        
        /// <remarks/> The content the service sends, passed on unchanged.
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class MnnItem : Entity {
        
        /// <remarks/> The content the service sends, passed on unchanged.
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RecipeRequest2 : Entity {
        
        /// <remarks/>
        public string ExtId { get; set; }
        
        /// <remarks/>
        public string Snils { get; set; }
        
        /// <remarks/>
        public string Credential { get; set; }
        
        /// <remarks/>
        public bool ShowExpired { get; set; }
        
        /// <remarks/> The content the service sends, passed on unchanged.
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RecipeReserveInfo : Entity {
        
        /// <remarks/> The content the service sends, passed on unchanged.
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class RecipeResponseInfo : Entity {
        
        /// <remarks/>
        public string Id { get; set; }
        
        /// <remarks/>
        public string UnifyId { get; set; }
        
        /// <remarks/>
        public string ContractorId { get; set; }
        
        /// <remarks/>
        public string SupplierId { get; set; }
        
        /// <remarks/>
        public decimal RetailPrice { get; set; }
        
        /// <remarks/>
        public decimal Quantity { get; set; }
        
        /// <remarks/>
        public System.DateTime SaleDate { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaleDateSpecified { get; set; }
        
        /// <remarks/>
        public string Note { get; set; }
        
        /// <remarks/>
        public int Denominator { get; set; }
        
        /// <remarks/>
        public string IdGosContract { get; set; }
        
        /// <remarks/>
        public System.Guid IdChequeItemGlobal { get; set; }
        
        /// <remarks/>
        public string IdGosContractGoods { get; set; }
        
        /// <remarks/>
        public string IdLotGlobal { get; set; }
        
        /// <remarks/>
        public System.DateTime ChequeDate { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChequeDateSpecified { get; set; }
        
        /// <remarks/>
        public string UserLogin { get; set; }
        
        /// <remarks/>
        public string UserName { get; set; }
        
        /// <remarks/>
        public string Code { get; set; }
        
        /// <remarks/> The content the service sends, passed on unchanged.
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get; set; }
    }

}
