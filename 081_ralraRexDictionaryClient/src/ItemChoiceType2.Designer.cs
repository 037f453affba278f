namespace ralraRex.Dictionary.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        
        Артикул,
        
        Ид,
        
        Штрихкод,
        
        // The goods' data held in the exchange buffer (the request export, 183).
        Сфера,
    }
}
