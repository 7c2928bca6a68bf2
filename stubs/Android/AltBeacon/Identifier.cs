// Stand-in for the AltBeacon Java library (org.altbeacon.beacon), compiled into 001's assembly
// next to the Beacon binding: Identifier, a beacon or region identifier held as bytes. Parse
// takes a UUID, a 0x hex string or a decimal number; ToString gives a 16-byte id as a lowercase
// dashed UUID, a 2-byte id as decimal and anything else as 0x hex.
using System;
using System.Globalization;
using System.Linq;

namespace Org.Altbeacon.Beacon
{
    public class Identifier : Java.Lang.Object, Java.IO.ISerializable
    {
        private readonly byte[] value;

        private Identifier(byte[] value)
        {
            this.value = value;
        }

        public static Identifier Parse(string stringValue)
        {
            if (stringValue == null)
                throw new ArgumentNullException(nameof(stringValue), "Identifiers cannot be constructed from null pointers");
            var s = stringValue.Trim();
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return new Identifier(FromHex(s.Substring(2), stringValue));
            if (Guid.TryParseExact(s, "D", out var uuid) || Guid.TryParseExact(s, "N", out uuid))
                return new Identifier(FromHex(uuid.ToString("N"), stringValue));
            if (uint.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out var number))
            {
                var bytes = BitConverter.GetBytes(number).Reverse().ToArray();
                return new Identifier(number <= 0xFFFF ? bytes.Skip(2).ToArray() : bytes);
            }
            throw new ArgumentException("Unable to parse Identifier: " + stringValue);
        }

        private static byte[] FromHex(string hex, string original)
        {
            if (hex.Length == 0 || hex.Length % 2 != 0)
                throw new ArgumentException("Unable to parse Identifier: " + original);
            try
            {
                return Convert.FromHexString(hex);
            }
            catch (FormatException)
            {
                throw new ArgumentException("Unable to parse Identifier: " + original);
            }
        }

        public override string ToString()
        {
            if (value.Length == 16)
                return new Guid(Convert.ToHexString(value)).ToString("D");
            if (value.Length == 2)
                return ((value[0] << 8) | value[1]).ToString(CultureInfo.InvariantCulture);
            return "0x" + Convert.ToHexString(value).ToLowerInvariant();
        }

        public override bool Equals(object obj)
        {
            return obj is Identifier other && value.SequenceEqual(other.value);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
