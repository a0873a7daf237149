/*
 * Uses a small DisposableModelBase subclass to check two things. Each NotifyPropertyChanged form
 * raises the expected names in call order. Dispose runs the overridable Dispose once and then
 * makes ThrowOnDisposed throw.
 */
using System;
using System.Collections.Generic;
using FluentAssertions;
using Jaldetia.Common.Utilities.MVVM;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Jaldetia.Common.Utilities.Tests
{
    [TestClass]
    public class ModelBaseTests
    {
        private class Model : DisposableModelBase
        {
            public int Disposals;

            public int Value
            {
                // CallerMemberName inside a setter yields the property name, Value.
                set { this.NotifyPropertyChanged(); }
            }

            public void NotifyOthers()
            {
                this.NotifyPropertyChanged(string.Empty);
                this.NotifyPropertyChanged("On", "Off");
                // The lambda body is a member access, so its member name Disposals is raised.
                this.NotifyPropertyChanged(() => this.Disposals);
            }

            public void Use() => this.ThrowOnDisposed();

            protected override void Dispose(bool disposing) => this.Disposals++;
        }

        [TestMethod]
        public void NotifyPropertyChanged_RaisesTheNamedProperties()
        {
            var model = new Model();
            var names = new List<string>();
            model.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            model.Value = 1;
            model.NotifyOthers();

            names.Should().Equal("Value", "", "On", "Off", "Disposals");
        }

        [TestMethod]
        public void Dispose_RunsOnceThenUseThrows()
        {
            var model = new Model();
            model.Use();

            model.Dispose();
            // The second call returns early on the disposed flag, so Disposals stays at 1.
            model.Dispose();

            model.Disposals.Should().Be(1);
            ((Action)model.Use).Should().Throw<ObjectDisposedException>();
        }
    }
}
