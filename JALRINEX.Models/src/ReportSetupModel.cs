/*
 * Bundles one nested search or report model per report area into a single object, together with a
 * menu-access model. The constructor creates every property, and each nested constructor runs in
 * turn, so one new instance builds a wide graph. ClientAging, for instance, brings its own
 * document and unapplied cash models and sets AsOfDate to the current time. PaidInvoice builds
 * non-factored, charge-back and document models of its own. The type holds no logic beyond this
 * construction.
 */
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ReportSetupModel : BaseModel
    {
        public ReportSetupModel()
        {
            MenuAccessLite = new MenuAccessLiteModel();
            ManagementDashBoard = new ManagementDashboardSearchModel();
            // IneligibleInvoice and IneligibleInvoiceReport are two separate instances of the same
            // type, so setting fields on one leaves the other unchanged.
            IneligibleInvoice = new IneligibleInvoiceReportModel();
            AvailabilityReportSearch = new AvailabilityReportSearchModel();
            IxreriaAximReportSearch = new IxreriaAximReportSearchModel();
            ARAging = new ARAgingSearchModel();
            CustomerAging = new CustomerAgingModel();
            OpenDiscountSearch = new OpenDiscountSearchModel();
            ClientTransactionSummary = new ClientTransactionSummarySearchModel();
            TransactionSummary = new TransactionSummarySearchModel();
            CustomerStatement = new CustomerStatementModel();
            NOAReport = new NOAReportListModel();
            ERS_T01Report = new ERS_T01ReportModel();
            ERS_C01ReportSearch = new ERS_C01ReportListModel();
            VerificationReport = new VerificationReportSearchModel();
            VerificationDetail = new VerificationDetailSearchModel();
            TransactionReport = new TransactionReportModel();
            ClientAging = new ClientAgingModel();
            // PaidInvoice creates its own NonFactored and ChargeBackReport. Those are different
            // objects from the top-level NonFactored and ChargeBackReport set here, so a value
            // placed in one is not seen through the other.
            PaidInvoice = new PaidInvoiceModel();
            OnAccountCash = new OnAccountCashModel();
            ChargeBackReport = new ChargeBackReportModel();
            NonFactored = new NonFactoredInvoiceModel();
            ChargeBack = new ChargeBackSearchModel();

            Surcharge = new SurchargeReportSearchModel();
            ClientSurchargeReport = new ClientSurchargeReportModel();
            IneligibleInvoiceReport =new IneligibleInvoiceReportModel();
            TermChangeReport = new TermChangeReportModel();
            CashTransactionReport = new CashTransactionSearchModel();
            // OnAccountCashReport uses OnAccountCashLiteModel while OnAccountCash uses
            // OnAccountCashModel; they are different types, not two views of one object.
            OnAccountCashReport = new OnAccountCashLiteModel();
            InvoiceDateAging = new InvoiceDateAgingSearchModel();
        }

        public MenuAccessLiteModel MenuAccessLite { get; set; }

        public ManagementDashboardSearchModel ManagementDashBoard { get; set; }

        public IneligibleInvoiceReportModel IneligibleInvoice { get; set; }

        public AvailabilityReportSearchModel AvailabilityReportSearch { get; set; }

        public IxreriaAximReportSearchModel IxreriaAximReportSearch { get; set; }

        public ARAgingSearchModel ARAging { get; set; }

        public OpenDiscountSearchModel OpenDiscountSearch { get; set; }

        public ClientTransactionSummarySearchModel ClientTransactionSummary { get; set; }

        public TransactionSummarySearchModel TransactionSummary { get; set; }

        public TransactionReportModel TransactionReport { get; set; }

        public ClientAgingModel ClientAging { get; set; }

        public PaidInvoiceModel PaidInvoice { get; set; }

        public OnAccountCashModel OnAccountCash { get; set; }

        public ChargeBackReportModel ChargeBackReport { get; set; }

        public NonFactoredInvoiceModel NonFactored { get; set; }

        public ChargeBackSearchModel ChargeBack { get; set; }

        public CustomerStatementModel CustomerStatement { get; set; }

        public CustomerAgingModel CustomerAging { get; set; }

        public NOAReportListModel NOAReport { get; set; }

        public ERS_T01ReportModel ERS_T01Report { get; set; }

        public ERS_C01ReportListModel ERS_C01ReportSearch { get; set; }

        public SurchargeReportSearchModel Surcharge { get; set; }

        public ClientSurchargeReportModel ClientSurchargeReport { get; set; }
    
        public IneligibleInvoiceReportModel IneligibleInvoiceReport { get; set; }
        public TermChangeReportModel TermChangeReport { get; set; }

        public CashTransactionSearchModel CashTransactionReport { get; set; }
        public OnAccountCashLiteModel OnAccountCashReport { get; set; }
        public InvoiceDateAgingSearchModel InvoiceDateAging { get; set; }

        public VerificationReportSearchModel VerificationReport { get; set; }

        public VerificationDetailSearchModel VerificationDetail { get; set; }
    }
}
