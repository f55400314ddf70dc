/*
 * Exposes the Axim report lookups through ICITAximReport by passing each call straight to the
 * injected repository with no added logic: fetching one report's document data by id, and listing
 * reports for a search model.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class IXRERIAAximReport : ICITAximReport
    {
        #region Public Properties
        public IIxreriaAximReportRespository Repository { get; set; }
        #endregion


        #region Constructors

        public IXRERIAAximReport(IIxreriaAximReportRespository repository)
        {
            Repository = repository;
        }

        #endregion

        #region Public Methods

        public DocumentLiteModel GetAximReportById(int id)
        {
            return Repository.GetAximReportById(id);
        }

        public IEnumerable<IxreriaAximListModel> GetAximReportList(IxreriaAximReportSearchModel model)
        {
            return Repository.GetAximReportList(model);
        }
        #endregion


      
    }
}
