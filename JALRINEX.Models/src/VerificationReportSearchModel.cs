/*
 * Filter input for the verification report, without the customer and verification status filters
 * that VerificationDetailSearchModel has.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class VerificationReportSearchModel
    {
        public VerificationReportSearchModel()
        {
            // AsofDate starts at today's local midnight and stays nullable, so the form can clear
            // it.
            this.AsofDate = DateTimeOffset.Now.Date;
        }

        [DisplayName("AsofDate")]
        public DateTimeOffset? AsofDate { get; set; }

        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }

        [DisplayName("Status")]
        public int Status { get; set; }

        [DisplayName("Borrowing vs NonBorrowing")]
        public int BorrowingvsNonBorrowing { get; set; }

        [DisplayName("Client Name")]
        public int ClientId { get; set; }

        public string ReportType { get; set; }
    }
}
