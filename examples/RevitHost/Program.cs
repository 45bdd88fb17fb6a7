using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    /// <summary>
    /// RevitHost [--rvt model.rvt] [--change] [--mep] [--answer file]... Addin.dll[:Namespace.Command]...
    /// Creates the host's main window (hidden), builds the sample model (--mep: with its pipes, duct and basin; saved as --rvt, since commands need a saved model), starts every add-in
    /// application (IExternalApplication.OnStartup) of the named assemblies, runs each named
    /// IExternalCommand (or tool command: constructor taking ExternalCommandData, then Run()) on the active document,
    /// and shuts the applications down. Dialogs the commands
    /// open are answered by DialogUser (file dialogs with the --answer paths in turn).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string rvt = null;
            bool changed = false, mep = false;
            var answers = new Queue<string>();
            var items = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--rvt") rvt = args[++i];
                else if (args[i] == "--change") changed = true;
                else if (args[i] == "--mep") mep = true;
                else if (args[i] == "--answer") answers.Enqueue(Path.GetFullPath(args[++i]));
                else items.Add(args[i]);
            }
            if (items.Count == 0)
            {
                Console.WriteLine("RevitHost [--rvt model.rvt] [--change] [--mep] [--answer file]... Addin.dll[:Namespace.Command]...");
                return 2;
            }

            MainWindow.Create();
            var app = new Application("2018");
            Document doc = SampleModel.Build(app, changed);
            if (mep) SampleModel.AddMep(doc);
            if (rvt != null) doc.SaveAs(rvt);
            var uiapp = new UIApplication(app);
            uiapp.ActivateDocument(doc);
            var controlled = new UIControlledApplication(uiapp);
            Console.WriteLine("Model: {0} ({1})", doc.Title, doc.PathName);

            var applications = new List<IExternalApplication>();
            var commands = new List<Type>();
            foreach (string item in items)
            {
                int colon = item.LastIndexOf(':');
                bool hasType = colon > 1;
                Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(hasType ? item.Substring(0, colon) : item));
                if (hasType)
                {
                    commands.Add(assembly.GetType(item.Substring(colon + 1), true));
                    continue;
                }
                foreach (Type t in assembly.GetTypes().Where(t => typeof(IExternalApplication).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var a = (IExternalApplication)Activator.CreateInstance(t);
                    Console.WriteLine("OnStartup {0}: {1}", t.FullName, Report(() => a.OnStartup(controlled)));
                    applications.Add(a);
                }
            }

            int failed = 0;
            using (var user = new DialogUser(answers))
            {
                foreach (Type t in commands)
                {
                    string message = "";
                    string result;
                    if (typeof(IExternalCommand).IsAssignableFrom(t))
                    {
                        var command = (IExternalCommand)Activator.CreateInstance(t);
                        result = Report(() => command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
                    }
                    else
                    {
                        // A tool command (the add-ins' CToolCmd): built on the command data, then its Run() does the work.
                        object tool = Activator.CreateInstance(t, new ExternalCommandData(uiapp));
                        result = Report(() => (Result)t.GetMethod("Run", Type.EmptyTypes).Invoke(tool, null));
                    }
                    Console.WriteLine("Execute {0}: {1} {2}", t.FullName, result, message);
                    if (result != Result.Succeeded.ToString()) failed++;
                }
            }

            foreach (IExternalApplication a in applications)
            {
                Console.WriteLine("OnShutdown {0}: {1}", a.GetType().FullName, Report(() => a.OnShutdown(controlled)));
            }
            return failed == 0 ? 0 : 1;
        }

        private static string Report(Func<Result> call)
        {
            try
            {
                return call().ToString();
            }
            catch (Exception e)
            {
                return "exception " + e;
            }
        }
    }
}
