using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;

namespace DalnoLio.Civil3D
{
    // the point has several radii around it: OK takes the chosen one, Skip leaves the point, Cancel stops
    internal partial class RadChooserModalDialog : Form
    {
        // the chosen radius's index in the distances given
        public int SelectedIndex
        {
            get { return lstBxRadii.SelectedIndex; }
        }

        // ctor
        public RadChooserModalDialog(uint pointNumber, Dictionary<uint, Point3dCollection> pointDict, List<double> distances, int prec)
        {
            // this call is required by designer
            InitializeComponent();

            Point3d location = pointDict[pointNumber][0];
            lblPoint.Text = "Point " + pointNumber + " (" + location.X.ToString("F" + prec, CultureInfo.InvariantCulture) + ", "
                + location.Y.ToString("F" + prec, CultureInfo.InvariantCulture) + ") has " + distances.Count + " radii:";
            foreach (double distance in distances)
            {
                lstBxRadii.Items.Add(distance.ToString("F" + prec, CultureInfo.InvariantCulture));
            }
            lstBxRadii.SelectedIndex = 0;
        }
    }
}
