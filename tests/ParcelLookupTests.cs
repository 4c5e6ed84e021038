using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using DalnoLio.Civil3D;
using Xunit;

namespace Tests
{
    // the Civil core's parcel lookups on data/civil.dwg: site Lots holds Lot 2 (handle 21) and Lot 1 (22)
    public class ParcelLookupTests
    {
        [Fact]
        public void ParcelsAreFoundThroughTheirSitesAndByName()
        {
            Host.Run(Host.Data("civil.dwg"));

            // Parcels are gathered through their sites.
            ObjectIdCollection ids = Parcels_Support.GetParcelIds();

            // Names come in the site's order, not sorted.
            Assert.Equal(new List<string> { "Lot 2", "Lot 1" }, Parcels_Support.GetParcelNames(ids));
            Assert.Equal("22", Parcels_Support.GetParcelIdByName("Lot 1").Handle.ToString());
            // An unknown name gives a null id instead of throwing.
            Assert.True(Parcels_Support.GetParcelIdByName("Lot 3").IsNull);
        }
    }
}
