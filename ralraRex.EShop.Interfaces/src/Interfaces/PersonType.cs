namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Вид покупателя; значения совпадают с кодами ESHOP_PERSON.TYPE.
    /// </summary>
    public enum PersonType : byte
    {
        CommonJurPerson = 1,
        SimplePerson = 2,
        CommonPhysPerson = 3,
    }
}
