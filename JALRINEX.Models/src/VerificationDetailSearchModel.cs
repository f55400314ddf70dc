/*
 * Filter input for the verification detail report. The numeric filters stay at 0 when nothing is
 * chosen, and CustomerId is a string rather than an int.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;
using System.Web.Mvc;

namespace JALRINEX.Models
{
    public class VerificationDetailSearchModel
    {
        public VerificationDetailSearchModel()
        {
            // DateTimeOffset.Now.Date gives today's local midnight as a DateTime, which converts
            // to a DateTimeOffset with the local offset, so the as-of date starts at today.
            this.AsofDate = DateTimeOffset.Now.Date;
        }

        [DisplayName("AsofDate")]
        public DateTimeOffset? AsofDate { get; set; }

        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }

        [DisplayName("Client Name")]
        public int ClientId { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }

        [DisplayName("Status")]
        public int Status { get; set; }

        [DisplayName("Borrowing vs NonBorrowing")]
        public int BorrowingvsNonBorrowing { get; set; }

        [DisplayName("Verification Status")]
        public int VerificationStatus { get; set; }

        public string ReportType { get; set; }
    }
}
