/*
 * Declares a settable callback that takes a sender and ErrorEventArgs.
 */
using Common.Services;
using System;

namespace Common.Business.Interfaces.Managers;

public interface IErrorCallback
{
	Action<object, ErrorEventArgs> Action { set; get; }
}
