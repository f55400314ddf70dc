/*
 * Reads a fixed-width credit line change file named by a pending batch record, turns its lines
 * into record models, saves them with the batch details through the credit line business object,
 * and then moves the file to an archive folder. CreditLineUpdate is the gate: it runs
 * UpdateCreditLineChanges only when the daily maintenance check returns non-zero.
 * UpdateCreditLineChanges asks the batch repository for the next file and passes it to
 * ReadAndUpdateDataFromFile. That method joins the LocalPath and CreditLineFilePath settings to
 * the file name by plain concatenation, so both settings must end with a path separator. All log
 * lines go to the path in the CCErrorPath setting.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.IO;
using System.Text;
using System.Globalization;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Data.Entity;
using System.Configuration;
using JALRINEX.Common;

namespace JALRINEX.Business.Batch_Process
{
    public class GetCreditLineUpdate:IGetCreditLineUpdate
    {
        public ICreditLine creditLineChange { get; set; }
        public ICreditLineRepository Repository { get; set; }
        public IBatchProcessRepository BatchRepository { get; set; }

        /// <summary>
        /// The same BatchRepository instance is shared by the credit line business object and the
        /// maintenance object.
        /// </summary>
        public GetCreditLineUpdate()
        {
            this.Repository = new CreditLineRepository();
            BatchRepository = new BatchProcessRepository();
            creditLineChange = new CreditLine(this.Repository, BatchRepository);
            this.RefactorMaintenance = new RefactorMaintenance(RefactorMaintenanceRepository, BatchRepository);
        }

        /// <summary>
        /// Any exception from the lookup, the reading, the save or the file move is caught here and
        /// logged with its message, stack trace and inner exception message, rather than passed to
        /// the caller.
        /// </summary>
        public void UpdateCreditLineChanges()
        {
            try
            {
                FileProcessor.WriteToFile("CreditLine Change Process Service started {0}", errorPath);

                BatchProcessModel batchmodel = new BatchProcessModel();
                batchmodel = BatchRepository.GetCreditLineChangeFileToProcess();

                FileProcessor.WriteToFile("CreditLine Change Process Service stopped {0}", errorPath);

                // A null result means no file is waiting, so nothing is read, saved or moved.
                if (batchmodel != null)
                {
                    ReadAndUpdateDataFromFile(batchmodel);
                }

            }

            catch (Exception ex)
            {

                FileProcessor.WriteToFile("CreditLine Change Process Service Error on: {0} " + ex.Message + ex.StackTrace + "Inner Exception Details:" + (ex.InnerException != null ? ex.InnerException.Message : ""), errorPath);
            }
        }

        /// <summary>
        /// Collects detail records and copies values from the matching line onto the batch model,
        /// then saves both in one call and archives the file. The move comes after Save returns, so
        /// if Save throws, the file stays in LocalPath.
        /// </summary>
        private void ReadAndUpdateDataFromFile(BatchProcessModel batchprocess)
        {
            string localPath = ConfigurationManager.AppSettings["LocalPath"];

            FileProcessor.WriteToFile("File Local Path :" + localPath, errorPath);

            CreditLineModel model = new CreditLineModel();
            List<CreditLineRecordModel> lstCreditLineRecord = new List<CreditLineRecordModel>();

            FileInfo fi1 = new FileInfo(localPath + batchprocess.FileName);

            var fileStream = new FileStream(localPath + batchprocess.FileName, FileMode.Open, FileAccess.Read);

            FileProcessor.WriteToFile("File Name:" + batchprocess.FileName, errorPath);

            using (var streamReader = new StreamReader(fileStream, Encoding.UTF8))
            {
                string creditLineRecord;
                while ((creditLineRecord = streamReader.ReadLine()) != null)
                {
                    // Lines whose trimmed length is not 53 are parsed as detail records. A
                    // 53-character line is used only if its columns 11–12 read 82; otherwise it is
                    // skipped.
                    if (creditLineRecord.Trim().Length != 53)
                    {
                        ReadCreditLineRecord(lstCreditLineRecord, creditLineRecord);
                    }
                    else
                        if (Convert.ToInt32(creditLineRecord.Substring(11, 2)) == 82)
                        {
                            // The group client number comes from the first four characters of the
                            // matching line.
                            batchprocess.GroupClientNo = creditLineRecord.Substring(0, 4);
                            // The extract date is built as "01/" plus two two-digit parts from
                            // columns 6-9, so for "0324" the string is "01/03/24", read in a fixed
                            // day/month/year format with the invariant culture.
                            batchprocess.DateOfExtract = DateTime.ParseExact("01" + "/" + creditLineRecord.Substring(6, 2) + "/" + creditLineRecord.Substring(8, 2), "dd/MM/yy", CultureInfo.InvariantCulture);
                            // The record count is the last seven characters of the 53-character
                            // line; for example, "0001234" gives 1234.
                            batchprocess.RecordCount = Convert.ToInt32(creditLineRecord.Substring(46, 7));

                            FileProcessor.WriteToFile("Record Count :" + batchprocess.RecordCount.ToString(), errorPath);

                        }


                }
            }

            model.batchProcess = batchprocess;
            model.lstCreditLineRecord = lstCreditLineRecord;
            fileStream.Close();

            creditLineChange.Save(model);

            // The target is the CreditLineFilePath setting plus the same file name. MoveTo throws
            // if that name already exists there, and the outer catch logs the error.
            fi1.MoveTo((ConfigurationManager.AppSettings["CreditLineFilePath"] + batchprocess.FileName));

            FileProcessor.WriteToFile("File Moved To:" + ConfigurationManager.AppSettings["CreditLineFilePath"] + batchprocess.FileName, errorPath);

        }

        /// <summary>
        /// Maps one detail line to a record model by fixed column positions and appends it to the
        /// list. The last field ends at column 177, so a shorter line makes Substring throw. Text
        /// fields keep their padding, and an all-blank amount becomes 0.
        /// </summary>
        private static void ReadCreditLineRecord(List<CreditLineRecordModel> lstCreditLineChanges, string creditLineChanges)
        {
            CreditLineRecordModel crmodel = new CreditLineRecordModel();
            crmodel.ClientGroupNo = creditLineChanges.Substring(0, 4);
            // The extract date is the current time; it is not read from the line.
            crmodel.DateOfExtract = DateTimeOffset.Now;
            crmodel.ClientNo = creditLineChanges.Substring(13, 4);
            crmodel.IXRERIACustomerNo = creditLineChanges.Substring(17, 7);
            crmodel.ClientCustomerNo = creditLineChanges.Substring(24, 7);
            crmodel.CustomerName = creditLineChanges.Substring(39, 30);
            crmodel.CustomerAddress1 = creditLineChanges.Substring(69, 30);
            crmodel.CustomerAddress2 = creditLineChanges.Substring(98, 30);
            crmodel.CustomerCity = creditLineChanges.Substring(129, 17);
            crmodel.CustomerState = creditLineChanges.Substring(146, 2);
            crmodel.CustomerZipCode = creditLineChanges.Substring(148, 9);
            crmodel.CreditLineAmount = (creditLineChanges.Substring(157, 9).Trim() == "") ? 0 : Convert.ToDecimal(creditLineChanges.Substring(157, 9).Trim());
            crmodel.CreditWithdrawnCode = creditLineChanges.Substring(166, 1);
            // Only the blank check trims the text. Convert.ToDecimal accepts surrounding spaces,
            // so " 12.50" still gives 12.50.
            crmodel.ARBalance = (creditLineChanges.Substring(168, 9).Trim() == "") ? 0 : Convert.ToDecimal(creditLineChanges.Substring(168, 9));

            lstCreditLineChanges.Add(crmodel);
        }

        public IRefactorMaintenance RefactorMaintenance { get; set; }
        public IRefactorMaintenanceTypeRepository RefactorMaintenanceRepository { get; set; }

        /// <summary>
        /// Entry point for the scheduled run: a non-zero result from CreditLineUpdateDaily lets the
        /// update run, and zero skips it.
        /// </summary>
        public void CreditLineUpdate()
        {

            if (RefactorMaintenance.CreditLineUpdateDaily() != 0)
            {
                UpdateCreditLineChanges();

            }
        }
        /// <summary>
        /// A static field read once from the CCErrorPath setting when the class is first used;
        /// every log call in this class writes there.
        /// </summary>
        public static string errorPath = ConfigurationManager.AppSettings["CCErrorPath"];
    }

 
}
