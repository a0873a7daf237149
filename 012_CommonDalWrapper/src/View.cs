/*
 * Entity tying a machine type id and a user id to an assembly name, a view model export name and a
 * data template name.
 */
namespace Common.DalWrapper
{
	public partial class View
	{
		public int MachineTypeId { get; set; }
		public int UserId { get; set; }
		public string AssemblyName { get; set; }
		public string ViewModelExportName { get; set; }
		public string DataTemplateName { get; set; }
		public int Id { get; set; }

		public virtual OfflineMachine OfflineMachine { get; set; }
		public virtual User User { get; set; }
	}
}
