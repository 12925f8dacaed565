/*
 * Drives AddinBasicSkeleton through TestAddin on a fresh host made by TestHost.Create, and checks
 * the connection sequence. The hooks run in order, the caption bar command is registered last and
 * unregistered first, cancelling stops registration, and a failed registration is rolled back and
 * logged. ServiceContainerTests checks how shared and per-add-in instances are stored and
 * replaced, and which ones Reset disposes. Ownership is told apart by the calling assembly, which
 * is why one test builds a second assembly at run time.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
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

            // CancelLoadAddin runs between locking the container and registering commands, so a
            // cancel happens before any command exists.
            Assert.Equal(new[] { "BeforeLockingServiceContainer", "CancelLoadAddin", "BeforeRegisterCommand", "AfterRegisterCommand" }, TestAddin.Steps);
            // The license key is the one TestAddin passes to its base constructor.
            Assert.Equal("TEST-ADDIN-KEY", host.Application.LicenseKey);
            // In the host's command log, "+" marks a registration and "-" an unregistration. The
            // caption bar command is the last entry.
            Assert.Equal("+sdkCaptionBar", host.Application.CommandLog.Last());
            // The ribbon layout is recalculated once for the whole connection, not once per
            // command.
            Assert.Equal(1, host.Application.Ribbon.RecalcLayoutCount);
            Assert.Contains("sdkPlain", host.Application.RegisteredCommands);
            // Connecting registers the add-in's own assembly, the one holding TestAddin, in the
            // service container.
            Assert.Same(typeof(TestAddin).Assembly, ServiceContainer.Get<Assembly>());
        }

        [Fact]
        public void DisconnectUnregistersTheCaptionBarCommandsFirstAndTheAddinConnectsAgain()
        {
            HostInteropFactory host = TestHost.Create();
            var addin = new TestAddin();
            addin.connectToEwAPI(host);
            // The log is cleared so that First() below sees the first disconnection entry.
            host.Application.CommandLog.Clear();

            Assert.True(addin.disconnectFromEwApi());

            Assert.Equal("-sdkCaptionBar", host.Application.CommandLog.First());
            Assert.Empty(host.Application.RegisteredCommands);
            // Connecting a second time on the same host succeeds, so disconnecting leaves nothing
            // behind that would block it.
            Assert.True(addin.connectToEwAPI(host));
            Assert.Contains("sdkPlain", host.Application.RegisteredCommands);
        }

        [Fact]
        public void CancellingTheLoadRegistersNoCommand()
        {
            HostInteropFactory host = TestHost.Create();
            var addin = new TestAddin();
            // This must be set after the constructor, which resets CancelLoad to false.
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
            // This is set after the constructor for the same reason, since it resets Fail.
            FailingCommand.Fail = true;

            var exception = Assert.Throws<Exception>(() => addin.connectToEwAPI(host));

            // The message names the host's error code as text, not its number.
            Assert.Equal("RegisterAllCommands fail with code: 'EW_INVALID_CALL'", exception.Message);
            // Commands that registered before the failing one are removed again, and the caption
            // bar command never registers.
            Assert.Empty(host.Application.RegisteredCommands);
            Assert.DoesNotContain("+sdkCaptionBar", host.Application.CommandLog);
            Assert.Contains("Error during the initialization of the add-in: RegisterAllCommands fail with code: 'EW_INVALID_CALL'", TestHost.Log.Logs);
        }

        [Fact]
        public void AFactoryOfAnotherKindIsRefused()
        {
            TestHost.Create();

            // A factory that isn't a HostInteropFactory ends in a NullReferenceException, not a
            // false return.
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

            // A second shared registration of the same type is ignored, so the first instance
            // stays.
            ServiceContainer.RegisterSharedInstance(first);
            ServiceContainer.RegisterSharedInstance(second);
            Assert.Same(first, ServiceContainer.Get<Disposable>());
            // Passing true replaces the shared instance.
            ServiceContainer.RegisterSharedInstance(second, true);
            Assert.Same(second, ServiceContainer.Get<Disposable>());

            // Per-add-in registrations replace one another, so the later value wins.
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
            // This is registered under IDisposable, not its own type, with the third argument
            // true.
            ServiceContainer.RegisterSharedTypedInstance(sharedInstance, typeof(IDisposable), true);

            ServiceContainer.Instance.Reset();

            Assert.True(addinInstance.Disposed);
            // After Reset, lookups by either type find nothing.
            Assert.Null(ServiceContainer.Get<Disposable>());
            Assert.True(sharedInstance.Disposed);
            Assert.Null(ServiceContainer.Get<IDisposable>());
        }

        [Fact]
        public void ResetLeavesTheInstancesOfAnAddinWhoseNameEndsLikeTheCallers()
        {
            TestHost.Create();
            AssemblyName thisName = typeof(ServiceContainerTests).Assembly.GetName();
            // The name ends with this test assembly's name and has the same version and culture,
            // so only the "Other" prefix tells the two apart.
            var otherName = new AssemblyName("Other" + thisName.Name) { Version = thisName.Version, CultureInfo = CultureInfo.InvariantCulture };
            TypeBuilder otherAddin = AssemblyBuilder.DefineDynamicAssembly(otherName, AssemblyBuilderAccess.Run).DefineDynamicModule(otherName.Name).DefineType("OtherAddin", TypeAttributes.Public);
            ILGenerator register = otherAddin.DefineMethod("Register", MethodAttributes.Public | MethodAttributes.Static, typeof(void), new[] { typeof(IDisposable) }).GetILGenerator();
            register.Emit(OpCodes.Ldarg_0);
            // IL calls must pass every parameter, so the optional second argument of
            // RegisterInstance is given here as 0.
            register.Emit(OpCodes.Ldc_I4_0);
            register.Emit(OpCodes.Call, typeof(ServiceContainer).GetMethod(nameof(ServiceContainer.RegisterInstance)).MakeGenericMethod(typeof(IDisposable)));
            register.Emit(OpCodes.Ret);
            var otherInstance = new Disposable();
            // The registration is made from the dynamic assembly, so the instance belongs to that
            // assembly and not to this one.
            otherAddin.CreateType().GetMethod("Register").Invoke(null, new object[] { otherInstance });

            ServiceContainer.Instance.Reset();

            // A Reset called from this assembly must not dispose it, even though the other name
            // ends with this one.
            Assert.False(otherInstance.Disposed);
        }
    }
}
