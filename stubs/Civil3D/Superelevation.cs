// Stand-in for the host's superelevation critical stations (Autodesk.Civil.DatabaseServices.SuperelevationCriticalStation):
// held with each superelevation curve of an alignment, with the cross slope of each segment.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Civil
{
    public enum SuperelevationCrossSegmentType
    {
        LeftOutShoulder = 0,
        LeftOutLane = 1,
        LeftInLane = 2,
        LeftInShoulder = 3,
        RightInShoulder = 4,
        RightInLane = 5,
        RightOutLane = 6,
        RightOutShoulder = 7,
        // the same segments under their longer names
        LeftOutsideShoulder = LeftOutShoulder,
        LeftOutsideLane = LeftOutLane,
        LeftInsideLane = LeftInLane,
        LeftInsideShoulder = LeftInShoulder,
        RightInsideShoulder = RightInShoulder,
        RightInsideLane = RightInLane,
        RightOutsideLane = RightOutLane,
        RightOutsideShoulder = RightOutShoulder,
        // the segments of a runout: outside lane, lanes, shoulders (1 paved, 2 earth)
        Outside = 8,
        Lanes = 9,
        Shoulder1 = 10,
        Shoulder2 = 11
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    // the cross slope of one segment at a critical station
    public partial class SuperelevationSlope
    {
        public SuperelevationCrossSegmentType Segment { get; set; }
        public double Slope { get; set; }
    }

    public partial class SuperelevationCriticalStation
    {
        public double Station { get; set; }
        public List<SuperelevationSlope> Slopes { get; set; } = new List<SuperelevationSlope>();

        // the segment's cross slope; a segment the station has no slope for throws
        public double GetSlope(SuperelevationCrossSegmentType crossSegmentType) =>
            Slopes.FirstOrDefault(s => s.Segment == crossSegmentType)?.Slope
            ?? throw new InvalidOperationException("No " + crossSegmentType + " cross slope at station " + Station);
    }

    public partial class SuperelevationCriticalStationCollection : List<SuperelevationCriticalStation>
    {
    }

    public partial class SuperelevationCurve
    {
        public SuperelevationCriticalStationCollection CriticalStations { get; set; } = new SuperelevationCriticalStationCollection();
    }

    public partial class Alignment
    {
        // the critical stations of all the alignment's superelevation curves, by station
        public SuperelevationCriticalStationCollection SuperelevationCriticalStations
        {
            get
            {
                // A new list is built on each read, so changes to it never reach the alignment,
                // unlike the host's collection.
                SuperelevationCriticalStationCollection stations = new SuperelevationCriticalStationCollection();
                stations.AddRange(SuperelevationCurves.SelectMany(c => c.CriticalStations).OrderBy(s => s.Station));
                return stations;
            }
        }
    }
}
