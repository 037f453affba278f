namespace ralraRex.Dictionary.Client
{
[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ПакетПредложенийПредложение : Товар {
    
    private Цена[] ценыField;
    
    private decimal количествоField;
    
    private bool количествоFieldSpecified;
    
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    public Цена[] Цены {
        get {
            return this.ценыField;
        }
        set {
            this.ценыField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public decimal Количество {
        get {
            return this.количествоField;
        }
        set {
            this.количествоField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool КоличествоSpecified {
        get {
            return this.количествоFieldSpecified;
        }
        set {
            this.количествоFieldSpecified = value;
        }
    }
}
}
