// Stands in for I2 Localization's ArabicTable (not in the tree), which the in-tree RTLFixerTool
// uses to map an Arabic letter to its isolated presentation form (Unicode Arabic Presentation
// Forms-A/B); the final, initial and medial forms follow it. It is compiled into the game's
// assembly, not into Stubs, because it holds the in-tree ArabicMapping.
using System.Collections.Generic;

namespace I2.Loc
{
    internal sealed class ArabicTable
    {
        private static readonly List<ArabicMapping> mapList = new List<ArabicMapping>
        {
            new ArabicMapping(0x0621, 0xFE80), // hamza
            new ArabicMapping(0x0627, 0xFE8D), // alef
            new ArabicMapping(0x0623, 0xFE83), // alef with hamza above
            new ArabicMapping(0x0624, 0xFE85), // waw with hamza above
            new ArabicMapping(0x0625, 0xFE87), // alef with hamza below
            new ArabicMapping(0x0649, 0xFBFC), // alef maksura
            new ArabicMapping(0x0626, 0xFE89), // yeh with hamza above
            new ArabicMapping(0x0628, 0xFE8F), // beh
            new ArabicMapping(0x062A, 0xFE95), // teh
            new ArabicMapping(0x062B, 0xFE99), // theh
            new ArabicMapping(0x062C, 0xFE9D), // jeem
            new ArabicMapping(0x062D, 0xFEA1), // hah
            new ArabicMapping(0x062E, 0xFEA5), // khah
            new ArabicMapping(0x062F, 0xFEA9), // dal
            new ArabicMapping(0x0630, 0xFEAB), // thal
            new ArabicMapping(0x0631, 0xFEAD), // reh
            new ArabicMapping(0x0632, 0xFEAF), // zain
            new ArabicMapping(0x0633, 0xFEB1), // seen
            new ArabicMapping(0x0634, 0xFEB5), // sheen
            new ArabicMapping(0x0635, 0xFEB9), // sad
            new ArabicMapping(0x0636, 0xFEBD), // dad
            new ArabicMapping(0x0637, 0xFEC1), // tah
            new ArabicMapping(0x0638, 0xFEC5), // zah
            new ArabicMapping(0x0639, 0xFEC9), // ain
            new ArabicMapping(0x063A, 0xFECD), // ghain
            new ArabicMapping(0x0641, 0xFED1), // feh
            new ArabicMapping(0x0642, 0xFED5), // qaf
            new ArabicMapping(0x0643, 0xFED9), // kaf
            new ArabicMapping(0x0644, 0xFEDD), // lam
            new ArabicMapping(0x0645, 0xFEE1), // meem
            new ArabicMapping(0x0646, 0xFEE5), // noon
            new ArabicMapping(0x0647, 0xFEE9), // heh
            new ArabicMapping(0x0648, 0xFEED), // waw
            new ArabicMapping(0x064A, 0xFEF1), // yeh
            new ArabicMapping(0x0622, 0xFE81), // alef with madda above
            new ArabicMapping(0x0629, 0xFE93), // teh marbuta
            new ArabicMapping(0x067E, 0xFB56), // peh
            new ArabicMapping(0x0686, 0xFB7A), // tcheh
            new ArabicMapping(0x0698, 0xFB8A), // jeh
            new ArabicMapping(0x06AF, 0xFB92), // gaf
            new ArabicMapping(0x06A9, 0xFB8E), // keheh
            new ArabicMapping(0x06CC, 0xFBFC), // farsi yeh
        };

        private static ArabicTable arabicMapper;

        private ArabicTable()
        {
        }

        internal static ArabicTable ArabicMapper
        {
            get { return arabicMapper ?? (arabicMapper = new ArabicTable()); }
        }

        /// <summary>The isolated form of an Arabic letter; any other character as it is.</summary>
        internal int Convert(int toBeConverted)
        {
            foreach (ArabicMapping arabicMap in mapList)
                if (arabicMap.from == toBeConverted)
                    return arabicMap.to;
            return toBeConverted;
        }
    }
}
