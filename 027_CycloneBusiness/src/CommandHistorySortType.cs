/*
 * Orders for listing command history by time or by text, either way round, each carrying a short
 * Description label.
 */
using System.ComponentModel;

namespace Cyclone.Business
{
	public enum CommandHistorySortType
	{
		[Description("Time Asc")]
		TimeAscending,
		[Description("Time Desc")]
		TimeDescending,
		[Description("Alphabetically Asc")]
		AlphabeticallyAscending,
		[Description("Alphabetically Desc")]
		AlphabeticallyDescending
	}
}
