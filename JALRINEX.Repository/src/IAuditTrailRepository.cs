/*
 * Contract for the audit trail. It has a filtered list read from an AuditTrailModel search and
 * three write methods. Two of them take AuditDetail sets with new values, plus old values for
 * SaveAuditTrail, along with an IP address and header ids; the third takes ready AuditTrail rows.
 * A group of getters returns one entity of each audited kind, either from a passed entity or from
 * an int id.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Collections;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Interface of the AuditTrail repository.
    /// </summary>
    public interface IAuditTrailRepository
    {
        IEnumerable<AuditTrailListModel> GetAuditTrailList(AuditTrailModel search);
        void SaveAuditTrail(IEnumerable<AuditDetail> audit, object pricingOldValue, object pricingNewValue, string ipAddress, int auditHeaderIdValue, int auditHeaderId);
        void InsertAuditTrail(IEnumerable<AuditDetail> audit, object NewValue, string ipaddress, int auditHeaderIdValue, int auditHeaderId);
        void Save(IEnumerable<AuditTrail> auditTrail);
        Pricing GetPricingValue(Pricing clientPricing);

        SubLoanSetup GetSubLoanValue(Models.SubLoanSetup subloanSetup);
        SystemMaintenance GetSystemMaintenanceValue(SystemMaintenance systemMaintenance);

        Terms GetTermsValue(Terms term);
        MasterClientSetup GetClientSetupValue(int Id);
        Invoice GetInvoiceData(int Id);
        InEligibleSetAside GetIneligibleData(int Id);
        EligiblityCriteria GetEligiblityCriteria(int Id);
        CustomerSetup GetCustomerSetup(int Id);
        CustomerCreditInsurance GetCustomerCreditInsurance(int Id);
        CustomerClientCreditInsurance GetCustomerClientCreditInsurance(int Id);
    }
}
