/*
 * Serves batch order files from the folder named by the OrderPath app setting. One method lists
 * the files created in the last 30 days, each with a display date and a running Id. The other
 * reads a named file's bytes after ResolveFilePath keeps the name inside that folder.
 */
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Common;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Configuration;

namespace JALRINEX.Repository
{
    public class BatchOrderTransmissionRepository : EntityFrameworkRepository<BatchOrderTransmissionModel, int>, IBatchOrderTransmissionRepository
    {
        #region public properties
        public DbContext Entities { get; set; }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchOrderTransmissionRepository" /> class.
        /// </summary>
        public BatchOrderTransmissionRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Gets the Batchorder file by name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public DocumentLiteModel GetBatchOrderFilebyName(string fileName)
        {
            try
            {
                // The name is checked against the folder before any read; a name that leads
                // outside it throws UnauthorizedAccessException.
                var path = ResolveFilePath(ConfigurationManager.AppSettings["OrderPath"], fileName);
                byte[] fileData = File.ReadAllBytes(path);
                var document = new DocumentLiteModel()
                {
                    FileData = fileData,
                    FileName = fileName
                };
                return document;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Gets the batch order list.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BatchOrderTransmissionModel> GetBatchOrderList()
        {
            try
            {
                var dirpath = new DirectoryInfo(ConfigurationManager.AppSettings["OrderPath"]);               
                var toDate = DateTime.Today;
                // The cutoff is midnight of the day 30 days before today, so the window covers 30
                // full days plus today so far.
                var fromDate = toDate.AddDays(-30);
                var results = dirpath.GetFiles().Where(x => x.CreationTime >= fromDate).ToArray();
                var _count = 1;
                var files = new List<BatchOrderTransmissionModel>();
                foreach (var item in results)
                {
                    var file = new BatchOrderTransmissionModel();
                    file.FileName = item.Name;
                    // The list filters on CreationTime but shows LastWriteTime; the slash in the
                    // format takes the current culture's date separator.
                    file.FileDate = item.LastWriteTime.Date.ToString("MM/dd/yyyy");
                    // Ids run 1, 2, 3 in the order GetFiles returns them, which the file system
                    // does not guarantee to be sorted.
                    file.Id = _count++;
                    files.Add(file);
                }
                return files;
            }
            catch (Exception ex)
            {
                throw;
            }

        }       
        
        #endregion

        private static string ResolveFilePath(string baseFolder, string fileName)
        {
            // If fileName is rooted, Path.Combine returns it alone; the prefix check below still
            // catches that case.
            var path = Path.Combine(baseFolder, fileName);
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator stops a sibling folder such as C:\Orders2 from passing as
            // inside C:\Orders.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            // For example, base C:\Orders with the name ..\x.txt resolves to C:\x.txt, which lacks
            // the C:\Orders\ prefix and is refused; the match ignores case.
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("The requested file is outside the configured folder.");
            return fullPath;
        }


    }
}
