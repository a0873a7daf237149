/*
 * Describes one recorded command: its text, message format and timestamp.
 */
using System;
using Common.Hardware;

namespace Cyclone.Business.Interfaces.Models
{
	public interface ICommandHistoryItem
	{
		MessageFormat Format { get; }
		string Command { get; }
		DateTime Timestamp { get; }
	}
}
