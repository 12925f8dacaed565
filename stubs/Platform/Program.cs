// Stands in for the platform's processes: runs the connection service and the content portal
// on a catalogue folder until Enter or Ctrl+C.
using System;
using System.Threading;

namespace Platform
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Platform.exe <catalogue folder of .tewzip files>");
                return 2;
            }
            using (var platform = new PlatformStandIn(args[0]))
            {
                Console.WriteLine("GrpcConnectionApiPortNumber=" + platform.GrpcPort);
                Console.WriteLine("portal=" + platform.Portal.BaseUrl);
                Console.WriteLine("Press Enter to stop.");
                if (Console.ReadLine() == null)
                {
                    // No console input (started in the background): run until killed.
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            return 0;
        }
    }
}
