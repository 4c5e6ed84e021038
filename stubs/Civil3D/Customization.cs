// Stand-in for the host's Autodesk.AutoCAD.Customization: a customization (.cuix) file, held here as plain XML (its
// workspaces with their dockable windows and ribbon tab references, and the partial files it loads), read when
// opened and written by Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Autodesk.AutoCAD.Customization
{
    public enum YesNoIgnoreToggle
    {
        No = 0,
        Yes = 1,
        Ignore = 2
    }

    public enum OnOffIgnoreToggle
    {
        Off = 0,
        On = 1,
        Ignore = 2
    }

    public enum DockableWindowOrient
    {
        Unspecified = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
        Floating = 5
    }

    public partial class CustomizationSection
    {
        private readonly string fileName;
        private readonly string savedText;

        public CustomizationSection(string fileName)
        {
            this.fileName = fileName;
            CustomizationData data = File.Exists(fileName) ? Read(fileName) : new CustomizationData();
            Workspaces = data.Workspaces;
            PartialCuiFiles = data.PartialCuiFiles;
            savedText = Write(data);
        }

        public WorkspaceCollection Workspaces { get; }

        public PartialCuiFileCollection PartialCuiFiles { get; }

        // whether what it holds differs from its file
        public bool IsModified => Write(Data) != savedText;

        public Workspace getWorkspace(string name) =>
            Workspaces.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool RemovePartialMenu(string fileName, string menuGroupName)
        {
            string path = PartialCuiFiles.FirstOrDefault(p => string.Equals(p, fileName, StringComparison.OrdinalIgnoreCase));
            return path != null && PartialCuiFiles.Remove(path);
        }

        public bool Save()
        {
            File.WriteAllText(fileName, Write(Data));
            return true;
        }

        // the host shows the saved workspace: here nothing is on screen
        public void UpdateWorkspaceComplete()
        {
        }

        private CustomizationData Data => new CustomizationData { Workspaces = Workspaces, PartialCuiFiles = PartialCuiFiles };

        private static CustomizationData Read(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                // Reads the file as plain XML, so a .cuix written by AutoCAD, which is a zip
                // package, fails to read here.
                return (CustomizationData)new XmlSerializer(typeof(CustomizationData)).Deserialize(reader);
            }
        }

        private static string Write(CustomizationData data)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(CustomizationData)).Serialize(writer, data);
                return writer.ToString();
            }
        }
    }

    // the file's content
    [XmlRoot("Customization")]
    public class CustomizationData
    {
        public WorkspaceCollection Workspaces { get; set; } = new WorkspaceCollection();

        [XmlArrayItem("File")]
        public PartialCuiFileCollection PartialCuiFiles { get; set; } = new PartialCuiFileCollection();
    }

    public partial class PartialCuiFileCollection : List<string>
    {
    }

    public partial class WorkspaceCollection : List<Workspace>
    {
        public int IndexOfWorkspaceName(string name) =>
            FindIndex(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public partial class Workspace
    {
        [XmlAttribute]
        public string Name { get; set; } = "";

        public WorkspaceDockableWindowCollection DockableWindows { get; set; } = new WorkspaceDockableWindowCollection();

        public WSRibbonRoot WorkspaceRibbonRoot { get; set; } = new WSRibbonRoot();
    }

    public partial class WorkspaceDockableWindowCollection : List<WorkspaceDockableWindow>
    {
        public WorkspaceDockableWindow FindDockableWindow(string name) =>
            this.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public partial class WorkspaceDockableWindow
    {
        [XmlAttribute]
        public string Name { get; set; } = "";

        public YesNoIgnoreToggle Display { get; set; } = YesNoIgnoreToggle.Ignore;
        public DockableWindowOrient Orientation { get; set; }
        public YesNoIgnoreToggle AllowDock { get; set; } = YesNoIgnoreToggle.Ignore;
        public OnOffIgnoreToggle AutoHide { get; set; } = OnOffIgnoreToggle.Ignore;
    }

    // the ribbon tabs a workspace shows, each with its panels
    public partial class WSRibbonRoot
    {
        [XmlElement("Tab")]
        public List<WSRibbonTabSourceReference> TabReferences { get; set; } = new List<WSRibbonTabSourceReference>();

        public WSRibbonTabSourceReference FindTabReference(string menuGroup, string elementId) =>
            TabReferences.FirstOrDefault(t => string.Equals(t.MenuGroup, menuGroup, StringComparison.OrdinalIgnoreCase)
                && string.Equals(t.TabId, elementId, StringComparison.OrdinalIgnoreCase));
    }

    public partial class WSRibbonTabSourceReference
    {
        [XmlAttribute]
        public string MenuGroup { get; set; } = "";

        [XmlAttribute]
        public string TabId { get; set; } = "";

        [XmlElement("Panel")]
        public List<WSRibbonPanelSourceReference> PanelReferences { get; set; } = new List<WSRibbonPanelSourceReference>();

        public WSRibbonPanelSourceReference Find(string panelId) =>
            PanelReferences.FirstOrDefault(p => string.Equals(p.PanelId, panelId, StringComparison.OrdinalIgnoreCase));
    }

    public partial class WSRibbonPanelSourceReference
    {
        [XmlAttribute]
        public string PanelId { get; set; } = "";

        [XmlAttribute]
        public bool Show { get; set; } = true;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    using Autodesk.AutoCAD.Customization;

    public static partial class Application
    {
        // a partial menu loads into the main customization file (MENUNAME), which keeps the list of its partial files
        public static void LoadPartialMenu(string partialCuiFile)
        {
            CustomizationSection main = MainCustomization();
            if (!main.PartialCuiFiles.Any(p => string.Equals(p, partialCuiFile, StringComparison.OrdinalIgnoreCase)))
            {
                main.PartialCuiFiles.Add(partialCuiFile);
                main.Save();
            }
        }

        public static bool UnloadPartialMenu(string partialCuiFile)
        {
            CustomizationSection main = MainCustomization();
            bool removed = main.RemovePartialMenu(partialCuiFile, "");
            if (removed)
            {
                main.Save();
            }
            return removed;
        }

        private static CustomizationSection MainCustomization() => new CustomizationSection((string)GetSystemVariable("MENUNAME") + ".cuix");
    }
}
