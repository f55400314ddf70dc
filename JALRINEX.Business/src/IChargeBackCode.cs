using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    /// <summary>
    /// Chargeback code maintenance and lookup.
    /// </summary>
    public interface IChargeBackCode
    {
        /// <summary>
        /// Save and Update Charge Back Code
        /// </summary>
        /// <param name="ChargeBackCode"></param>
        /// <returns></returns>
        ResponseModel Save(ChargeBackCodeModel ChargeBackCode);

        /// <summary>
        /// Get the List of ChargeBackCode
        /// </summary>
        /// <returns>ChargeBackCode detail List</returns>
        IEnumerable<ChargeBackCodeModel> GetChargeBackCodeList();

        /// <summary>
        ///  Get the List of ChargeBackCode for Lookup
        /// </summary>
        /// <returns></returns>
        IEnumerable<BaseLookup> GetChargeBackCodeListForLookup();
    }
}
