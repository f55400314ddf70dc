namespace JALRINEX.Business
{
    /// <summary>
    /// Collateral adjustment amounts per client and subloan.
    /// </summary>
    public interface IClientCollateralAdjustment
    {
        /// <summary>
        /// Gets the BeginningCollateral Adjustment amount
        /// </summary>
        /// <param name="ClientId"></param>
        /// <param name="SubloanId"></param>
        /// <returns></returns>
        decimal GetBeginningCollateralAdjustment(int ClientId,int SubloanId);
    }
}
