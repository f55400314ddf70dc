/*
 * Renders an RDLC report with the local ReportViewer engine and writes the result to a file.
 * generateReportInPath loads the template named in the model from the ReportPathComplete folder,
 * adds the main data set, then any extra data sets and parameters, and renders in the model's
 * format with its device info. The two helpers only add entries whose name and data or value are
 * present.
 */
using JALRINEX.Models;
using Microsoft.Reporting.WebForms;
using System;
using System.Configuration;
using System.IO;

namespace JALRINEX.Business
{
    public static class ReportGenerator
    {
        /// <summary>
        /// .Net is using Microsoft.ReportViewer.WebForms for local report generation. So some Warning and Message parameter is needed for Convert
        /// </summary>
        /// <param name="reportModel"></param>
        /// <param name="filenamewithlocation"></param>
        public static void generateReportInPath(ReportExportModel reportModel, string filenamewithlocation)
        {
            try
            {
                //Variables
                Warning[] warnings;
                string[] streamids;
                string mimeType, encoding, extension;

                //Setup the report viewer object and get the array of bytes
                LocalReport lr = new LocalReport();
                // The path is the config folder plus the report name joined as plain text, so the
                // setting must end with a path separator.
                string reportFilePath = new DirectoryInfo(ConfigurationManager.AppSettings["ReportPathComplete"] + reportModel.ReportName).ToString();
                // When the template file is missing, nothing is written and no exception is
                // raised.
                if (File.Exists(reportFilePath))
                {
                    lr.ReportPath = reportFilePath;
                    lr.DataSources.Clear();

                    if (!string.IsNullOrEmpty(reportModel.DataSetName) && reportModel.ReportData != null)
                    {
                        ReportDataSource rd = new ReportDataSource(reportModel.DataSetName, reportModel.ReportData);
                        lr.DataSources.Add(rd);
                    }
                    AddReportData(reportModel, lr);
                    AddReportParameters(reportModel, lr);
                    // ReportType is passed as the render format name, such as "Excel" or "PDF";
                    // the out values are required by the Render signature.
                    byte[] bytes = lr.Render(reportModel.ReportType, reportModel.DeviceInfo, out mimeType, out encoding, out extension, out streamids, out warnings);

                    //Write the rendered report to the target file.
                    FileStream fileStream = new FileStream(filenamewithlocation, FileMode.Create);
                    fileStream.Write(bytes, 0, bytes.Length);
                    fileStream.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static void AddReportData(ReportExportModel reportModel, LocalReport rpt)
        {
            if (reportModel.ReportDataCollection != null && reportModel.ReportDataCollection.Count > 0)
            {
                for (int i = 0; i < reportModel.ReportDataCollection.Count; i++)
                {
                    // Entries without a data-set name or data are skipped rather than added with
                    // nothing bound.
                    if (!string.IsNullOrEmpty(reportModel.ReportDataCollection[i].DataSetName) && reportModel.ReportDataCollection[i].ReportData != null)
                    {
                        ReportDataSource rd = new ReportDataSource(reportModel.ReportDataCollection[i].DataSetName, reportModel.ReportDataCollection[i].ReportData);
                        rpt.DataSources.Add(rd);
                    }
                }
            }
        }

        public static void AddReportParameters(ReportExportModel reportModel, LocalReport rpt)
        {
            if (reportModel.ReportParametersCollection != null && reportModel.ReportParametersCollection.Count > 0)
            {
                for (int i = 0; i < reportModel.ReportParametersCollection.Count; i++)
                {
                    // Parameters with an empty name or value are skipped, so the report keeps its
                    // own default for them.
                    if (!string.IsNullOrEmpty(reportModel.ReportParametersCollection[i].ParamaterName) && !string.IsNullOrEmpty(reportModel.ReportParametersCollection[i].Value))
                    {
                        // Dashes become slashes in every parameter value, so a dash-separated date
                        // string arrives slash-separated.
                        ReportParameter param = new ReportParameter(reportModel.ReportParametersCollection[i].ParamaterName, reportModel.ReportParametersCollection[i].Value.Replace('-', '/'));
                        rpt.SetParameters(param);
                    }
                }
            }
        }
    }
}
