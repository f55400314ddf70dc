/*
 * Describes a report to export: its name, type, file name and device info, a single data object
 * with its data set name, a list of named data sets, and string parameters held as name-value
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace JALRINEX.Models
{
    public class ReportExportModel
    {
        /// <summary>
        /// The empty constructor leaves both lists null, so callers must create them before adding
        /// data sets or parameters.
        /// </summary>
        public ReportExportModel()
        {
        }

        public Int32 Id { get; set; }

        public string ReportName { get; set; }

        public string ReportType { get; set; }

        public string DataSetName { get; set; }

        public Object ReportData { get; set; }

        public List<ReportDataCollectionModel> ReportDataCollection { get; set; }

        public List<ReportParametersModel> ReportParametersCollection { get; set; }

        public string FileName { get; set; }

        public string DeviceInfo { get; set; }

        public bool IsLengthOnly { get; set; }
    }

    public class ReportDataCollectionModel
    {
        public string DataSetName { get; set; }

        /// <summary>
        /// Dynamic, as callers read list members (Count) from it.
        /// </summary>
        public dynamic ReportData { get; set; }
    }

    public class ReportParametersModel
    {
        public string ParamaterName { get; set; }

        public string Value { get; set; }
    }
}
