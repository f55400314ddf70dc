/*
 * Declares storing an IxreriaAximReport with an int result, reading one back by id as a
 * DocumentLiteModel, and listing them from a search model.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;

namespace JALRINEX.Repository
{
    public interface IIxreriaAximReportRespository
    {
        int Save(IxreriaAximReport doc);

        DocumentLiteModel GetAximReportById(int id);

        IEnumerable<IxreriaAximListModel> GetAximReportList(IxreriaAximReportSearchModel model);
    }
}
