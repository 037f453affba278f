/*
 * Holds the fiscal attributes of a purchased item: its name and model, the settlement method and
 * subject codes, and the optional agent and supplier details that belong to particular subject
 * codes. Clone lets a caller take an independent copy and change it for another line.
 */
using System;

namespace ralraRex.OnlineTerminal.MiveNix
{
    public class ItemAttributes: ICloneable
    {
        //Словарь признаков предмета расчёта согласно ФФД доступны в Реквизиты услуги и товара ККТ
        public string nomenclature { get; set; }      //Марка-модель товара/услуги

        public string paymentMethod { get; set; }      //Признак способа расчета  Признак способа расчета определяет: или это полная плата за услуги или частичная, за квартиру или za газ или еще что то
        public string paymentObject { get; set; }      //Признак предмета расчета

        ////Поля агента, необходимо заполнять если paymentObject равно 14, 15 или 16
        //Заполняется в случае, когда получатель денежных средств и оказывающий услуги являются разными лицами
        public string agent_info_type {get;set;}
        /// <summary>
        /// These agent fields are plain strings with no checks in this class, and paymentObject is
        /// never compared against any code here, so it is up to the caller to fill them
        /// consistently.
        /// </summary>
        public string agent_info_paying_operation {get;set;}
        public string agent_info_paying_phones {get;set;}
        public string agent_info_paymentsOperator_phones {get;set;}
        public string agent_info_MTOperator_phones {get;set;}
        public string agent_info_MTOperator_name {get;set;}
        public string agent_info_MTOperator_address {get;set;}
        public string agent_info_MTOperator_inn {get;set;}

        ////Поставщик, заполняется если paymentOject равно 17
        public string supplier_info_phones {get;set;}
        public string supplier_info_name {get;set;}
        public string supplier_info_inn {get;set;}

        /// <summary>
        /// Copies every property into a new instance. All fields are immutable strings, so the copy
        /// can be changed without touching the source. A property added to the class is not copied
        /// until it is also listed here.
        /// </summary>
        public object Clone()
        {
            var newItem = new ItemAttributes
            {
                paymentMethod = this.paymentMethod,
                paymentObject = this.paymentObject,
                nomenclature = this.nomenclature,
                agent_info_type = this.agent_info_type,
                agent_info_paying_operation = this.agent_info_paying_operation,
                agent_info_paying_phones = this.agent_info_paying_phones,
                agent_info_paymentsOperator_phones = this.agent_info_paymentsOperator_phones,
                agent_info_MTOperator_phones = this.agent_info_MTOperator_phones,
                agent_info_MTOperator_name = this.agent_info_MTOperator_name,
                agent_info_MTOperator_address = this.agent_info_MTOperator_address,
                agent_info_MTOperator_inn = this.agent_info_MTOperator_inn,
                supplier_info_phones = this.supplier_info_phones,
                supplier_info_name = this.supplier_info_name,
                supplier_info_inn = this.supplier_info_inn,
            };

            // Returned as object to satisfy ICloneable, so callers must cast it back to
            // ItemAttributes.
            return newItem;
        }
    }
}
