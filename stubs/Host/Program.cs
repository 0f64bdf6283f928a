// Stand-in for the phone's head project: starts the app on the console platform stand-in and
// reads typed commands until quit. Arguments: the device's position ("latitude longitude") or
// its location state ("denied", "off", "unavailable").
using System;
using NextTube.Common.Interfaces;
using NextTube.XF.Interfaces;
using Prism;
using Prism.Ioc;

namespace NextTube.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var phone = new Phone(Console.Out))
            {
                Console.WriteLine(Phone.Help);
                phone.Location.Set(args.Length > 0 ? string.Join(" ", args) : DeviceLocation.Default);
                phone.Start();
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    try
                    {
                        phone.Command(line);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine($"Cannot do that: {e.Message}");
                    }
                }

                phone.Run(() => phone.App.Container.Resolve<IHttpClientService>().OnAppShutDown());
            }
        }
    }

    /// <summary>
    /// Registers the platform's own services, as a phone's head project does.
    /// </summary>
    public class HostInitializer : IPlatformInitializer
    {
        private readonly DeviceLocation location;

        public HostInitializer(DeviceLocation location)
        {
            this.location = location;
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<ILocationService>(location);
        }
    }
}
