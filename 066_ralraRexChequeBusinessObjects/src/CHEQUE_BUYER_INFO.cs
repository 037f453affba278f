/*
 * Holds who bought a cheque: the cheque's global ID, a sex and an age band. All three are set only
 * in the constructor and have private setters. Each age band carries a Description attribute with
 * its display text.
 */
using System;

namespace ralraRex.Cheque.BusinessObjects
{
    public class CHEQUE_BUYER_INFO
    {
        public enum BuyerAge
        {
            [System.ComponentModel.Description("младше 30")]
            LessThan30 = 0,
            [System.ComponentModel.Description("от 30 до 50")]
            Between30And50 = 1,
            [System.ComponentModel.Description("от 50 до 70")]
            Between50And70 = 2,
            [System.ComponentModel.Description("старше 70")]
            MoreThan70 = 3
        }

        public enum BuyerSex
        {
            Men = 0,
            Woman = 1
        }


        public Guid ID_CHEQUE_GLOBAL { get; private set; }
        public BuyerSex Sex { get; private set; }
        public BuyerAge Age { get; private set; }

        public CHEQUE_BUYER_INFO(Guid id_cheque, BuyerSex sex, BuyerAge age)
        {
            this.ID_CHEQUE_GLOBAL = id_cheque;
            this.Sex = sex;
            this.Age = age;
        }
    }
}
