/*
 * Runs one batch process picked by the single command-line argument from a name-to-action table,
 * after building a Ninject kernel with the repository and business registrations. Each table entry
 * builds a fresh process object only when invoked, so no process state carries over between runs.
 * A missing, extra or unknown name prints every known name to standard error and exits with code
 * 2. A run that returns normally prints the name with "done" and exits with 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Business;
using JALRINEX.Business.Batch_Process;
using JALRINEX.Repository;
using Ninject;

namespace JALRINEX.Batch
{
    /// <summary>
    /// The start of the back end: builds the kernel the way the web host does, then runs the
    /// batch process named on the command line through its own entry method.
    /// </summary>
    public static class Program
    {
        /// <summary>Every batch process by name, with the entry method a scheduler calls.</summary>
        public static readonly IDictionary<string, Action> BatchProcesses = new SortedDictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
        {
            { "GetOrderDecision", () => new GetOrderDecision().DownloadAndUpdateOrderDecision() },
            { "GetCreditLineUpdate", () => new GetCreditLineUpdate().CreditLineUpdate() },
            { "VerifiedInvoiceUpdate", () => new VerifiedInvoiceUpdate().UpdateInvoiceStatus() },
            { "SendOrderToIXRERIA", () => new SendOrderToIXRERIA().GenerateAndUploadOrderFile() },
            { "SendSummaryAgingToIXRERIA", () => new SendSummaryAgingToIXRERIA().generateIXRERIAAgingAndSendFile() },
            { "SendAgingToAXIM", () => new SendAgingToAXIM().generateAXIMAgingAndSendFile() },
            { "SendClientReports", () => new SendClientReports().GenerateClientReport() },
            { "SendMonthlyClientReport", () => new SendMonthlyClientReport().GenerateClientMonthlyReport() },
            { "SendTransSummaryReport", () => new SendTransSummaryReport().GenerateTransactionSummaryReport() },
            { "SendDailySalesReport", () => new SendDailySalesReport().GenerateDailySalesReport() },
            { "SendMonthlySalesReport", () => new SendMonthlySalesReport().GenerateMonthlySalesReport() },
            { "SendGLTrialBalanceReport", () => new SendGLTrialBalanceReport().GenerateGLTrialBalanceReport() },
            { "SendMonthlyGLTrialBalanceReport", () => new SendMonthlyGLTrialBalanceReport().GenerateMonthlyGLTrialBalanceReport() },
            { "SendMonthlyARandCustomerAgingReport", () => new SendMonthlyARandCustomerAgingReport().GenerateMonthlyAgingReport() },
            { "SendMonthlyDebtorReviewReport", () => new SendMonthlyDebtorReviewReport().GenerateMonthlyDebtorReviewReport() },
            { "SendMonthlyLoanBalanceComparisonReport", () => new SendMonthlyLoanBalanceComparisonReport().GenerateMonthlyBalanceReviewReport() },
            { "SendMonthlyVerificationReport", () => new SendMonthlyVerificationReport().GenerateMonthlyVerificationReport() },
            { "SendVerificationAnalysisReport", () => new SendVerificationAnalysisReport().GenerateVerificationAnalysisReport() },
            { "SendWeeklyCreditLineDataReport", () => new SendWeeklyCreditLineDataReport().GenerateWeeklyCreditLineDataReport() },
            { "SendCustomerAgingByInvoiceDate", () => new SendCustomerAgingByInvoiceDate().GenerateCustomerAgingInvoiceDateReport() },
            { "SendZALVOLORReport", () => new SendZALVOLORReport().GenerateZALVOLORReport() },
            { "SendZALVOLORMonthlyReport", () => new SendZALVOLORMonthlyReport().GenerateZALVOLORMonthlyReport() },
            { "SendZALVOLORDebtorReport", () => new SendZALVOLORDebtorReport().GenerateZALVOLORDebtorReport() },
            { "SendCustomerStatments", () => new SendCustomerStatments().generateCustomerStatementandSendFile() },
            { "SendPasswordExpirationReminder", () => new SendPasswordExpirationReminder().SendUserPasswordExpiration() },
        };

        /// <summary>The kernel with every repository and business binding, as the web host builds it.</summary>
        public static IKernel CreateKernel()
        {
            IKernel kernel = new StandardKernel();
            // Repository bindings go in first and business bindings second, both into the one
            // kernel that is returned.
            RepositoryServices.RegisterServices(kernel);
            BusinessServices.RegisterServices(kernel);
            return kernel;
        }

        /// <summary>
        /// Exit code 2 means a usage error and 0 a completed run; an exception from the entry
        /// method escapes Main, so "done" is not printed and 0 is not returned.
        /// </summary>
        public static int Main(string[] args)
        {
            Action entry;
            // The length check runs first, so args[0] is read only when exactly one argument
            // exists; the lookup ignores case, so "sendclientreports" finds "SendClientReports".
            if (args.Length != 1 || !BatchProcesses.TryGetValue(args[0], out entry))
            {
                Console.Error.WriteLine("usage: JALRINEX.Batch <batch process>; one of:");
                // SortedDictionary yields its keys in its comparer's order, so the list prints
                // alphabetically, ignoring case.
                foreach (string name in BatchProcesses.Keys)
                {
                    Console.Error.WriteLine("  " + name);
                }
                return 2;
            }
            // The kernel is built before the entry runs, so its registrations are done first.
            CreateKernel();
            entry();
            // Reached only when the entry returns without throwing.
            Console.WriteLine(args[0] + " done");
            return 0;
        }
    }
}
