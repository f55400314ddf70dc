/*
 * Carries the filter values of an aging search. The constructor sets Eligibility and RecourseId to
 * -1, so an untouched model differs from one where 0 was chosen, and it creates AssignmentDocument
 * so that member is not null from the start.
 */
using System;
using System.Web.Mvc;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ARAgingSearchModel
    {
        public ARAgingSearchModel()
        {
            Eligibility = -1;
            RecourseId = -1;
            AssignmentDocument = new DocumentModel();
        }

        [DisplayName("As of Date")]
        public DateTimeOffset? AsofDate { get; set; }
        [DisplayName("Invoice No.")]
        public string InvoiceNo { get; set; }
        public int Eligibility { get; set; }
        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }
        [DisplayName("PO No.")]
        public string PONumber { get; set; }
        [DisplayName("Past Due")]
        public string PastDue { get; set; }
        public string reportType { get; set; }
        [DisplayName("Recourse/NonRecourse")]
        public int RecourseId { get; set; }
        public DocumentModel AssignmentDocument { get; set; }
    }
}
