/*
 * Builds primitive step view models from saved configurations, edits them the way a user would,
 * and checks what they report. Each test gets a fresh mock maintenance adapter in the static
 * InterfaceRepository before it runs. The tests cover the choice between two radio options,
 * restoring a saved folder path on Cancel, and the change notification a restored flag raises.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Common.Business;
using Common.Business.Configuration.Primitives;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.ViewModels.Primitives;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Cyclone.UserInterface.Tests
{
    /// <summary>Primitive step editors, built from a saved configuration as the sequence editor builds them.</summary>
    [TestClass]
    public class PrimitiveTests
    {
        /// <summary>
        /// Runs before each test, so every test sees a fresh maintenance adapter whatever earlier
        /// tests registered.
        /// </summary>
        [TestInitialize]
        public void AddTheMaintenanceAdapter()
        {
            InterfaceRepository.Remove(typeof(IMaintenanceSequencesAdapter));
            InterfaceRepository.Add(typeof(IMaintenanceSequencesAdapter), Mock.Of<IMaintenanceSequencesAdapter>());
        }

        [TestMethod]
        public void MissingNozzlesId_WhenTheOtherRadioIsChosen_KeepsTheChosenStage()
        {
            var step = new CheckMissingNozzlesViewModel(new CancellationTokenSource(), Mock.Of<IOperationConfigurationFactory>(),
                new CheckMissingNozzlesConfiguration("check", 1, -1, TimeSpan.Zero, CheckMissingNozzlesStage.MissingNozzlesId));

            // The newly chosen radio is set true before the old one is cleared. Clearing the old
            // one must not overwrite the stage the new one just set.
            step.MissingNozzlesAndMismatchMaterialsId = true;
            step.MissingNozzlesId = false;

            step.CheckMissingNozzlesStage.Should().Be(CheckMissingNozzlesStage.MissingNozzlesAndMismatchMaterialsId);
        }

        [TestMethod]
        public void ExportC2VFileCancel_WhenTheSavedFolderIsUsedWithoutUsb_RestoresThePath()
        {
            // The saved folder is C:\Licences, and the last argument is false, which the test name
            // calls use without USB.
            var step = new ExportC2VFileViewModel(new CancellationTokenSource(), Mock.Of<IOperationConfigurationFactory>(),
                new ExportC2VFileConfiguration("export", 1, -1, @"C:\Licences", false));

            step.FolderPath = @"C:\Other";
            step.Cancel();

            // Cancel puts back the saved folder in place of the edit and clears HasChanges.
            step.FolderPath.Should().Be(@"C:\Licences");
            step.HasChanges.Should().BeFalse();
        }

        [TestMethod]
        public void LoadV2CFileCancel_WhenTheSavedFolderIsUsedWithoutUsb_RestoresThePath()
        {
            // The saved folder is C:\Licences, and the last argument is false, which the test name
            // calls use without USB.
            var step = new LoadV2CFileViewModel(new CancellationTokenSource(), Mock.Of<IOperationConfigurationFactory>(),
                new LoadV2CFileConfiguration("load", 1, -1, @"C:\Licences", false));

            step.FolderPath = @"C:\Other";
            step.Cancel();

            // Cancel puts back the saved folder in place of the edit and clears HasChanges.
            step.FolderPath.Should().Be(@"C:\Licences");
            step.HasChanges.Should().BeFalse();
        }

        [TestMethod]
        public void ReadWritePrintheadDataCancel_WhenAFlagWasEdited_NotifiesTheRestoredFlag()
        {
            var step = new ReadWritePrintheadDataViewModel(new CancellationTokenSource(), Mock.Of<IOperationConfigurationFactory>(),
                new ReadWritePrintheadDataConfiguration(true, false, false, "printheads", 1, -1));
            step.ReadPrinthead = false;
            var changed = new List<string>();
            // Subscribing after the edit records only the notifications that Cancel raises.
            step.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            step.Cancel();

            step.ReadPrinthead.Should().BeTrue();
            // Cancel restores true and raises PropertyChanged for ReadPrinthead, so anything bound
            // to it shows the restored value.
            changed.Should().Contain(nameof(step.ReadPrinthead));
        }
    }
}
