// Stand-in for the AltBeacon Java library (org.altbeacon.beacon), compiled into 001's assembly:
// Region, a named set of beacons given by up to three identifiers (null matches any).
using System;

namespace Org.Altbeacon.Beacon
{
    public class Region : Java.Lang.Object
    {
        public Region(string uniqueId, Identifier id1, Identifier id2, Identifier id3)
        {
            UniqueId = uniqueId ?? throw new ArgumentNullException(nameof(uniqueId));
            Id1 = id1;
            Id2 = id2;
            Id3 = id3;
        }

        public string UniqueId { get; }
        public Identifier Id1 { get; }
        public Identifier Id2 { get; }
        public Identifier Id3 { get; }

        internal bool Matches(Beacon beacon)
        {
            return Same(Id1, beacon.Id1) && Same(Id2, beacon.Id2) && Same(Id3, beacon.Id3);
        }

        private static bool Same(Identifier wanted, Identifier seen)
        {
            return wanted == null || (seen != null && string.Equals(wanted.ToString(), seen.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Regions are the same when their unique ids are.</summary>
        public override bool Equals(object obj) => obj is Region other && other.UniqueId == UniqueId;

        public override int GetHashCode() => UniqueId.GetHashCode();

        public override string ToString() => "id1: " + Id1 + " id2: " + Id2 + " id3: " + Id3;
    }
}
