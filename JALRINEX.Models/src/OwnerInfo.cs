/*
 * Owner record for a client: personal and contact details, credit and ownership facts, a licence
 * number with its raw data, flags for email and client login, audit fields and a link to the
 * client.
 */
using System;

namespace JALRINEX.Models
{

    public class OwnerInfo : BaseEntity
    {
        public int Id { get; set; }
        public int ClientId { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public Nullable<System.DateTimeOffset> DateOfBirth { get; set; }

        public string Title { get; set; }

        public string SSN { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zipcode { get; set; }

        public string HomePhone { get; set; }

        public string CellPhone { get; set; }

        public string Email { get; set; }


        public Nullable<int> Ownership { get; set; }
        public bool IsBankruptcy { get; set; }

        public Nullable<int> CreditScore { get; set; }

        /// <summary>
        /// DateOfCreditScore pairs with CreditScore by name; both are nullable and can be set
        /// independently.
        /// </summary>
        public Nullable<System.DateTimeOffset> DateOfCreditScore { get; set; }
        public string DriverLicense { get; set; }
        /// <summary>
        /// Raw bytes kept beside the DriverLicense text; null and an empty array are different
        /// states to anyone reading this property.
        /// </summary>
        public byte[] DriverLicenceData { get; set; }
        public bool IsEmail { get; set; }
        public bool IsClientLogin { get; set; }
        public bool IsActive { get; set; }

        public string Suffix { get; set; }

        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }

        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsCreditEmail { get; set; }

        public virtual ClientDetail ClientDetail { get; set; }
    }
}
