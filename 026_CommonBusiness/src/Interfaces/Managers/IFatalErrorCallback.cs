/*
 * Declares a settable fatal-error callback that takes a sender and ErrorEventArgs.
 */
using Common.Services;
using System;

namespace Common.Business.Interfaces.Managers;

public interface IFatalErrorCallback
{
	Action<object, ErrorEventArgs> FatalAction { set; get; }
}
