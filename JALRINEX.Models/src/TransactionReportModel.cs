using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

namespace JALRINEX.Models
{
    /// <summary>
    /// Report filter that also carries an archive filter and a document.
    /// </summary>
    public class TransactionReportModel : TransactionFilterModel
    {
        public TransactionReportModel()
        {
            // Both are created here so views and binders never see them null.
            DocumentModel = new DocumentModel();
            TransactionArchive = new TransactionArchiveModel();
        }

        public TransactionArchiveModel TransactionArchive { get; set; }

        public DocumentModel DocumentModel { get; set; }


        #region Datatable and Pagination params
        /// <summary>
        /// Draw counter. This is used by DataTables to ensure that the Ajax returns from server-side 
        /// processing requests are drawn in sequence by DataTables (Ajax requests are asynchronous and 
        /// thus can return out of sequence).
        /// </summary>
        public int Draw { get; set; }

        /// <summary>
        /// Start point in the current data set.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// Number of records that the table can display in the current draw. 
        /// It is expected that the number of records returned will be equal to this number, unless the server has fewer records to return.
        /// Note that this can be -1 to indicate that all records should be returned (although that negates any benefits of server-side processing!)
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// Individual column ordering request.
        /// The array has a given size equal to the number of orderable columns in the thead section of the DataTable. 
        /// For each ordered spec there is the index of the column being ordered and the ordering direction.
        /// </summary>
        public GridServerProcess.ColumnRequestItem[] Columns { get; set; }

        /// <summary>
        /// Individual column ordering request. 
        /// The array has a given size equal to the number of orderable columns in the thead section of the DataTable. 
        /// For each ordered spec there is the index of the column being ordered and the ordering direction.
        /// </summary>
        public GridServerProcess.OrderRequestItem[] Order { get; set; }

        /// <summary>
        /// Global search value. To be applied to all columns which have searchable as true.
        /// </summary>
        public GridServerProcess.SearchRequestItem Search { get; set; }
        #endregion Datatable params
    }

}
