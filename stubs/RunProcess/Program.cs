// Stand-in for RunProcess.exe, the outside helper through which the launcher restarts itself
// (Services/RestartManage.cs). It starts the program named by -path, passing on the other
// arguments in their order, and exits 0 once that program has started; it exits non-zero, with a
// message on standard error, when -path is missing or the start fails. -runas starts the program
// elevated. -uwfcheck stands for the platform's write-filter check, which this stand-in can't do:
// it is accepted and skipped.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace RunProcess
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string path = null;
            bool runAs = false;
            var passedOn = new List<string>();

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-path" && i + 1 < args.Length)
                {
                    path = args[++i];
                }
                else if (args[i] == "-runas")
                {
                    runAs = true;
                }
                else if (args[i] != "-uwfcheck")
                {
                    passedOn.Add(args[i]);
                }
            }

            if (path == null)
            {
                Console.Error.WriteLine("RunProcess: -path is missing.");
                return 1;
            }

            try
            {
                var startInfo = new ProcessStartInfo(path, string.Join(" ", passedOn.Select(Quote)));
                if (runAs)
                {
                    // The runas verb asks for elevation, and only the shell can do that.
                    startInfo.UseShellExecute = true;
                    startInfo.Verb = "runas";
                }
                else
                {
                    startInfo.UseShellExecute = false;
                }

                using (Process.Start(startInfo))
                {
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("RunProcess: " + path + " could not be started: " + e.Message);
                return 2;
            }
        }

        private static string Quote(string arg)
        {
            return arg.Length == 0 || arg.Contains(" ") ? "\"" + arg + "\"" : arg;
        }
    }
}
