/*
 * Creates and updates participants with their contacts, and serves participant lookups, lists,
 * status and report exports. Save first checks the participant name, then saves the participant.
 * It then stamps the returned participant id and the caller's CreatedBy onto every contact before
 * saving all contacts in one call. Most read methods pass repository results straight through. The
 * export methods only assemble a ReportExportModel (data, report file, dataset name and page
 * layout) for a renderer elsewhere.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class ParticipantSetup : BaseBusiness, IParticipantSetup
    {
        public IParticipantRepository ParticipantRepository { get; set; }
        public IParticipantContactRepository ParticipantContactRepository { get; set; }

        public ParticipantSetup(IParticipantRepository repository, IParticipantContactRepository participantContactrepository)
        {
            this.ParticipantRepository = repository;
            this.ParticipantContactRepository = participantContactrepository;
        }

        public ResponseModel Save(ParticipantSetupModel ParticipantSetupModel)
        {
            // The current participant id goes in with the name, so the repository can exclude the
            // participant being edited. A match returns Status 0 and saves nothing.
            if (this.ParticipantRepository.IsParticipantNamePresent(ParticipantSetupModel.participantId, ParticipantSetupModel.Participant.ParticipantName))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.ParticipantNameExists, Status = 0 };
            }
            else
            {
                Participant Participant = EntityMapper.Map(ParticipantSetupModel.Participant);
                Participant.CreatedBy = ParticipantSetupModel.CreatedBy;
                // The participant must be saved first, because its returned id is the foreign key
                // written into each contact below.
                var participantId = ParticipantRepository.Save(Participant);

                var listpcmodel = new List<ParticipantContact>();

                // participantContactList must not be null, since foreach over null throws. An
                // empty list still reaches ParticipantContactRepository.Save as an empty list.
                foreach (var item in ParticipantSetupModel.participantContactList)
                {
                    var rec = EntityMapper.Map(item);
                    rec.ParticipantId = participantId;
                    rec.CreatedBy = ParticipantSetupModel.CreatedBy;
                    listpcmodel.Add(rec);
                }
                // All contacts are handed over in a single call after the loop, not one at a time.
                ParticipantContactRepository.Save(listpcmodel);

                // The response Id is the id returned by the save, but the Saved or Updated wording
                // depends on the incoming participantId being 0.
                return new ResponseModel() { Id = participantId, Message = "Participant Setup " + (ParticipantSetupModel.participantId == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
            }
        }

        public ParticipantModel GetParticipantById(int participantId)
        {
            return EntityMapper.Map(this.ParticipantRepository.GetParticipantById(participantId));
        }


        //Participant Contact

        public IEnumerable<ParticipantContactModel> GetParticipantContactList(int participantId)
        {
            // This maps each stored contact to a model. The entity's Id becomes
            // participantContactId and its ParticipantId becomes participantId.
            return ParticipantContactRepository.GetParticipantContactList(participantId).Select(participantContact => new ParticipantContactModel
            {
                participantContactId = participantContact.Id,
                ContactName = participantContact.ContactName,
                ContactTitle = participantContact.ContactTitle,
                ContactPhone = participantContact.ContactPhone,
                ContactEmail = participantContact.ContactEmail,
                ContactFax = participantContact.ContactFax,
                Ext = participantContact.Ext,
                IsEmail = participantContact.IsEmail,
                participantId = participantContact.ParticipantId
            }).ToList();
        }



        public IEnumerable<BaseLookup> GetParticipantLookup()
        {
            // ToList runs the repository query once here, so the caller receives a fixed list.
            return ParticipantRepository.GetParticipantLookup().ToList();
        }


        //search list

        public IEnumerable<ParticipantListModel> GetParticipantList()
        {
            // This returns the repository sequence without copying or mapping it.
            return ParticipantRepository.GetParticipantList();
        }

        public IEnumerable<ParticipantListModel> GetClientforParticipant(int participantId)
        {
            return ParticipantRepository.GetClientforParticipant(participantId);
        }
        public IEnumerable<ParticipantListModel> GetParticipantSubLoan()
        {
            return ParticipantRepository.GetParticipantSubLoan();
        }

        public ParticipantInformationModel GetParticipantInfoById(int participantId, int subloanSetUpId)
        {
            return this.ParticipantRepository.GetDetailById(participantId, subloanSetUpId);
        }

        public IEnumerable<BaseLookup> GetParticipantbyClientSubloanLookup(int clientId)
        {
            return this.ParticipantRepository.GetParticipantbyClientSubloanLookup(clientId);
        }

        public IEnumerable<ParticipantListModel> GetFilteredParticipantSubLoan(int loanType, int clientType)
        {
            return this.ParticipantRepository.GetFilteredParticipantSubLoan(loanType, clientType);
        }

        public ParticipantStatusSetupModel GetParticipantStatusforClient(int participantId, int clientId)
        {
            return ParticipantRepository.GetParticipantStatusforClient(participantId, clientId);
        }

        public ParticipantStatusLiteModel GetParticipantStatus(int participantId)
        {
            return ParticipantRepository.GetParticipantStatus(participantId);
        }

        /// <summary>
        /// Export implementation to Excel or PDF
        /// </summary>
        public ReportExportModel ExportParticipantListReport(string reportType)
        {
            // The report rows come from GetParticipantListForExport.
            List<ParticipantListModel> participantNameList = ParticipantRepository.GetParticipantListForExport().ToList();
            List<ParticipantListModel> result = ParticipantRepository.GetParticipantList().ToList();
            ReportExportModel model = new ReportExportModel();

            model.FileName = "ParticipantList";
            model.ReportType = reportType;
            model.DataSetName = "ParticipantListDataSet";
            model.ReportData = participantNameList;
            // The comparison is exact and case-sensitive: only "Excel" selects
            // rptParticipantList.rdlc. Any other value, including "excel", selects the PDF layout.
            model.ReportName = reportType == "Excel" ? "rptParticipantList.rdlc" : "rptParticipantListPDF.rdlc";
            // The layout is a 13in by 8in page with half-inch top and bottom margins and one-inch
            // side margins. OutputFormat is left empty.
            model.DeviceInfo = "<DeviceInfo>" +
                               "  <OutputFormat></OutputFormat>" +
                               "  <PageWidth>13in</PageWidth>" +
                               "  <PageHeight>8in</PageHeight>" +
                               "  <MarginTop>0.5in</MarginTop>" +
                               "  <MarginLeft>1in</MarginLeft>" +
                               "  <MarginRight>1in</MarginRight>" +
                               "  <MarginBottom>0.5in</MarginBottom>" +
                               "</DeviceInfo>";
            return model;
        }


        public ReportExportModel ExportParticipantFilteredListReport(int loanType, int clientType, string reportType)
        {
            // The loanType and clientType arguments are passed unchanged to the same repository
            // filter that GetFilteredParticipantSubLoan uses.
            List<ParticipantListModel> participantFilteredList = ParticipantRepository.GetFilteredParticipantSubLoan(loanType, clientType).ToList();
            ReportExportModel model = new ReportExportModel();

            model.FileName = "ParticipantList";
            model.ReportType = reportType;
            model.DataSetName = "ParticipantListDataSet";
            model.ReportData = participantFilteredList;
            // Unlike the full list export, this uses one report file whatever the reportType.
            model.ReportName = "rptParticipantFilteredList.rdlc";
            // The page here is 8.5in tall, against 8in for the unfiltered export; the width and
            // margins are the same.
            model.DeviceInfo = "<DeviceInfo>" +
                               "  <OutputFormat></OutputFormat>" +
                               "  <PageWidth>13in</PageWidth>" +
                               "  <PageHeight>8.5in</PageHeight>" +
                               "  <MarginTop>0.5in</MarginTop>" +
                               "  <MarginLeft>1in</MarginLeft>" +
                               "  <MarginRight>1in</MarginRight>" +
                               "  <MarginBottom>0.5in</MarginBottom>" +
                               "</DeviceInfo>";

            return model;
        }

    }
}
