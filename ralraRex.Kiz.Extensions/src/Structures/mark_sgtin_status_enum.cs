/*
 * Each status is its own bit, so a set of statuses is the OR of its members. For example, APPLIED
 * | EMITTED is 1 + 64 = 65. Bits 0 to 26 are used, so the full set is 2^27 - 1 = 134217727, which
 * fits in an int. The enum has no Flags attribute, so ToString on a combined value prints the
 * number.
 */
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Статус SGTIN в реестре ГИС "Маркировка". Значения - биты: набор статусов передается одним числом
    /// (см. <see cref="mark_sgtin_status_enum_helper"/>).
    /// </summary>
    public enum mark_sgtin_status_enum
    {
        APPLIED = 1 << 0,
        APPLIED_SHIPPED = 1 << 1,
        /// <summary>
        /// Differs from APPLIED only in letter case, so name lookups must stay case-sensitive to
        /// tell the two apart.
        /// </summary>
        Applied = 1 << 2,
        CancelledPrint = 1 << 3,
        CheckedControlWaitReturnInfo = 1 << 4,
        DisappearedWithoutBeingSold = 1 << 5,
        EMITTED = 1 << 6,
        EmissionWaitPackingNotification = 1 << 7,
        FOR_COMMISSION = 1 << 8,
        INTRODUCED = 1 << 9,
        MAKET = 1 << 10,
        OUT_OF_TURNOVER = 1 << 11,
        OnMarking = 1 << 12,
        PackageCheckControlWaitInfo = 1 << 13,
        PackageCheckControlWaitReturnInfo = 1 << 14,
        RETIRED_BY_SSCC_COMMISSION = 1 << 15,
        REVERT_DESTRUCTION = 1 << 16,
        ReceivedByRecipientWaitPackingNotification = 1 << 17,
        SgtinLoaded = 1 << 18,
        SscсStatus = 1 << 19,
        SscсStatusError = 1 << 20,
        import_inprogress = 1 << 21,
        import_inprogress_pack = 1 << 22,
        reported = 1 << 23,
        returned = 1 << 24,
        sending = 1 << 25,
        sent = 1 << 26
    }
}
