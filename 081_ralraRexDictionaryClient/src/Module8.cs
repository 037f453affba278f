namespace ralraRex.Dictionary.Client
{
[System.Serializable()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ПакетПредложенийТипыЦен {
    
    private string идКлассификатораField;
    
    private ТипЦены[] типЦеныField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ИдКлассификатора {
        get {
            return this.идКлассификатораField;
        }
        set {
            this.идКлассификатораField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("ТипЦены", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ТипЦены[] ТипЦены {
        get {
            return this.типЦеныField;
        }
        set {
            this.типЦеныField = value;
        }
    }
}
}
