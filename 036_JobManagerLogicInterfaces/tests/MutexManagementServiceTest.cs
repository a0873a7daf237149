/*
 * Tests MutexManagementService with real named mutexes. A fresh name has no owner, acquiring it
 * succeeds, and a second service instance then sees it as Our, because the dictionary is static. A
 * mutex created directly, outside the service, reads as NotOur and cannot be acquired.
 */
using System;
using System.Threading;
using Common.LoggerWrapper;
using FluentAssertions;
using JobManager.Logic.Utils.Mutexes;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace JobManager.Logic.Interfaces.Tests
{
    [TestClass]
    public class MutexManagementServiceTest
    {
        [TestMethod]
        public void AcquiredMutex_IsOurs_AndAMutexHeldElsewhereIsNot()
        {
            var logger = new Mock<ICommonLoggerWrapper>().Object;
            // The GUID suffix keeps the name unique for each run.
            var name = "JobManager.Test." + Guid.NewGuid();
            var service = new MutexManagementService(logger);

            service.GetMutexOwner(name).Should().Be(MutexOwnership.DoesNotExist);
            service.AcquireMutexOwnership(name).Should().BeTrue();
            new MutexManagementService(logger).GetMutexOwner(name).Should().Be(MutexOwnership.Our);

            var otherName = name + ".Other";
            using (new Mutex(false, otherName))
            {
                service.GetMutexOwner(otherName).Should().Be(MutexOwnership.NotOur);
                service.AcquireMutexOwnership(otherName).Should().BeFalse();
            }
        }
    }
}
