namespace ralraRex.Dictionary.Client
{
[System.Serializable()]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class ПакетПредложений {
    
    private string идField;
    
    private string наименованиеField;
    
    private string идКаталогаField;
    
    private string идКлассификатораField;
    
    private System.DateTime действительноСField;
    
    private bool действительноСFieldSpecified;
    
    private System.DateTime действительноДоField;
    
    private bool действительноДоFieldSpecified;
    
    private string описаниеField;
    
    private Контрагент владелецField;
    
    private ПакетПредложенийТипыЦен типыЦенField;
    
    private ЗначенияСвойства[] значенияСвойствField;
    
    private ПакетПредложенийПредложение[] предложенияField;
    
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
    public string Наименование {
        get {
            return this.наименованиеField;
        }
        set {
            this.наименованиеField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ИдКаталога {
        get {
            return this.идКаталогаField;
        }
        set {
            this.идКаталогаField = value;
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
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
    public System.DateTime ДействительноС {
        get {
            return this.действительноСField;
        }
        set {
            this.действительноСField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ДействительноСSpecified {
        get {
            return this.действительноСFieldSpecified;
        }
        set {
            this.действительноСFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
    public System.DateTime ДействительноДо {
        get {
            return this.действительноДоField;
        }
        set {
            this.действительноДоField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ДействительноДоSpecified {
        get {
            return this.действительноДоFieldSpecified;
        }
        set {
            this.действительноДоFieldSpecified = value;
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
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public Контрагент Владелец {
        get {
            return this.владелецField;
        }
        set {
            this.владелецField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ПакетПредложенийТипыЦен ТипыЦен {
        get {
            return this.типыЦенField;
        }
        set {
            this.типыЦенField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    public ЗначенияСвойства[] ЗначенияСвойств {
        get {
            return this.значенияСвойствField;
        }
        set {
            this.значенияСвойствField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute("Предложение", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    public ПакетПредложенийПредложение[] Предложения {
        get {
            return this.предложенияField;
        }
        set {
            this.предложенияField = value;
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
