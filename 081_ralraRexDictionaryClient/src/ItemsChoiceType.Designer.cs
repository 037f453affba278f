namespace ralraRex.Dictionary.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        АдресРегистрации,
        
        ДатаРегистрации,
        
        ДатаРождения,
        
        Должность,
        
        ЕГРПО,
        
        ИНН,
        
        Имя,
        
        КПП,
        
        МестоРождения,
        
        ОКВЭД,
        
        ОКДП,
        
        ОКОПФ,
        
        ОКПО,
        
        ОКФС,
        
        Обращение,
        
        Организация,
        
        ОсновнойВидДеятельности,
        
        Отчество,
        
        ОфициальноеНаименование,
        
        Пол,
        
        ПолноеНаименование,
        
        РасчетныеСчета,
        
        Руководитель,
        
        УдостоверениеЛичности,
        
        Фамилия,
        
        ЮридическийАдрес,
    }
}
