/*
 * Row shape for a client's receivable figures: gross receivable, ineligible amounts, net eligible
 * receivables, advance rate, gross available, funds employed and estimated fee. GrossReceivable,
 * IneligibleInvoices, FundsEmployed and EstimatedFee are non-nullable, so they cannot hold a null.
 */
using System;
using Newtonsoft.Json;

namespace JALRINEX.Models
{
    public class JALRINEX_SP_GetClientStatusARDetail1_Result : BaseEntity
    {
        public decimal GrossReceivable { get; set; }
        public Nullable<decimal> IneligibleSetAsides { get; set; }
        public decimal IneligibleInvoices { get; set; }
        public Nullable<decimal> NeteligibleAccountReceivables { get; set; }
        public Nullable<decimal> xAdvanceRate { get; set; }
        public Nullable<decimal> GrossAvailable { get; set; }
        public decimal FundsEmployed { get; set; }
        public decimal EstimatedFee { get; set; }
        public string ClientName { get; set; }
        public Nullable<int> MasterLoanType { get; set; }
    }
}
