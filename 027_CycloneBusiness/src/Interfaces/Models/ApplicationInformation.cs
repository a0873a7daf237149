using System;
using Common.Hardware.Configuration;
namespace Cyclone.Business.Interfaces.Models
{
    public class ApplicationInformation
    {
        public ApplicationInformation(Version version, string companyName, string copyrightDate)
        {
            if (version == null) throw new ArgumentNullException(nameof(version));
            // Empty strings are rejected as well as null, both with ArgumentNullException.
            if (String.IsNullOrEmpty(companyName)) throw new ArgumentNullException(nameof(companyName));
            if (String.IsNullOrEmpty(copyrightDate)) throw new ArgumentNullException(nameof(copyrightDate));
            this.Version = version;
            this.CompanyName = companyName;
            this.CopyrightDate = copyrightDate;
        }
        /// <summary>
        /// Private setters leave the values fixed, as seen from outside the class, once
        /// construction finishes.
        /// </summary>
        public Version Version { get; private set; }
        public string CompanyName { get; private set; }
        public string CopyrightDate { get; private set; }
    }
}
