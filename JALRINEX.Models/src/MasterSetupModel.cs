/*
 * Gathers one instance of each master-data model (source, state, country, loan type, industry,
 * terms, several code lists, carriers and others) into a single object, together with the menu
 * access model. Unlike most of the setup models here, it does not derive from BaseModel. The
 * constructor fills every property, so a newly built object has no null members.
 */
namespace JALRINEX.Models
{
    public class MasterSetupModel
    {
        /// <summary>
        /// All fifteen properties get a fresh empty instance here; a property becomes null only if
        /// a caller later assigns null to it.
        /// </summary>
        public MasterSetupModel()
        {            
            SourceDetail = new SourceModel();
            StateDetail = new StateModel();
            CountryDetail = new CountryModel();
            BDODetail = new BDOModel();
            this.LoanType = new LoanTypeModel();
            this.Industry = new IndustryModel();
            this.UnderWriter = new UnderWriterModel();
            accountExecutive = new AccountExecutiveModel();
            TermsDetail = new TermsModel();
            IneligibleCodeDetail = new IneligibleCodeModel();
            CreditCodeDetail = new CreditCodeModel();
            NonFactoredDetail=new NonFactoredModel();
            ShippingCarrierDetail = new ShippingCarrierModel();
            ChargeBackCodeDetail = new ChargeBackCodeModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }

        public SourceModel SourceDetail { get; set; }
        public StateModel StateDetail { get; set; }
        public CountryModel CountryDetail { get; set; }
        public BDOModel BDODetail { get; set; }
        public LoanTypeModel LoanType { get; set; }
        public IndustryModel Industry { get; set; }
        public UnderWriterModel UnderWriter { get; set; }
        /// <summary>
        /// Unlike its siblings this name starts in lower case, and anything referring to it must
        /// use this exact spelling.
        /// </summary>
        public AccountExecutiveModel accountExecutive { get; set; }
        public TermsModel TermsDetail { get; set; }
        public CreditCodeModel CreditCodeDetail { get; set; }
        public IneligibleCodeModel IneligibleCodeDetail { get; set; }
        public NonFactoredModel NonFactoredDetail { get; set; }
        public ShippingCarrierModel ShippingCarrierDetail { get; set; }
        public ChargeBackCodeModel ChargeBackCodeDetail { get; set; }
        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }
}
