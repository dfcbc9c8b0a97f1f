// Stand-in for the Silverlight plug-in in its page: starts the product's site (and, for ChildUI, the
// download service) in-process, loads and starts the named program, then reads the commands that
// stand for the user and the shell's script, one per line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices.Automation;
using System.Threading;
using System.Windows;
using System.Windows.Hosting;
using System.Windows.Input;
using Services;

namespace Host
{
    public static class Program
    {
        const string Commands = "commands: tree | click NAME [N] | type NAME TEXT | select NAME INDEX|VALUE | key KEY | "
            + "call OBJECT.MEMBER ARGS | host EVENT ARGS | wait SECONDS | quit";

        public static int Main(string[] args)
        {
            var name = args.Length % 2 == 1 ? args[0] : "";
            var options = Enumerable.Range(0, (args.Length - 1) / 2).ToDictionary(i => args[2 * i + 1], i => args[2 * i + 2]);
            if ((name != "ChildUI" && name != "PromptUI") || options.Keys.Except(new[] { "--port", "--folder" }).Any())
            {
                Console.Error.WriteLine("usage: Host <ChildUI|PromptUI> [--port N] [--folder DIR]; then " + Commands);
                return 2;
            }
            var program = Assembly.Load(name);
            Shell.Folder = Directory.CreateDirectory(options.GetValueOrDefault("--folder") ?? Directory.CreateTempSubdirectory("host").FullName).FullName;
            // The shell's folder stands for the machine: a path the program makes relative lands there.
            Directory.SetCurrentDirectory(Shell.Folder);
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "All.sln")))
                root = root.Parent ?? throw new DirectoryNotFoundException("no All.sln above " + AppContext.BaseDirectory);
            var web = Path.Combine(root.FullName, name, "web");
            using (var site = new SiteServer(int.Parse(options.GetValueOrDefault("--port", "0"), CultureInfo.InvariantCulture), web))
            using (var transfer = name == "ChildUI" ? new TransferServer(site.BaseAddress, Path.Combine(Shell.Folder, "Drives")) : null)
            {
                site.Start();
                transfer?.Start();
                Console.Error.WriteLine("{0}: site {1}, shell folder {2}", name, site.BaseAddress, Shell.Folder);
                var plugin = Plugin.Start(Plugin.Creator(program), new Uri(site.BaseAddress, "ClientBin/" + name + ".xap"),
                    new Dictionary<string, string> { { "WebRoot", site.BaseAddress.ToString() } }, new Size(1024, 768));
                Report();
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 0)
                        continue;
                    Console.WriteLine("> " + line.Trim());
                    try
                    {
                        Run(plugin, words[0], words.Skip(1).ToArray());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                    plugin.WaitIdle();
                    Report();
                }
                if (line != null)
                    Console.WriteLine("> quit");
                plugin.Quit();
                Report();
            }
            if (!options.ContainsKey("--folder"))
                Directory.Delete(Shell.Folder, true);
            return 0;
        }

        static void Run(Plugin plugin, string command, string[] a)
        {
            if (a.Length == 0 && command != "tree")
                throw new ArgumentException(Commands);
            if (command == "tree")
                Console.Write(plugin.Tree());
            else if (command == "click")
                plugin.Click(a[0], a.Length > 1 ? int.Parse(a[1], CultureInfo.InvariantCulture) : 0);
            else if (command == "type")
                plugin.Type(a[0], string.Join(" ", a.Skip(1)));
            else if (command == "select" && a.Length == 2)
                plugin.Select(a[0], double.Parse(a[1], CultureInfo.InvariantCulture));
            else if (command == "key")
                plugin.Key(Enum.Parse<Key>(a[0], true));
            else if (command == "call")
            {
                var result = plugin.Call(a[0], a.Skip(1).ToArray());
                if (result != null)
                    Console.WriteLine(Convert.ToString(result, CultureInfo.InvariantCulture));
            }
            else if (command == "host")
                ((HostFace)AutomationFactory.GetObject("Host.Face")).Raise(a[0], a.Skip(1).ToArray());
            else if (command == "wait")
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(a[0], CultureInfo.InvariantCulture)));
            else
                throw new ArgumentException(Commands);
        }

        static void Report()
        {
            foreach (var call in Shell.TakeCalls())
                Console.WriteLine("shell: " + call);
            foreach (var record in Plugin.TakeRecords())
                Console.WriteLine(record);
        }
    }
}
