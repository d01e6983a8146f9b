using System;
using System.Globalization;
using StandIn;

public static class Program
{
    /// <summary>Starts the game on the "Garage" scene and plays it with the commands on standard input.</summary>
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Begin("Garage");
        Host.Run(Console.In);
    }
}
