/*
 * Scans the Windows INF folder for oem*.inf files. Any file with a line containing UMDF\vPrinter
 * has its name printed and is passed to devcon.exe dp_delete, one file at a time.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace KillInf
{
    class Program
    {
        private static void KillInf(FileInfo fi)
        {
            using Process P = new Process();
            ProcessStartInfo PSI = new ProcessStartInfo("devcon.exe");
            // RunAs elevates only through shell execute, which refuses that verb off Windows.
            PSI.UseShellExecute = OperatingSystem.IsWindows();
            PSI.WindowStyle = ProcessWindowStyle.Normal;
            PSI.Verb = "RunAs";
            // Only the quoted file name is passed, not the full path.
            PSI.Arguments = "-f dp_delete \"" + fi.Name + "\"";
            P.StartInfo = PSI;
            P.Start();
            // Waiting means each deletion finishes before Main checks the next file.
            P.WaitForExit();
        }

        private static void CheckFile(FileInfo fi, string hwid)
        {
            bool found = false;
            using (StreamReader sr = fi.OpenText())
            {
                string s;
                while ((s = sr.ReadLine()) != null)
                {
                    // This is a case-sensitive substring test, so the same text in different case
                    // does not match.
                    if (s.IndexOf(hwid) != -1)
                    {
                        found = true;
                        break;
                    }
                }
            }
            // Deletion starts only after the using block has closed the reader, so no handle to
            // the file is still open.
            if (found)
            {
                Console.WriteLine("Delete " + fi.Name);
                KillInf(fi);
            }
        }

        static void Main(string[] args)
        {
            // For example, C:\Windows becomes C:\Windows\INF.
            var path = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + @"\INF";
            var d = new DirectoryInfo(path);
            var Files = d.GetFiles("oem*.inf");
            Console.WriteLine("Kill Inf Tools Start");
            foreach (var fi in Files)
            {
                CheckFile(fi, @"UMDF\vPrinter");
            }
            Console.WriteLine("Kill Inf Tools End");
        }
    }
}
