using JALRINEX.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace JALRINEX.Repository {
	public class IxreriaAximReportRespository: EntityFrameworkRepository<IxreriaAximReport, int>, IIxreriaAximReportRespository {
		public DbContext Entities {
			get; set;
		}

		public IxreriaAximReportRespository() {
			Entities = new JALRINEXEntities();
			DbContext = Entities;
		}
		public int Save(IxreriaAximReport doc) {
			using(IUnitOfWork unitOfWork = new UnitOfWork(Entities)) {
				// An id of zero or less marks a new record. Any other id updates the existing row.
				if(doc.Id <= 0) {
					Create(doc);
				} else {

					Update(doc, true);
				}
				unitOfWork.SaveChanges();
				// After SaveChanges, a newly created record's Id holds the database-generated key.
				return doc.Id;
			}

		}

		public DocumentLiteModel GetAximReportById(int id) {
			try {
				IxreriaAximReport data =  GetById(id);
				DocumentLiteModel model = new DocumentLiteModel
				{
					Id = data.Id,
					FileData = data.FileData,
					FileName = data.FileName
				};
				return model;
			}
			catch (Exception)
			{
				throw;
			}
			
		}

		public IEnumerable<IxreriaAximListModel> GetAximReportList(IxreriaAximReportSearchModel model) {

			try
			{

				// The query stays deferred and runs when the caller enumerates it. It yields at
				// most ten active reports, newest id first. The type label is "IXRERIA" for true,
				// "Axim" for false and empty when the flag is null.
				IQueryable<IxreriaAximListModel> data = Entities.Set<IxreriaAximReport>().AsNoTracking().Where(r => r.IsActive == true)
									.OrderByDescending(r=>r.Id)
									.Select(r => new IxreriaAximListModel
									{
										Id = r.Id,
										FileName = r.FileName,
										IsIxreria = r.IsIXRERIA,
										DocumentType = r.IsIXRERIA == true ? "IXRERIA" : r.IsIXRERIA == false ? "Axim" : "",
										CreatedOn = r.CreatedOn
									});

				// An empty or null document type leaves the list unfiltered.
				if(!string.IsNullOrEmpty(model.DocumentType))
				data = data.Where(r => r.DocumentType == model.DocumentType);
				return data.Take(10);
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
