/*
 * Groups every part of a client setup into one object. The constructor creates each nested model
 * up front, so code that reads, for example, ClientDetail.CompanyName or CorporateInfo.TradeStyle
 * does not meet a null unless a caller replaces that property. ClientId, Status and IsNotEmail
 * start at their defaults of 0, null and 0.
 */
namespace JALRINEX.Models
{
   public class ClientSetupModel : BaseModel
    {
       public ClientSetupModel()
        {
            ClientDetail = new ClientDetailModel();
            CorporateInfo = new CorporateInfoModel();
            OwnerInfo = new OwnerInfoModel();
            MasterClientSetupDetail = new MasterClientSetupModel();
            ClientContact = new ClientContactModel();
            ClientPricing = new ClientPricingModel();
            SubLoanSetup = new SubLoanSetupModel();
            Participant = new ParticipantSetupModel();
            ClientList = new ClientListModel();
            CustomerDetail = new CustomerDetailModel();
            ClientLogin = new ClientLoginModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        public ClientDetailModel ClientDetail { get; set; }
        public CorporateInfoModel CorporateInfo { get; set; }
        public OwnerInfoModel OwnerInfo { get; set; }
        public MasterClientSetupModel MasterClientSetupDetail { get; set; }
        public int ClientId { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// This is an int, whereas ClientDetailModel.IsNotEmail is a bool, so the two cannot be
        /// copied across without a conversion.
        /// </summary>
        public int IsNotEmail { get; set; }
        public ClientContactModel ClientContact { get; set; }
        public SubLoanSetupModel SubLoanSetup { get; set; }
        public ClientPricingModel ClientPricing { get; set; }
        public ParticipantSetupModel Participant { get; set; }
        public ClientListModel ClientList { get; set; }
        public CustomerDetailModel CustomerDetail { get; set; }
        public ClientLoginModel ClientLogin { get; set; }
        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }
}
