/*
 * Entity holding a string Key and a float Value with machine type and user ids, plus virtual
 * OfflineMachine and User references.
 */
namespace Common.DalWrapper
{
    public partial class Preference
    {
        public int Id { get; set; }
        public int MachineTypeId { get; set; }
        public int UserId { get; set; }
        public string Key { get; set; }
        public float Value { get; set; }

        public virtual OfflineMachine OfflineMachineData { get; set; }

        public virtual User User { get; set; }
    }
}
