/*
 * Tests the DalnoLio plug-in's loading, usage logging, hyperlink command and view rotation command
 * in the host console. Each test loads the plug-in through Host.LoadDalnoLio and then reads
 * console output, system variables or the current view. The system variables set here are
 * application-wide and survive between tests.
 */
using System;
using System.IO;
using AcCoreConsole;
using Autodesk.AutoCAD.ApplicationServices;
using Xunit;

namespace Tests
{
    // part 004: the DalnoLio plug-in's start and its core jobs (B1, B2)
    public class DalnoLioTests
    {
        private static string Load => Host.LoadDalnoLio;

        [Fact]
        public void LoadsItsSettingsAndRegistersItsCommands()
        {
            // the settings name the usage log beside the DLL; a command logs itself when the log exists
            string log = Path.Combine(Host.Bin, "DalnoLio.log");
            // An empty log makes the command write a line. The finally block deletes it so that
            // later commands log nothing.
            File.WriteAllText(log, "");
            try
            {
                // The lower-case command name still runs DOTRotateView. Cancelling it still leaves
                // a log entry.
                Host.Run(null, out HostConsole console, Load, "dotrotateview", "*Cancel*");

                Assert.Contains("DOTOpenHyperlink", console.Commands);
                Assert.Contains("DOTRotateView", console.Commands);
                Assert.Equal("DOTRotateView;" + Environment.NewLine, File.ReadAllText(log));
            }
            finally
            {
                File.Delete(log);
            }
        }

        [Fact]
        public void OpenHyperlinkSaysWhenAnObjectHasNoneAndAsksAgainUntilEnter()
        {
            // Object 1B has no hyperlink, so the prompt repeats. Enter ends the command, and
            // "Unknown" is then read as a new command, which shows the command had ended.
            string output = Host.Run(Host.Data("hyperlinks.dwg"), Load, "DOTOpenHyperlink", "1B", "", "Unknown");

            Assert.Contains("Select Object: 1B\n\nNo hyperlinks attached to object.\nSelect Object: \n", output);
            Assert.Contains("Unknown command \"UNKNOWN\".", output);
        }

        [Fact]
        public void RotateViewTwistsTheViewToThePickedLineAndPlanResetsIt()
        {
            Host.Run(null, out HostConsole console, Load, "DOTRotateView", "0,0", "10,10");

            // The line from 0,0 to 10,10 is at π/4. The view twist is 2π - π/4 = 1.75π, and
            // SNAPANG is its negative.
            Assert.Equal(1.75 * Math.PI, console.Document.Editor.GetCurrentView().ViewTwist, 9);
            Assert.Equal(-1.75 * Math.PI, (double)Application.GetSystemVariable("SNAPANG"), 9);

            console.RunScript(new[] { "DOTRotateView", "Plan" });

            Assert.Equal(0, console.Document.Editor.GetCurrentView().ViewTwist);
            Assert.Equal(0, Convert.ToDouble(Application.GetSystemVariable("SNAPANG")));
        }

        [Fact]
        public void RotateViewGivesBackTheObjectSnapsOnPlanAndWhenCancelled()
        {
            // The object snap value is set first, so the test can see that it is given back both
            // after Plan and after a cancelled pick.
            Application.SetSystemVariable("OSMODE", (short)4133);
            Host.Run(null, out HostConsole console, Load, "DOTRotateView", "Plan");
            Assert.Equal(4133, Convert.ToInt32(Application.GetSystemVariable("OSMODE")));

            console.RunScript(new[] { "DOTRotateView", "0,0", "*Cancel*" });
            Assert.Equal(4133, Convert.ToInt32(Application.GetSystemVariable("OSMODE")));
        }
    }
}
