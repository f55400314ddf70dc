namespace JALRINEX.Repository
{
    /// <summary>
    /// What is left of the older enum set that ChargeBackApprovalRepository names: the other
    /// values it used point at GlobalEnums; the charge-back transaction sub type has no
    /// counterpart there.
    /// </summary>
    internal static class JALRINEXNetEnum
    {
        internal enum TransactionSub : int
        {
            Billing = 1
        }
    }
}
