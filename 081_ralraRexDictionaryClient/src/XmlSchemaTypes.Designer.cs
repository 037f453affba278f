namespace ralraRex.Dictionary.Client
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum АдресТип {
        
        [System.Xml.Serialization.XmlEnumAttribute("Почтовый индекс")]
        Почтовыйиндекс,
        
        Страна,
        
        Регион,
        
        Район,
        
        [System.Xml.Serialization.XmlEnumAttribute("Населенный пункт")]
        Населенныйпункт,
        
        Город,
        
        Улица,
        
        Дом,
        
        Корпус,
        
        Квартира,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum ДокументКонтрагентРоль {
        
        Продавец,
        
        Плательщик,
        
        Получатель,
        
        Покупатель,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum КонтактТип {
        
        [System.Xml.Serialization.XmlEnumAttribute("Телефон внутренний")]
        Телефонвнутренний,
        
        [System.Xml.Serialization.XmlEnumAttribute("Телефон рабочий")]
        Телефонрабочий,
        
        [System.Xml.Serialization.XmlEnumAttribute("Телефон мобильный")]
        Телефонмобильный,
        
        [System.Xml.Serialization.XmlEnumAttribute("Телефон домашний")]
        Телефондомашний,
        
        Пейджер,
        
        Факс,
        
        Почта,
        
        ICQ,
        
        ВебСайт,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum ОбязательностьСвойствТип {
        
        [System.Xml.Serialization.XmlEnumAttribute("Для каталога")]
        Длякаталога,
        
        [System.Xml.Serialization.XmlEnumAttribute("Для документа")]
        Длядокумента,
        
        [System.Xml.Serialization.XmlEnumAttribute("Для предложений")]
        Дляпредложений,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum ПолТип {
        
        М,
        
        Ж,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum РольТип {
        
        Продавец,
        
        Покупатель,
        
        Плательщик,
        
        Получатель,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum СтатусТип {
        
        Новый,
        
        Изменен,
        
        Удален,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum ТипЗначенийТип {
        
        Строка,
        
        Число,
        
        Время,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    public enum ХозОперацияТип {
        
        [System.Xml.Serialization.XmlEnumAttribute("Заказ товара")]
        Заказтовара,
        
        [System.Xml.Serialization.XmlEnumAttribute("Счет на оплату")]
        Счетнаоплату,
        
        [System.Xml.Serialization.XmlEnumAttribute("Отпуск товара")]
        Отпусктовара,
        
        [System.Xml.Serialization.XmlEnumAttribute("Счет-фактура")]
        Счетфактура,
        
        [System.Xml.Serialization.XmlEnumAttribute("Возврат товара")]
        Возвраттовара,
        
        [System.Xml.Serialization.XmlEnumAttribute("Передача товара на комиссию")]
        Передачатоваранакомиссию,
        
        [System.Xml.Serialization.XmlEnumAttribute("Возврат комиссионного товара")]
        Возвраткомиссионноготовара,
        
        [System.Xml.Serialization.XmlEnumAttribute("Отчет о продажах комиссионного товара")]
        Отчетопродажахкомиссионноготовара,
        
        [System.Xml.Serialization.XmlEnumAttribute("Выплата наличных денег")]
        Выплатаналичныхденег,
        
        [System.Xml.Serialization.XmlEnumAttribute("Возврат наличных денег")]
        Возвратналичныхденег,
        
        [System.Xml.Serialization.XmlEnumAttribute("Выплата безналичных денег")]
        Выплатабезналичныхденег,
        
        [System.Xml.Serialization.XmlEnumAttribute("Возврат безналичных денег")]
        Возвратбезналичныхденег,
        
        Прочие,
    }
}
