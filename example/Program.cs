// Plays the host application: starts the platform stand-ins on a catalogue folder, loads the
// add-in as the host does, runs its commands by name, drops a catalogue item on the host and
// unloads the add-in, printing what each step returned or threw.
using System;
using System.IO;
using System.Reflection;
using EwAPI.Host;
using GalteTix.Controllers.ECP;
using Platform;

public static class Program
{
    /// <summary>
    /// Returns 2 when there isn't exactly one argument and 0 otherwise, even if steps failed,
    /// because Step catches and prints every exception.
    /// </summary>
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: Example.exe <catalogue folder of .tewzip files>");
            return 2;
        }

        using (var platform = new PlatformStandIn(args[0]))
        {
            Console.WriteLine($"connection service on port {platform.GrpcPort}, portal at {platform.Portal.BaseUrl}");
            // This is set before connectToEwAPI runs, so anything the add-in reads from this
            // variable while connecting sees this port.
            Environment.SetEnvironmentVariable("GrpcConnectionApiPortNumber", platform.GrpcPort.ToString());
            // Each run gets its own host folder, named from a new Guid under the temp path. A
            // current document is set so that getEwDocumentCurrent returns it rather than null
            // with EW_NO_ACTIVEPROJECT.
            var host = new HostApplication(Path.Combine(Path.GetTempPath(), "example-host-" + Guid.NewGuid().ToString("N"))) { CurrentDocument = new HostDocument() };

            var addin = new EwEcpDownloaderAddin.Main();
            Step("connectToEwAPI", () => addin.connectToEwAPI(new HostInteropFactory(host)));
            foreach (string command in new[] { "launchEcpPane", "ecpOpenEnv", "resetecpcookies" })
                Step("runCommand " + command, () => host.runCommand(command));
            // The dropped text is JSON that names the ecp protocol, the client's drag-and-drop
            // guid and item id 1. Drop prints whether any subscriber marked the drop as handled.
            Step("drop of catalogue item 1", () => host.DropEventManager.Drop("{\"protocol\":\"ecp\",\"guid\":\"" + EcpApiClient.EcpDragAndDropGuid + "\",\"item\":{\"id\":1}}"));
            Step("disconnectFromEwApi", () => addin.disconnectFromEwApi());

            Console.WriteLine($"registered commands: {string.Join(", ", host.RegisteredCommands)}; docking panes: {host.DockingPaneManager.Panes.Count}; inserted symbols: {string.Join(", ", host.InsertedSymbols)}");
            foreach (var notification in host.Notifications)
                Console.WriteLine($"notification ({notification.Type}) {notification.Title}: {notification.Message}");
        }
        return 0;
    }

    private static void Step(string name, Func<object> step)
    {
        try
        {
            Console.WriteLine($"{name}: {step()}");
        }
        catch (Exception exception)
        {
            // A type-load failure keeps its reason in LoaderExceptions, so the first of them is
            // printed. Any other exception is reduced to its innermost cause through
            // GetBaseException.
            Exception cause = (exception as ReflectionTypeLoadException)?.LoaderExceptions[0] ?? exception.GetBaseException();
            Console.WriteLine($"{name} threw {exception.GetType().Name}: {cause.Message}");
        }
    }
}
