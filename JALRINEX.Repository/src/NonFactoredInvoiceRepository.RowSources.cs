namespace JALRINEX.Repository
{
    using System.Collections.Generic;
    using System.Linq;
    using JALRINEX.Models;

    /// <summary>
    /// This part of the non-factored invoice repository: the three per-client row sources that
    /// GetNonFactoredFilteredInvoiceList unions.
    /// </summary>
    public partial class NonFactoredInvoiceRepository
    {
        /// <summary>
        /// Non-factored cash of the client: receipts with a positive non-factored amount and
        /// approved non-factored on-account cash.
        /// </summary>
        private IEnumerable<NonFactoredInvoiceListModel> GetClientNonFactoredList(int clientId)
        {
            return GetClientCashList(clientId, false);
        }

        /// <summary>
        /// Discounts (negative non-factored amounts) booked on the client's receipts and on-account
        /// cash.
        /// </summary>
        private IEnumerable<NonFactoredInvoiceListModel> GetClientDiscountList(int clientId)
        {
            return GetClientCashList(clientId, true);
        }

        /// <summary>
        /// Cash discounts taken on the client's paid invoices (paid minus invoiced amount).
        /// </summary>
        private IEnumerable<NonFactoredInvoiceListModel> GetClientInvoiceDiscountList(int clientId)
        {
            return (from invoice in Entities.Set<Invoice>().Where(x => x.IsActive && x.IsPaid && x.CashDiscount != null && x.CashDiscount != 0)
                    join assignment in Entities.Set<Assignment>().Where(x => x.ClientId == clientId) on invoice.AssignmentId equals (int?)assignment.Id
                    join customer in Entities.Set<CustomerDetail>() on invoice.CustomerId equals customer.Id
                    select new NonFactoredInvoiceListModel
                    {
                        Id = invoice.Id,
                        CustomerId = customer.Id,
                        CustomerName = customer.CustomerName,
                        DiscountAmount = invoice.CashDiscount,
                        InvoiceId = invoice.Id,
                        InvoiceNo = invoice.InvoiceNo,
                        PaidDate = invoice.PaidDate,
                        TransType = invoice.PaymentType ?? 0
                    }).ToList();
        }

        /// <summary>
        /// Receipt (ClientCash) and on-account cash rows of the client's maintenances: either their
        /// discounts or their non-factored amounts (on-account ones only once approved), with the
        /// reason code; TransType is the maintenance type.
        /// </summary>
        private IEnumerable<NonFactoredInvoiceListModel> GetClientCashList(int clientId, bool discount)
        {
            var receipts = from cash in Entities.Set<ClientCash>().Where(x => x.IsActive && ((discount && x.Discount != 0) || (!discount && x.NonFactoredCash > 0)))
                           join maintenance in Entities.Set<ClientMaintenance>().Where(x => x.ClientId == clientId) on cash.MaintenanceId equals (int?)maintenance.Id
                           select new { cash.Id, cash.CustomerId, cash.NonFactoredCash, cash.Discount, cash.InvoiceNo, maintenance.TransactionDate, cash.CheckNo, cash.ReasonCodeId, maintenance.MaintenanceTypeId };
            var onAccount = from cash in Entities.Set<ClientOnAccountCash>().Where(x => x.IsActive && ((discount && x.Discount != 0) || (!discount && x.IsNonFactoredApproved && x.NonFactoredCash > 0)))
                            join maintenance in Entities.Set<ClientMaintenance>().Where(x => x.ClientId == clientId) on cash.MaintenanceId equals (int?)maintenance.Id
                            select new { cash.Id, cash.CustomerId, cash.NonFactoredCash, cash.Discount, cash.InvoiceNo, maintenance.TransactionDate, cash.CheckNo, cash.ReasonCodeId, maintenance.MaintenanceTypeId };
            return (from cash in receipts.Concat(onAccount)
                    join customer in Entities.Set<CustomerDetail>() on cash.CustomerId equals (int?)customer.Id
                    join reason in Entities.Set<NonFactored>() on cash.ReasonCodeId equals (int?)reason.Id into reasons
                    from reason in reasons.DefaultIfEmpty()
                    select new { cash, customer.CustomerName, reason.ReasonCodeName }).ToList()
                    .Select(x => new NonFactoredInvoiceListModel
                    {
                        Id = x.cash.Id,
                        CustomerId = x.cash.CustomerId ?? 0,
                        CustomerName = x.CustomerName,
                        NonFactoredAmount = discount ? null : x.cash.NonFactoredCash,
                        DiscountAmount = discount ? x.cash.Discount : null,
                        InvoiceNo = x.cash.InvoiceNo,
                        PaidDate = x.cash.TransactionDate,
                        CheckNo = x.cash.CheckNo,
                        ReasonCode = x.ReasonCodeName,
                        TransType = x.cash.MaintenanceTypeId
                    }).ToList();
        }
    }
}
