// Stands in for BouncyCastle's internal Org.BouncyCastle.Utilities.Zlib.InfBlocks (the zlib block
// state), with the fields the in-tree InfCodes uses under their obfuscated names and the flush
// that copies the sliding window out to the stream's output buffer.
using System;

namespace Org.BouncyCastle.Utilities.Zlib
{
    internal sealed class InfBlocks
    {
        private const int Z_OK = 0;
        private const int Z_BUF_ERROR = -5;

        internal int AAAAAB;    // bit buffer
        internal int BBBBB;     // bits in the bit buffer
        internal byte[] ABAAAB; // sliding window
        internal int BBAAAB;    // one byte after the window's end
        internal int AABAAB;    // window read pointer
        internal int BABAAB;    // window write pointer

        internal InfBlocks(int w)
        {
            ABAAAB = new byte[w];
            BBAAAB = w;
        }

        // Copies as much as possible from the window to the output.
        internal int inflate_flush(ZStream z, int r)
        {
            int p = z.next_out_index;
            int q = AABAAB;
            int n = (q <= BABAAB ? BABAAB : BBAAAB) - q;
            if (n > z.avail_out) n = z.avail_out;
            if (n != 0 && r == Z_BUF_ERROR) r = Z_OK;
            z.avail_out -= n;
            z.total_out += n;
            Array.Copy(ABAAAB, q, z.next_out, p, n);
            p += n;
            q += n;
            if (q == BBAAAB)
            {
                // The window wrapped: copy its start as well.
                q = 0;
                if (BABAAB == BBAAAB) BABAAB = 0;
                n = BABAAB - q;
                if (n > z.avail_out) n = z.avail_out;
                if (n != 0 && r == Z_BUF_ERROR) r = Z_OK;
                z.avail_out -= n;
                z.total_out += n;
                Array.Copy(ABAAAB, q, z.next_out, p, n);
                p += n;
                q += n;
            }
            z.next_out_index = p;
            AABAAB = q;
            return r;
        }
    }
}
