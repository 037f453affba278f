namespace ralraRex.Dictionary.Client
{
[System.Serializable()]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class Каталог {
    
    private string идField;
    
    private string идКлассификатораField;
    
    private string наименованиеField;
    
    private Контрагент владелецField;
    
    private Товар[] товарыField;
    
    private string описаниеField;
    
    private bool содержитТолькоИзмененияField;
    
    private bool содержитТолькоИзмененияFieldSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Ид {
        get {
            return this.идField;
        }
        set {
            this.идField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ИдКлассификатора {
        get {
            return this.идКлассификатораField;
        }
        set {
            this.идКлассификатораField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Наименование {
        get {
            return this.наименованиеField;
        }
        set {
            this.наименованиеField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Контрагент Владелец {
        get {
            return this.владелецField;
        }
        set {
            this.владелецField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    public Товар[] Товары {
        get {
            return this.товарыField;
        }
        set {
            this.товарыField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Описание {
        get {
            return this.описаниеField;
        }
        set {
            this.описаниеField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool СодержитТолькоИзменения {
        get {
            return this.содержитТолькоИзмененияField;
        }
        set {
            this.содержитТолькоИзмененияField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool СодержитТолькоИзмененияSpecified {
        get {
            return this.содержитТолькоИзмененияFieldSpecified;
        }
        set {
            this.содержитТолькоИзмененияFieldSpecified = value;
        }
    }
}
}
