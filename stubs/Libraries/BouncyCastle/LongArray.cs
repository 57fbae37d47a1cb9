// Stands in for BouncyCastle's internal Org.BouncyCastle.Math.EC.LongArray, of which the in-tree
// WNafL2RMultiplier reads only the bit-length table (0..255), under its obfuscated name ABB.
namespace Org.BouncyCastle.Math.EC
{
    internal static class LongArray
    {
        // ABB[i] is the number of bits needed to write i.
        internal static readonly byte[] ABB = BitLengths();

        private static byte[] BitLengths()
        {
            byte[] table = new byte[256];
            for (int i = 1; i < 256; i++)
                table[i] = (byte)(table[i >> 1] + 1);
            return table;
        }
    }
}
