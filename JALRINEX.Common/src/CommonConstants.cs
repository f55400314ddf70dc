namespace JALRINEX.Common
{
    /// <summary>
    /// Named by "using static JALRINEX.Common.CommonConstants;" (EmailServices.CreditLimitAndSalesReports.cs); no member is used.
    /// </summary>
    public static class CommonConstants
    {
    }
}
