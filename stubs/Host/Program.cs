// Stand-in for the phone's head project: starts the app on the console platform stand-in and
// reads typed commands until quit.
using System;
using NextTube.Common.Interfaces;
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
                phone.Start(new HostInitializer());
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
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }
    }
}
