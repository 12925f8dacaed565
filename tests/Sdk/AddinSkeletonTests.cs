using System;
using System.Linq;
using ElectricalAddinSDK.General;
using EwAPI;
using EwAPI.Host;
using Xunit;

namespace Tests.Sdk
{
    public class AddinSkeletonTests
    {
        [Fact]
        public void ConnectRunsTheHooksInOrderAndRegistersTheCaptionBarCommandsLast()
        {
            HostInteropFactory host = TestHost.Create();

            Assert.True(new TestAddin().connectToEwAPI(host));

            Assert.Equal(new[] { "BeforeLockingServiceContainer", "CancelLoadAddin", "BeforeRegisterCommand", "AfterRegisterCommand" }, TestAddin.Steps);
            Assert.Equal("TEST-ADDIN-KEY", host.Application.LicenseKey);
            Assert.Equal("+sdkCaptionBar", host.Application.CommandLog.Last());
            Assert.Equal(1, host.Application.Ribbon.RecalcLayoutCount);
            Assert.Contains("sdkPlain", host.Application.RegisteredCommands);
        }

        [Fact]
        public void DisconnectUnregistersTheCaptionBarCommandsFirstAndTheAddinConnectsAgain()
        {
            HostInteropFactory host = TestHost.Create();
            var addin = new TestAddin();
            addin.connectToEwAPI(host);
            host.Application.CommandLog.Clear();

            Assert.True(addin.disconnectFromEwApi());

            Assert.Equal("-sdkCaptionBar", host.Application.CommandLog.First());
            Assert.Empty(host.Application.RegisteredCommands);
            Assert.True(addin.connectToEwAPI(host));
            Assert.Contains("sdkPlain", host.Application.RegisteredCommands);
        }

        [Fact]
        public void CancellingTheLoadRegistersNoCommand()
        {
            HostInteropFactory host = TestHost.Create();
            var addin = new TestAddin();
            TestAddin.CancelLoad = true;

            Assert.False(addin.connectToEwAPI(host));

            Assert.Empty(host.Application.RegisteredCommands);
            Assert.DoesNotContain("BeforeRegisterCommand", TestAddin.Steps);
        }

        [Fact]
        public void AFailedRegistrationRollsBackAndReportsTheHostsFormattedMessage()
        {
            HostInteropFactory host = TestHost.Create();
            var addin = new TestAddin();
            FailingCommand.Fail = true;

            var exception = Assert.Throws<Exception>(() => addin.connectToEwAPI(host));

            Assert.Equal("RegisterAllCommands fail with code: 'EW_INVALID_CALL'", exception.Message);
            Assert.Empty(host.Application.RegisteredCommands);
            Assert.DoesNotContain("+sdkCaptionBar", host.Application.CommandLog);
            Assert.Contains("Error during the initialization of the add-in: RegisterAllCommands fail with code: 'EW_INVALID_CALL'", TestHost.Log.Logs);
        }

        [Fact]
        public void AFactoryOfAnotherKindIsRefused()
        {
            TestHost.Create();

            Assert.Throws<NullReferenceException>(() => new TestAddin().connectToEwAPI(new object()));
        }
    }

    public class ServiceContainerTests
    {
        private sealed class Disposable : IDisposable
        {
            public bool Disposed;
            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void SharedInstancesAreKeptUnlessUpdatedAndAddinInstancesAreReplaced()
        {
            TestHost.Create();
            var first = new Disposable();
            var second = new Disposable();

            ServiceContainer.RegisterSharedInstance(first);
            ServiceContainer.RegisterSharedInstance(second);
            Assert.Same(first, ServiceContainer.Get<Disposable>());
            ServiceContainer.RegisterSharedInstance(second, true);
            Assert.Same(second, ServiceContainer.Get<Disposable>());

            ServiceContainer.RegisterInstance("one");
            ServiceContainer.RegisterInstance("two");
            Assert.Equal("two", ServiceContainer.Get<string>());
        }

        [Fact]
        public void ResetDisposesTheAddinsInstancesAndTheSharedOnesWhenItIsTheLastUser()
        {
            TestHost.Create();
            var addinInstance = new Disposable();
            var sharedInstance = new Disposable();
            ServiceContainer.RegisterInstance(addinInstance);
            ServiceContainer.RegisterSharedTypedInstance(sharedInstance, typeof(IDisposable), true);

            ServiceContainer.Instance.Reset();

            Assert.True(addinInstance.Disposed);
            Assert.Null(ServiceContainer.Get<Disposable>());
            Assert.True(sharedInstance.Disposed);
            Assert.Null(ServiceContainer.Get<IDisposable>());
        }
    }
}
