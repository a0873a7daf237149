/*
 * Entity record pairing an alert code and description with a numeric GUI type and name.
 */
namespace Common.DataAccess.Entities
{
    public class AlertActions : Entity
    {
        public long Code { get; set; }

        public string AlertDescription { get; set; }

        public int AlertActionGuiType { get; set; }

        public string AlertActionGuiName { get; set; }
    }
}
