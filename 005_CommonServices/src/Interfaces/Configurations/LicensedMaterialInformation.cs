/*
 * A struct pairing a numeric id with a license name and a display name; its constructor only
 * copies the three arguments into public fields.
 */
namespace Common.Services.Interfaces.Configurations
{
    public struct LicensedMaterialInformation
    {
        public LicensedMaterialInformation(int id, string licenseName, string userFriendlyName)
        {
            Id = id;
            LicenseName = licenseName;
            UserFriendlyName = userFriendlyName;
        }

        public int Id;
        public string LicenseName;
        public string UserFriendlyName;
    }
}
