/*
 * Records field-level audit history for edited and newly created records, and reads audit listings
 * and single records back for comparison. SaveAuditTrail compares two versions of a record one
 * property at a time, InsertAuditTrail logs each listed property of a new record, and both pass
 * the rows they build to Save, which writes them through a unit of work. The audit header id picks
 * which owner column (client, customer or customer-client) each row gets and where its value comes
 * from. The Get methods load the rows that callers pass back in as old and new values, all through
 * the same context created in the constructor.
 */
#region JALRINEX.Repository.AuditTrailRepository
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using JALRINEX.Models;
using System.Transactions;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Reads and writes audit rows for the AuditTrail entity, whose key is an Int32, and also reads
    /// the stored versions of other entities that are to be audited.
    /// </summary>
    public class AuditTrailRepository : EntityFrameworkRepository<AuditTrail, Int32>, IAuditTrailRepository
    {
        /// <summary>
        /// Holds the one context used by every query here; the constructor also assigns it to the
        /// inherited DbContext property.
        /// </summary>
        public DbContext Entities { get; set; }

        public AuditTrailRepository()
        {
            // The same JALRINEXEntities instance is exposed both as Entities and through
            // DbContext, so the Set queries here and the inherited members work against one
            // context.
            Entities = new JALRINEXEntities();
            DbContext = Entities;

        }

        public IEnumerable<AuditTrailListModel> GetAuditTrailList(AuditTrailModel search)
        {
            var screenId = new SqlParameter("ScreenId", search.ScreenId);
            var clientId = new SqlParameter("ClientId", search.ClientId);
            var auditHeaderId = new SqlParameter("AuditHeaderId", search.AuditHeaderId);
            var auditDetailId = new SqlParameter("AuditDetailId", search.AuditDetailId);
            var userId = new SqlParameter("UserId", search.UserId);
            // An empty date is passed as DBNull.Value so that SQL receives an explicit NULL; a
            // SqlParameter whose value is null is treated as not supplied.
            var startDate = !search.StartDate.HasValue ? new SqlParameter("StartDate", DBNull.Value) : new SqlParameter("StartDate", search.StartDate);
            var endDate = !search.EndDate.HasValue ? new SqlParameter("EndDate", DBNull.Value) : new SqlParameter("EndDate", search.EndDate);

            var sortBy = new SqlParameter("SortBy", search.SortBy);
            var index = new SqlParameter("Index", search.Index);
            var rowCount = new SqlParameter("RowCount", search.Length);

            // The order of this array must match the @ names in the EXEC text below, since that
            // text binds each placeholder by name to the parameters given here.
            object[] param =
            { 
                index, rowCount, sortBy, screenId, clientId, auditHeaderId, auditDetailId, userId, startDate, endDate
            };

            // ToList runs the procedure at once, so the rows are loaded before the caller
            // enumerates them.
            return ExecuteStoredProcedure<AuditTrailListModel>("EXEC [JALRINEX_SP_GetAuditTrailDetails]  @Index,@RowCount,@SortBy,@ScreenId, @ClientId, @AuditHeaderId, @AuditDetailId, @UserId, @StartDate, @EndDate", param).ToList();
        }

        /// <summary>
        /// Writes each row in turn: a positive Id means the row already exists and is updated,
        /// while 0 or less creates it.
        /// </summary>
        public void Save(IEnumerable<AuditTrail> auditTrail)
        {
            using (IUnitOfWork uow = new UnitOfWork(Entities, true))
            {
                foreach (var item in auditTrail)
                {
                    if (item.Id > 0)
                    {
                        Update(item);
                    }
                    else
                    {
                        Create(item);
                    }
                    // SaveChanges is called inside the loop, so each row is written by its own
                    // call rather than all rows being committed together at the end.
                    uow.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Adds one Update row for each property in audit whose value differs between OldValue and
        /// NewValue. Both must be entity objects the context can open an entry for, and each
        /// PropertyName must be one of their mapped properties, or the Entry/Property call throws.
        /// </summary>
        public void SaveAuditTrail(IEnumerable<AuditDetail> audit, dynamic OldValue, dynamic NewValue, string ipAddress, int auditHeaderIdValue, int auditHeaderId)
        {

            // The runtime type of the new object is used below to read the optional ClientId,
            // CustomerId, CustomerClientId or EligiblityForId by reflection; when the type has no
            // such property, 0 is stored.
            Type type = NewValue.GetType();
            List<AuditTrail> auditTrail = new List<AuditTrail>();

            foreach (var item in audit)
            {
                // The values are read from each entry's CurrentValue and turned into strings only
                // so that they can be compared.
                string value = Convert.ToString(Entities.Entry(OldValue).Property(item.PropertyName).CurrentValue);

                string newValue = Convert.ToString(Entities.Entry(NewValue).Property(item.PropertyName).CurrentValue);

                decimal val;
                // Numbers are normalized before the comparison, so differences in formatting alone
                // do not count as a change.
                bool isNumeric = decimal.TryParse(value, out val);
                if (isNumeric)
                {
                    // Both numeric values are normalized. "G29" drops trailing zeros, so a stored
                    // 12.500 becomes "12.5" and compares equal to a new value entered as "12.5".
                    value = val.ToString("G29");
                }
                decimal newVal;
                if (decimal.TryParse(newValue, out newVal))
                {
                    newValue = newVal.ToString("G29");
                }
                // Both strings are non-null from here on, so the Equals calls below can run
                // without a null check.
                value = (value == null) ? "null" : value;
                newValue = (newValue == null) ? "null" : newValue;

                // Each branch below builds the same row and differs only in the owner column it
                // fills; a header id that matches no branch adds nothing for that property.
                if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.MasterSetup)
                {
                    if ((value != null || newValue != null) && !value.Equals(newValue))
                    {
                        // The stored OldValue and NewValue are read again without normalization.
                        // For example, 12.500 against 13 is stored as "12.500" and "13", not as
                        // "12.5".
                        AuditTrail tblAuditTrail = new AuditTrail()
                        {
                            AuditDetailId = Entities.Set<AuditDetail>().Where(x => x.PropertyName == item.PropertyName && x.AuditHeaderId == auditHeaderId).Select(x => x.Id).FirstOrDefault(),
                            AuditHeaderIdValue = auditHeaderIdValue,
                            OldValue = Convert.ToString(Entities.Entry(OldValue).Property(item.PropertyName).CurrentValue),
                            NewValue = Convert.ToString(Entities.Entry(NewValue).Property(item.PropertyName).CurrentValue),
                            Action = (int)GlobalEnums.AuditTrailActions.Update,
                            UserId = NewValue.CreatedBy ?? 0,
                            ActionDate = DateTimeOffset.Now,
                            ClientId = type.GetProperty("ClientId") != null ? (int)type.GetProperty("ClientId").GetValue(NewValue, null) : 0,
                            IpAddress = ipAddress
                        };

                        auditTrail.Add(tblAuditTrail);
                    }
                }
                else if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.BillingData || auditHeaderId == (int)GlobalEnums.AuditHeaderId.PricingData)
                {
                    if ((value != null || newValue != null) && !value.Equals(newValue))
                    {
                        // Billing and pricing rows carry no owner id: ClientId is set to 0
                        // outright.
                        AuditTrail tblAuditTrail = new AuditTrail()
                        {
                            AuditDetailId = Entities.Set<AuditDetail>().Where(x => x.PropertyName == item.PropertyName && x.AuditHeaderId == auditHeaderId).Select(x => x.Id).FirstOrDefault(),
                            AuditHeaderIdValue = auditHeaderIdValue,
                            OldValue = Convert.ToString(Entities.Entry(OldValue).Property(item.PropertyName).CurrentValue),
                            NewValue = Convert.ToString(Entities.Entry(NewValue).Property(item.PropertyName).CurrentValue),
                            Action = (int)GlobalEnums.AuditTrailActions.Update,
                            UserId = NewValue.CreatedBy ?? 0,
                            ActionDate = DateTimeOffset.Now,
                            ClientId = 0,
                            IpAddress = ipAddress
                        };

                        auditTrail.Add(tblAuditTrail);
                    }
                }
                else if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.SubLoanSetup)
                {
                    if ((value != null || newValue != null) && !value.Equals(newValue))
                    {
                        // Sub-loan setup rows are owned by a customer, so CustomerId is filled in
                        // here in place of ClientId.
                        AuditTrail tblAuditTrail = new AuditTrail()
                        {
                            AuditDetailId = Entities.Set<AuditDetail>().Where(x => x.PropertyName == item.PropertyName && x.AuditHeaderId == auditHeaderId).Select(x => x.Id).FirstOrDefault(),
                            AuditHeaderIdValue = auditHeaderIdValue,
                            OldValue = Convert.ToString(Entities.Entry(OldValue).Property(item.PropertyName).CurrentValue),
                            NewValue = Convert.ToString(Entities.Entry(NewValue).Property(item.PropertyName).CurrentValue),
                            Action = (int)GlobalEnums.AuditTrailActions.Update,
                            UserId = NewValue.CreatedBy ?? 0,
                            ActionDate = DateTimeOffset.Now,
                            CustomerId = type.GetProperty("CustomerId") != null ? (int)type.GetProperty("CustomerId").GetValue(NewValue, null) : 0,
                            IpAddress = ipAddress
                        };

                        auditTrail.Add(tblAuditTrail);
                    }
                }
                else if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.LoanPurchasePrice || auditHeaderId == (int)GlobalEnums.AuditHeaderId.LoanExceptionRecords)
                {
                    if ((value != null || newValue != null) && !value.Equals(newValue))
                    {
                        // Purchase-price and exception rows record CustomerClientId instead.
                        AuditTrail tblAuditTrail = new AuditTrail()
                        {
                            AuditDetailId = Entities.Set<AuditDetail>().Where(x => x.PropertyName == item.PropertyName && x.AuditHeaderId == auditHeaderId).Select(x => x.Id).FirstOrDefault(),
                            AuditHeaderIdValue = auditHeaderIdValue,
                            OldValue = Convert.ToString(Entities.Entry(OldValue).Property(item.PropertyName).CurrentValue),
                            NewValue = Convert.ToString(Entities.Entry(NewValue).Property(item.PropertyName).CurrentValue),
                            Action = (int)GlobalEnums.AuditTrailActions.Update,
                            UserId = NewValue.CreatedBy ?? 0,
                            ActionDate = DateTimeOffset.Now,
                            CustomerClientId = type.GetProperty("CustomerClientId") != null ? (int)type.GetProperty("CustomerClientId").GetValue(NewValue, null) : 0,
                            IpAddress = ipAddress
                        };

                        auditTrail.Add(tblAuditTrail);
                    }
                }
                else if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.LoanInformation ||
                         auditHeaderId == (int)GlobalEnums.AuditHeaderId.CompensationInformation ||
                         auditHeaderId == (int)GlobalEnums.AuditHeaderId.EscrowInformation)
                {
                    if ((value != null || newValue != null) && !value.Equals(newValue))
                    {
                        // For Escrow the ClientId column is filled from EligiblityForId. Loan and
                        // compensation rows read ClientId as usual.
                        AuditTrail tblAuditTrail = new AuditTrail()
                        {
                            AuditDetailId = Entities.Set<AuditDetail>().Where(x => x.PropertyName == item.PropertyName && x.AuditHeaderId == auditHeaderId).Select(x => x.Id).FirstOrDefault(),
                            AuditHeaderIdValue = auditHeaderIdValue,
                            OldValue = Convert.ToString(Entities.Entry(OldValue).Property(item.PropertyName).CurrentValue),
                            NewValue = Convert.ToString(Entities.Entry(NewValue).Property(item.PropertyName).CurrentValue),
                            Action = (int)GlobalEnums.AuditTrailActions.Update,
                            UserId = NewValue.CreatedBy ?? 0,
                            ActionDate = DateTimeOffset.Now,
                            ClientId = auditHeaderId != (int)GlobalEnums.AuditHeaderId.EscrowInformation
                                ? (type.GetProperty("ClientId") != null ? (int)type.GetProperty("ClientId").GetValue(NewValue, null) : 0)
                                : (type.GetProperty("EligiblityForId") != null ? (int)type.GetProperty("EligiblityForId").GetValue(NewValue, null) : 0),
                            IpAddress = ipAddress
                        };

                        auditTrail.Add(tblAuditTrail);
                    }
                }
                else if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.FileUploadCredit || auditHeaderId == (int)GlobalEnums.AuditHeaderId.FileUploadInHouse)
                {
                    if ((value != null || newValue != null) && !value.Equals(newValue))
                    {
                        AuditTrail tblAuditTrail = new AuditTrail()
                        {
                            AuditDetailId = Entities.Set<AuditDetail>().Where(x => x.PropertyName == item.PropertyName && x.AuditHeaderId == auditHeaderId).Select(x => x.Id).FirstOrDefault(),
                            AuditHeaderIdValue = auditHeaderIdValue,
                            OldValue = Convert.ToString(Entities.Entry(OldValue).Property(item.PropertyName).CurrentValue),
                            NewValue = Convert.ToString(Entities.Entry(NewValue).Property(item.PropertyName).CurrentValue),
                            Action = (int)GlobalEnums.AuditTrailActions.Update,
                            UserId = NewValue.CreatedBy ?? 0,
                            ActionDate = DateTimeOffset.Now,
                            ClientId = type.GetProperty("ClientId") != null ? (int)type.GetProperty("ClientId").GetValue(NewValue, null) : 0,
                            IpAddress = ipAddress
                        };

                        auditTrail.Add(tblAuditTrail);
                    }
                }

            }
            // Nothing is written when no property changed.
            if (auditTrail.Count > 0)
            {
                this.Save(auditTrail);
            }
        }

        /// <summary>
        /// Adds one Insert row for every property listed in audit, whether or not it has a value;
        /// there is no old object, so OldValue is null or a fixed label.
        /// </summary>
        public void InsertAuditTrail(IEnumerable<AuditDetail> audit, dynamic NewValue, string ipAddress, int auditHeaderIdValue, int auditHeaderId)
        {
            try
            {

                Type type = NewValue.GetType();
                List<AuditTrail> auditTrail = new List<AuditTrail>();

                foreach (var item in audit)
                {

                    AuditTrail tblAuditTrail = new AuditTrail();

                    tblAuditTrail.AuditDetailId = Entities.Set<AuditDetail>().Where(x => x.PropertyName == item.PropertyName && x.AuditHeaderId == auditHeaderId).Select(x => x.Id).FirstOrDefault();
                    // Client approval does not read the object's properties at all. It records the
                    // move from "Pending" to "Active", and for every property except
                    // ClientApproval it adds the sub-loan number, e.g. "Active (SubLoanNo: 7)".
                    if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.ClientApproval)
                    {
                        tblAuditTrail.OldValue = "Pending";
                        tblAuditTrail.NewValue = "Active" + (!(item.PropertyName.Equals("ClientApproval")) ? " (SubLoanNo: " + NewValue?.SubLoanNo + ")" : string.Empty);
                    }
                    else
                    {
                        // The property is found by name on the runtime type, so PropertyName must
                        // match a public property of NewValue.
                        var propertyValue = type.GetProperty(item.PropertyName).GetValue(NewValue, null);
                        // When the value is null, OldValue and NewValue are left unset, but the
                        // row is still added below.
                        if (propertyValue != null)
                        {
                            tblAuditTrail.OldValue = null;
                            // Month numbers are stored as the member name that the
                            // GlobalEnums.Month enum has for that number; Enum.GetName gives null
                            // if the enum has no member for it.
                            if (item.PropertyName == "PrimeMonth" || item.PropertyName == "LiborMonth")
                            {
                                int monthValue = Convert.ToInt16(propertyValue);
                                tblAuditTrail.NewValue = System.Enum.GetName(typeof(GlobalEnums.Month), monthValue);
                            }
                            else
                            {
                                tblAuditTrail.NewValue = type.GetProperty(item.PropertyName).GetValue(NewValue, null).ToString();
                            }

                        }
                    }

                    tblAuditTrail.AuditHeaderIdValue = auditHeaderIdValue;
                    tblAuditTrail.Action = (int)GlobalEnums.AuditTrailActions.Insert;
                    tblAuditTrail.UserId = NewValue.CreatedBy ?? 0;
                    tblAuditTrail.ActionDate = DateTimeOffset.Now;
                    // The owner column follows the header: for client approval the header value
                    // itself is the client id; purchase-price and exception rows get
                    // CustomerClientId and sub-loan rows get CustomerId; billing rows get no
                    // owner; any other header reads ClientId by reflection, or 0.
                    if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.ClientApproval)
                    {
                        tblAuditTrail.ClientId = auditHeaderIdValue;
                    }
                    else if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.LoanPurchasePrice
                   || auditHeaderId == (int)GlobalEnums.AuditHeaderId.LoanExceptionRecords)
                    {
                        tblAuditTrail.CustomerClientId = type.GetProperty("CustomerClientId") != null ? (int)type.GetProperty("CustomerClientId").GetValue(NewValue, null) : 0;
                    }
                    else if (auditHeaderId == (int)GlobalEnums.AuditHeaderId.SubLoanSetup)
                    {
                        tblAuditTrail.CustomerId = type.GetProperty("CustomerId") != null ? (int)type.GetProperty("CustomerId").GetValue(NewValue, null) : 0;
                    }
                    else if (auditHeaderId != (int)GlobalEnums.AuditHeaderId.BillingData)
                    {
                        tblAuditTrail.ClientId = type.GetProperty("ClientId") != null ? (int)type.GetProperty("ClientId").GetValue(NewValue, null) : 0;
                    }
                    tblAuditTrail.IpAddress = ipAddress;
                    auditTrail.Add(tblAuditTrail);
                }
                if (auditTrail.Count > 0)
                {
                    this.Save(auditTrail);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the stored Pricing row with the same Id as the argument, or null if there is none;
        /// only the argument's Id is used.
        /// </summary>
        public Pricing GetPricingValue(Pricing pricing)
        {
            using (IUnitOfWork uow = new UnitOfWork(Entities, true))
            {
                // FirstOrDefault runs the query before the unit of work is disposed, so the
                // returned entity is already loaded when the using block ends.
                return Entities.Set<Pricing>().Where(x => x.Id == pricing.Id).FirstOrDefault();
            }
        }

        /// <summary>
        /// Same pattern for SystemMaintenance: a lookup by Id inside a unit of work, returning null
        /// if nothing matches.
        /// </summary>
        public SystemMaintenance GetSystemMaintenanceValue(SystemMaintenance systemMaintenance)
        {
            using (IUnitOfWork uow = new UnitOfWork(Entities, true))
            {
                return Entities.Set<SystemMaintenance>().Where(x => x.Id == systemMaintenance.Id).FirstOrDefault();
            }
        }

        /// <summary>
        /// Looks up the sub-loan by Id directly on the context, with no unit of work around it.
        /// </summary>
        public SubLoanSetup GetSubLoanValue(SubLoanSetup subloan)
        {
            return Entities.Set<SubLoanSetup>().Where(x => x.Id == subloan.Id).FirstOrDefault();
        }

        /// <summary>
        /// Returns the client setup with this Id, or null.
        /// </summary>
        public MasterClientSetup GetClientSetupValue(int Id)
        {
            return Entities.Set<MasterClientSetup>().Where(x => x.Id == Id).FirstOrDefault();
        }

        public CustomerClientCreditInsurance GetCustomerClientCreditInsurance(int Id)
        {
            return Entities.Set<CustomerClientCreditInsurance>().Where(x => x.Id == Id).FirstOrDefault();
        }

        /// <summary>
        /// Returns an invoice only if it is active; an inactive invoice gives null just as a
        /// missing one does.
        /// </summary>
        public Invoice GetInvoiceData(int Id)
        {
            return Entities.Set<Invoice>().Where(x => x.Id == Id && x.IsActive == true).FirstOrDefault();
        }
        /// <summary>
        /// Returns the set-aside row with this Id, or null.
        /// </summary>
        public InEligibleSetAside GetIneligibleData(int Id)
        {
            return Entities.Set<InEligibleSetAside>().Where(x => x.Id == Id).FirstOrDefault();
        }

        public EligiblityCriteria GetEligiblityCriteria(int Id)
        {
            return Entities.Set<EligiblityCriteria>().Where(x => x.Id == Id).FirstOrDefault();
        }

        /// <summary>
        /// Here the argument is matched against CustomerClientId, not Id, and the first matching
        /// setup is returned.
        /// </summary>
        public CustomerSetup GetCustomerSetup(int Id)
        {
            return Entities.Set<CustomerSetup>().Where(x => x.CustomerClientId == Id).FirstOrDefault();
        }

        public CustomerCreditInsurance GetCustomerCreditInsurance(int Id)
        {
            return Entities.Set<CustomerCreditInsurance>().Where(x => x.Id == Id).FirstOrDefault();
        }

        /// <summary>
        /// Returns the stored Terms with the argument's Id inside a unit of work, or null when it
        /// is missing.
        /// </summary>
        public Terms GetTermsValue(Terms term)
        {
            using (IUnitOfWork uow = new UnitOfWork(Entities, true))
            {
                return Entities.Set<Terms>().Where(x => x.Id == term.Id).FirstOrDefault();
            }
        }
    }
}
#endregion
