/*
 * Defines typed and untyped API result wrappers and two plain records: a candidate's contact
 * details and a customer role. TELBEZORole is valid only when it has a CustomerID, and ObvorixID
 * is a second name for its AccountingCustomerCode.
 */
using Obvorix.Data.Enums;
using Newtonsoft.Json;

using System;
using System.Linq.Expressions;

namespace Obvorix.Data
{
    /// <summary>
    /// Wraps one API call's outcome: where the result came from, bridator status, and the payload typed
    /// as T.
    /// </summary>
    public class APIResult<T>
    {
        public ResultSource Source { get; set; }
        public StatusInfo StatusInfo { get; set; }
        public T Data { get; set; }

    }

    /// <summary>
    /// Each member is redeclared with new, so these hide rather than share the inherited ones. A
    /// value set through an APIResult reference is not seen through an APIResult&lt;object&gt;
    /// reference, and the reverse. Data is dynamic here, so member access on it binds at run time.
    /// </summary>
    public class APIResult : APIResult<object>
    {
        public new ResultSource Source { get; set; }
        public new StatusInfo StatusInfo { get; set; }
        public new dynamic Data { get; set; }
    }

    public class Candidate
    {
        public string CandidateID { get; set; }
        public string CandFirstName { get; set; }
        public string CandLastName { get; set; }
        public string CandMiddleName { get; set; }
        public string AlternateName { get; set; }
        public string PreferredLanguage { get; set; }
        public string CandPhone { get; set; }
        public string CandEmail { get; set; }
        public string CandAddr1 { get; set; }
        public string CandAddr2 { get; set; }
        public string CandCity { get; set; }
        public string CandStateProvince { get; set; }
        public string CandPostalCode { get; set; }
        public string CandCountryID { get; set; }
        public string ShipAddr1 { get; set; }
        public string ShipAddr2 { get; set; }
        public string ShipAddr3 { get; set; }
        public string ShipAddr4 { get; set; }
        public string ShipAddr5 { get; set; }
        public DateTime BirthDate { get; set; }
        public string CandIsADAInd { get; set; }
        public string CandIsESLInd { get; set; }
        public string AddressFormat { get; set; }
        public string CountryName { get; set; }
    }

    public class TELBEZORole
    {
        public int RoleID { get; set; }
        public string AccountingCustomerCode { get; set; }
        public string CustomerID { get; set; }
        public string CustomerName { get; set; }
        public string EnableMOSOnAzure { get; set; }
        public TELBEZORole CenterRole { get; set; }
        public bool OfflineEnabled { get; set; }

        /// <summary>
        /// The parameterless constructor leaves every member at its default, so IsValid stays false
        /// until CustomerID is set.
        /// </summary>
        public TELBEZORole() { }

        /// <summary>
        /// The third argument is stored as AccountingCustomerCode, which ObvorixID also exposes.
        /// </summary>
        public TELBEZORole(string UseCustomerName, string UseCustomerID, string UseObvorixID)
        {
            CustomerName = UseCustomerName;
            CustomerID = UseCustomerID;
            AccountingCustomerCode = UseObvorixID;
        }

        public bool IsValid
        {
            get
            {
                return (!string.IsNullOrEmpty(CustomerID));
            }
        }

        /// <summary>
        /// Checks this role's own CustomerID, not CenterRole, so it always matches IsValid.
        /// </summary>
        public bool IsCenterRoleValid
        {
            get
            {
                return IsValid;
            }
        }

        // Alias for AccountingCustomerCode
        public string ObvorixID
        {
            get
            {
                return AccountingCustomerCode;
            }
            set
            {
                AccountingCustomerCode = value;
            }
        }

        /// <summary>
        /// For CustomerName "North" and AccountingCustomerCode "A1" this gives "North (A1)". With a
        /// null or empty CustomerID it gives an empty string, whatever the name.
        /// </summary>
        public override string ToString()
        {
            if (IsValid)
            {
                return CustomerName + " (" + ObvorixID + ")";
            }
            else
            {
                return "";
            }
        }
    }
}
