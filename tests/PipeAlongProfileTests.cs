using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    // A4: PipeAlongProfile (part 003) on examples/pipe.dwg: pipe P-1 (40) from MH-1 (30) at 0,0,98 to MH-2 (31) at 100,0,97,
    // 18 inch inner diameter, shown in profile view PV-1 (lower left corner 0,500 = station 0, elevation 90) by part 50
    public class PipeAlongProfileTests
    {
        private static string Load => "NETLOAD \"" + Path.Combine(Host.Bin, "DRATENIA.dll") + "\"";

        /// <summary>
        /// The saved drawing is XML; the element is found by its Handle attribute, and Single fails
        /// if the handle is missing.
        /// </summary>
        private static string Attribute(string drawing, string handle, string name) =>
            XDocument.Load(drawing).Root.Elements().Single(e => (string)e.Attribute("Handle") == handle).Attribute(name).Value;

        [Fact]
        public void DragsThePickedEndInvertAndMovesItsStructure()
        {
            string saved = Path.Combine(Host.TempFolder(), "out.dwg");

            // The pick near 95,504 takes the end at station 100. With the corner 0,500 at station
            // 0 and elevation 90, the point 90,503 is station 90, elevation 93.
            string output = Host.Run(Host.Data("pipe.dwg"), Load, "PipeAlongProfile", "50 95,504", "90,503", "Yes", "SAVEAS " + saved);

            Assert.Contains("Select End Invert Location or Enter Grade [Start/Crown/Grade]: 90,503", output);
            // invert at station 90, elevation 93: the centre is half the inner diameter (0.75 ft) above it
            Assert.Equal("90,0,93.75", Attribute(saved, "40", "EndPoint"));
            Assert.Equal("0,0,98", Attribute(saved, "40", "StartPoint"));
            // MH-2 follows the end to station 90.
            Assert.Equal("90,0,96.75", Attribute(saved, "31", "Position"));
        }

        [Fact]
        public void GradeSetsTheStartFromTheEndAndNoLeavesTheStructure()
        {
            string saved = Path.Combine(Host.TempFolder(), "out.dwg");

            // PICKFIRST preselects the profile view part, so no pick prompt comes. The <-1>
            // default is 98 down to 97 over 100 ft.
            string output = Host.Run(Host.Data("pipe.dwg"), Load, "PICKFIRST 50", "PipeAlongProfile", "Start", "Grade", "2", "10,505", "No", "SAVEAS " + saved);

            // the default is the pipe's own grade, start to end
            Assert.Contains("Enter Grade from Start to End Point in % Format <-1>: 2", output);
            Assert.Contains("Select Start Location, or Reset/Unlock Grade [Unlock Grade/Grade]: 10,505", output);
            // 2 % up from start to end over 90 ft: the start is 1.8 ft below the end (97)
            Assert.Equal("10,0,95.2", Attribute(saved, "40", "StartPoint"));
            // With No, MH-1 stays where it was.
            Assert.Equal("0,0,100", Attribute(saved, "30", "Position"));
        }

        [Fact]
        public void RejectsWhatIsNotAPipeInAProfileViewAndAPointOutsideTheView()
        {
            string saved = Path.Combine(Host.TempFolder(), "out.dwg");

            // Handle 40 is the pipe itself rather than its profile view part, so it is refused;
            // the second run picks station 150, past the view.
            string output = Host.Run(Host.Data("pipe.dwg"), Load, "PipeAlongProfile", "40", "*Cancel*", "PipeAlongProfile", "50", "150,503", "SAVEAS " + saved);

            Assert.Contains("Select a Pipe in a Profile View: 40\n\nNot a Profile View Part\nSelect a Pipe in a Profile View: *Cancel*", output);
            Assert.Contains("Error: Point not on Profile View", output);
            // The refused point leaves P-1 unchanged.
            Assert.Equal("100,0,97", Attribute(saved, "40", "EndPoint"));
            Assert.Equal("0,0,98", Attribute(saved, "40", "StartPoint"));
        }
    }
}
