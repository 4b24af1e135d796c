// Plays the TALDANEX host for SpecialtyStat: opens a map, connects to the stand-in server, loads SpecialtyStat.dll
// as TALDANEX does and shows the map view. Usage: mono Example.exe [map.xml] [server data file]
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TALDANEX.Frame;
using TALDANEX.Server.Agent;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string directory = AppDomain.CurrentDomain.BaseDirectory;
        string dataFile = args.Length > 1 ? args[1] : Path.Combine(directory, "SpecialtyStatServer.xml");
        TALDANEX.Frame.Application application = new TALDANEX.Frame.Application(new Connection(dataFile));
        application.OpenMap(args.Length > 0 ? args[0] : Path.Combine(directory, "map.xml"));

        Assembly plugin = Assembly.LoadFrom(Path.Combine(directory, "SpecialtyStat.dll"));
        foreach (AssemblyPluginLoadAttribute loader in plugin.GetCustomAttributes(typeof(AssemblyPluginLoadAttribute), false))
        {
            foreach (IPlugin loaded in loader.GetPlugins()) loaded.Load(application);
        }

        Form mainWindow = new Form { Text = "TALDANEX", ClientSize = new Size(640, 480) };
        application.Map.ActivedMapview.Dock = DockStyle.Fill;
        mainWindow.Controls.Add(application.Map.ActivedMapview);
        System.Windows.Forms.Application.Run(mainWindow);
    }
}
