/*
 * Builds the contingent-liability business layer on top of an injected repository, which also
 * receives the client-funding repository at construction. Most calls pass straight through to the
 * repository, but bulk actions are routed by a flag string, and document generation fills an HTML
 * template from config with model values and turns it into PDF bytes through iTextSharp's XML
 * worker.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.tool.xml;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;

namespace JALRINEX.Business
{
    public class ContingentLiabilityBusiness : IContingentLiability
    {
        public IContingentLiabilityRepository Repository { get; set; }

        public ContingentLiabilityBusiness(IContingentLiabilityRepository _repository, IClientFundingRepository clientFundingRepository)
        {
            this.Repository = _repository;
            // The client-funding repository is handed to the contingent repository here, so
            // repository calls made later through this class can use it.
            this.Repository.ClientFundingRepository = clientFundingRepository;
        }

        public IEnumerable<BaseLookup> getLiabilityTypeLookUp()
        {
            return this.Repository.getLiabilityTypeLookUp();
        }

        public bool IsControlNumberPresent(int id, string controlnumber)
        {
            return this.Repository.IsControlNumberPresent(id, controlnumber);
        }

        public ContingentFundingInitialiseModel getContingentByMaintenance(int maintenanceId, int contingentId)
        {
            return this.Repository.getContingentByMaintenance(maintenanceId, contingentId);
        }

        public IEnumerable<ContingentLiabilityQueueModel> getContingentQueueList()
        {
            // This and getContingentReleaseList pass the same argument, 28, so both return the
            // same queue query; the release-and-close list differs only by passing 32.
            return this.Repository.getContingentQueueList(28);
        }

        public IEnumerable<ContingentLiabilityQueueModel> getContingentQueueReleaseAndCloseInitiatedList()
        {
            return this.Repository.getContingentQueueList(32);
        }

        public IEnumerable<ContingentLiabilityQueueModel> getContingentReleaseList()
        {
            return this.Repository.getContingentQueueList(28);
        }


        public ResponseModel ContingentLiabilityApproval(ContingentLiabilityApprovalModel cont)
        {
            ResponseModel resModel = null;
            // An empty selection gets a failure response without calling the repository; a null
            // ContingentLiabilities list would throw here instead.
            if (cont.ContingentLiabilities.Count > 0)
            {
                // The flag match is exact and case-sensitive, so "approve" falls to the default
                // branch and returns Status 0 with a generic error message.
                switch (cont.Flag)
                {
                    case "Approve":
                        resModel = this.Repository.BulkContingentLiabilityApprove(cont);
                        break;
                    case "Release":
                        resModel = this.Repository.BulkContingentLiabilityRelease(cont);
                        break;
                    case "Delete":
                        resModel = this.Repository.BulkContingentLiabilityDelete(cont);
                        break;
                    default:
                        resModel = new ResponseModel()
                        {
                            Id = 0,
                            Message = "Error On Contingent Liability",
                            Status = 0
                        };
                        break;
                }
            }
            else
            {
                resModel = new ResponseModel()
                {
                    Id = 0,
                    Message = "Please Select Contingent Liability Record",
                    Status = 0
                };
            }
            return resModel;
        }

        /// <summary>
        /// The function to Regenerate Contingent Document
        /// </summary>
        /// <param name="con"></param>
        /// <returns></returns>

        public byte[] generateContingentDoc(ContingentLiabilityModel con)
        {
            // The template path comes from the ContingentTemplatePath app setting, and the
            // template is read in full before any placeholder is replaced.
            string pathSource = ConfigurationManager.AppSettings["ContingentTemplatePath"].ToString();
            StringBuilder sbString = new StringBuilder();
            using (StreamReader reader = new StreamReader(pathSource))
            {
                sbString.Append(reader.ReadToEnd());
            }
            // Each ¥-prefixed token is replaced everywhere it appears in the template; tokens that
            // are missing from the template are left alone.
            sbString.Replace("¥Date", DateTime.Now.ToString("MM/dd/yyyy"));
            sbString.Replace("¥ClientName", con.ClientName);
            sbString.Replace("¥LiabilityType", con.LiabilityTypeName);
            sbString.Replace("¥Beneficiary", con.Beneficiary);
            // Every nullable amount and date below must have a value, or .Value throws before any
            // PDF is made; currency uses the current culture's "C" format.
            sbString.Replace("¥LiabilityAmount", con.LiabilityAmount.Value.ToString("C"));
            sbString.Replace("¥Collateral", con.Collateral);
            sbString.Replace("¥IssueDate", con.IssueDate.Value.ToString("MM/dd/yyyy"));
            sbString.Replace("¥ExpirationDate", con.ExpirationDate.Value.ToString("MM/dd/yyyy"));
            sbString.Replace("¥IssuanceFee", con.IssuanceFee.Value.ToString("C"));
            sbString.Replace("¥DocumentationFee", con.DocumentationFee.Value.ToString("C"));
            sbString.Replace("¥AmendmentFee", con.AmendmentFee.Value.ToString("C"));
            sbString.Replace("¥TotalFee", con.TotalFee.Value.ToString("C"));
            byte[] fileByte = ConvertHtmlToPdfAsBytes(sbString.ToString());
            return fileByte;
        }

        public static byte[] ConvertHtmlToPdfAsBytes(string HtmlData)
        {
            // XMLWorker parses XHTML, so a bare "<br>" is rewritten as a self-closed "<br />"
            // before parsing.
            HtmlData = HtmlData.Replace("<br>", "<br />");
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (iTextSharp.text.Document document = new iTextSharp.text.Document())
                {
                    using (PdfWriter writer = PdfWriter.GetInstance(document, memoryStream))
                    {
                        document.Open();
                        using (StringReader sr = new StringReader(HtmlData))
                        {
                            XMLWorkerHelper.GetInstance().ParseXHtml(writer, document, sr);
                        }
                        // The document is closed before the bytes are read so that iTextSharp
                        // finishes writing the PDF into the memory stream.
                        document.Close();
                    }
                }
                // The array is read once the writer and document are disposed;
                // MemoryStream.ToArray still works after the stream has been closed.
                return memoryStream.ToArray();
            }
        }

        public Boolean UpdateContingetStatus(ClientFundingModel fund)
        {
            return this.Repository.UpdateContingetStatus(fund);
        }
    }
}
