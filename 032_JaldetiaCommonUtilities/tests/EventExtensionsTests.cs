/*
 * Checks the RaiseEvent extension. On a null generic handler it must not throw, and on a plain
 * EventHandler the one-argument form must pass the sender and EventArgs.Empty.
 */
using System;
using FluentAssertions;
using Jaldetia.Common.Utilities.Events;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Common.Utilities.Tests
{
    [TestClass]
    public class EventExtensionsTests
    {
        [TestMethod]
        public void RaiseEvent_SkipsNullHandlersAndPassesSenderAndArgs()
        {
            EventHandler<EventArgs> none = null;
            ((Action)(() => none.RaiseEvent(this, EventArgs.Empty))).Should().NotThrow();

            object sender = null;
            EventArgs args = null;
            EventHandler handler = (s, e) => { sender = s; args = e; };
            // Only the sender is given, so the args checked below come from the extension itself.
            handler.RaiseEvent(this);

            sender.Should().BeSameAs(this);
            args.Should().BeSameAs(EventArgs.Empty);
        }
    }
}
