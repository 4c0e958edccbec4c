/*
 * Runs one of three demonstrations picked by the command-line arguments. "manifest" reads a
 * manifest file and prints its DLL and communication paths. "shorten" prints two
 * pixel-width-limited forms of each given name. "progress" drives a progress dialog through 100
 * steps. The exit code is 0 on success, 1 for an unreadable manifest and 2 for arguments matching
 * no form, after printing the usage line.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Vector.CANalyzer.Miscellaneous.Example
{
    // A caller of the library: reads a manifest, shortens names, shows a progress dialog.
    static class Program
    {
        /// <summary>
        /// The first matching form wins. For example, "shorten 120 left A B" gives width 120,
        /// ShortenFromLeft and the names A and B. Requiring at least four arguments for shorten
        /// guarantees at least one name.
        /// </summary>
        static int Main(string[] args)
        {
            int width;
            if (args.Length == 2 && args[0] == "manifest")
            {
                return ReadManifest(args[1]);
            }
            // A width that is not an integer, or a direction other than left or right, falls
            // through to the usage line.
            if (args.Length >= 4 && args[0] == "shorten" && int.TryParse(args[1], out width) && (args[2] == "left" || args[2] == "right"))
            {
                Shorten(width, args[2] == "left" ? ShorteningDirection.ShortenFromLeft : ShorteningDirection.ShortenFromRight, args);
                return 0;
            }
            if (args.Length == 1 && args[0] == "progress")
            {
                ShowProgress();
                return 0;
            }
            Console.WriteLine("usage: Example.exe manifest FILE.vttsut | shorten WIDTH left|right NAME... | progress");
            return 2;
        }

        static int ReadManifest(string path)
        {
            // The path is made absolute first. A null result covers both a missing file and one
            // that is not a manifest.
            VttManifest manifest = VttManifest.Deserialize(Path.GetFullPath(path));
            if (manifest == null)
            {
                Console.WriteLine(path + " is not a readable manifest");
                return 1;
            }
            foreach (string sutDllPath in manifest.SutDllPaths)
            {
                Console.WriteLine("SUT DLL: " + sutDllPath);
            }
            Console.WriteLine("Communication file: " + manifest.CommunicationFilePath);
            return 0;
        }

        static void Shorten(int width, ShorteningDirection direction, string[] args)
        {
            // The 1×1 bitmap only supplies a Graphics to measure text with. Widths are pixels in a
            // 10-point generic sans-serif font.
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 10))
            {
                // Names start at index 3, after "shorten", the width and the direction.
                for (int i = 3; i < args.Length; i++)
                {
                    Console.WriteLine(args[i] + ": qualified \"" + QualifiedNameShortening.ShortenQualifiedMessageName(args[i], g, font, width, direction)
                        + "\", message \"" + QualifiedNameShortening.ShortenMessageName(args[i], g, font, width, direction) + "\"");
                }
            }
        }

        static void ShowProgress()
        {
            ProgressDialog dialog = new ProgressDialog();
            dialog.Text = "Example";
            dialog.AutoTime = true;
            dialog.Message1 = "Simulating an operation";
            // With AutoTime on, {0} in this message receives the estimated remaining seconds on
            // each report.
            dialog.Message2 = "{0} seconds remaining";
            dialog.Start();

            bool canceled = false;
            // One hundred steps of 80 ms take about eight seconds. The loop stops early once
            // ReportProgress returns true, which it does after the Cancel button was clicked.
            // DoEvents pumps window messages so that the click can arrive, because this loop never
            // returns to a message loop.
            for (int percent = 1; percent <= 100 && !canceled; percent++)
            {
                Thread.Sleep(80);
                Application.DoEvents();
                canceled = dialog.ReportProgress(percent, null);
            }
            dialog.Close();
            Console.WriteLine(canceled ? "canceled" : "done");
        }
    }
}
