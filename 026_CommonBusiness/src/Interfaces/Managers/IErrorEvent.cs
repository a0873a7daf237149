/*
 * Declares an Error event carrying ErrorEventArgs.
 */
using Common.Services;
using System;

namespace Common.Business.Interfaces.Managers;

public interface IErrorEvent
{
	event EventHandler<ErrorEventArgs> Error;
}
