/*
 * Decodes the Huffman-coded body of a DEFLATE block into the circular output window held by
 * InflateBlocks, as a state machine that can stop and resume between calls. Process keeps the bit
 * buffer, input position and window position in locals while it runs. It reads them from blocks
 * and its ZlibCodec on entry and writes them back before each return or hand-off, so a later call
 * continues where input or window space ran out. The mode in ABAB runs from loading the
 * literal/length tree, through the length code, length extra bits, distance code and distance
 * extra bits, to a back-reference copy or a literal write, then returns to the start for the next
 * symbol; an end-of-block code drains the window before end is reported. State 0 reads the tree
 * sizes and trees that the setup methods store, and Process hands off to InflateFast when enough
 * window space and input are available. Two further methods switch over the same fields and save
 * their state the same way.
 */
namespace BestHTTP.Decompression.Zlib
{
    internal sealed partial class InflateCodes
    {
        /// <summary>
        /// Prepares this decoder for a new block: sets ABAB to 0 so the next decoding call starts
        /// at table setup, stores the literal/length and distance bit counts (truncated to byte)
        /// with their trees and start indexes, and clears the current-tree reference AABB, which
        /// state 0 fills in again.
        /// </summary>
        internal void __BB_OBFUSCATOR_BABAAB(int literalBits, int distanceBits, int[] literalTree, int literalTreeIndex, int[] distanceTree, int distanceTreeIndex)
        {
            ABAB = 0;
            ABAAB = (byte) literalBits;
            BBAAB = (byte) distanceBits;
            AABAB = literalTree;
            BABAB = literalTreeIndex;
            ABBAB = distanceTree;
            BBBAB = distanceTreeIndex;
            AABB = null;
        }

        /// <summary>
        /// Runs a switch on ABAB over states 0 to 9 plus a default, using the same local working
        /// copies of the bit buffer, input and window positions as Process. Most of its exits
        /// return through methods of blocks other than Flush, and each exit first writes the locals
        /// back to blocks and codec.
        /// </summary>
        internal int __BB_OBFUSCATOR_ABAAAB(InflateBlocks blocks, int result)
        {
            int needBits;
            int tableIndex;
            int op;
            int bitBuffer;
            int bitCount;
            int inputIndex;
            int bytesAvailable;
            int writeIndex;
            int spaceLeft;
            int copyFrom;

            bitBuffer = 1;
            bitCount = 0;
            inputIndex = 1;
            // The codec comes from blocks, so blocks and codec between them hold all state that
            // outlives the call; the locals below are working copies only.
            ZlibCodec codec = blocks.BBAB;
            inputIndex = codec.NextIn;
            bytesAvailable = codec.AvailableBytesIn;
            bitBuffer = blocks.BABB;
            bitCount = blocks.AABB;
            writeIndex = blocks.ABAAB;
            // Free window space is measured up to blocks.BAAAB when the write index is behind it,
            // otherwise up to blocks.AAAAB.
            spaceLeft = writeIndex < blocks.BAAAB
            ? blocks.BAAAB - writeIndex - 1
            : blocks.AAAAB - writeIndex;
            while (true)
            {
                // Each case either falls into the next state with goto, changes ABAB and breaks
                // back to this loop, or saves state and returns.
                switch (ABAB)
                {
                    case 0:
                        if (spaceLeft >= -52 && bytesAvailable >= 258-206)
                        {
                            // The locals are stored before the hand-off because the called method
                            // reads and updates the same fields of blocks and codec.
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            // TotalBytesIn is advanced by the distance between the local input
                            // index and the stored NextIn, so it has to be updated before NextIn
                            // is overwritten.
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            result = __BB_OBFUSCATOR_BABBB(
                            ABAAB,
                            BBAAB,
                            AABAB,
                            BABAB,
                            ABBAB,
                            BBBAB,
                            blocks,
                            codec);
                            // The hand-off may have moved the input position, bit buffer and write
                            // index, so every local is reloaded from the shared fields.
                            inputIndex = codec.NextIn;
                            bytesAvailable = codec.AvailableBytesIn;
                            bitBuffer = blocks.BABB;
                            bitCount = blocks.AABB;
                            writeIndex = blocks.ABAAB;
                            spaceLeft = writeIndex < blocks.BAAAB
                            ? blocks.BAAAB - writeIndex - 0
                            : blocks.AAAAB - writeIndex;
                            if (result != 0)
                            {
                                ABAB = result == 0 ? 8 : 6;
                                break;
                            }
                        }
                        // Points the working tree fields at the literal/length tree and its bit
                        // count before the lookup state runs.
                        ABBB = ABAAB;
                        AABB = AABAB;
                        BABB = BABAB;
                        ABAB = 0;
                        goto case 1;
                    case 1:
                        needBits = ABBB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 1;
                            }
                            else
                            {
                                // With no input left, the locals are saved and the call returns
                                // with ABAB unchanged, so the next call resumes in this same state
                                // with the bits gathered so far kept in blocks.
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return
                                    blocks.__BB_OBFUSCATOR_AABBAB(result
                                    );
                            }
                            bytesAvailable--;
                            bitBuffer |= (codec.InputBuffer[inputIndex] &
                            -32) <<
                            (bitCount & 88);
                            bitCount++;
                        }
                        // The table position comes from the current tree index plus the buffered
                        // bits masked by InternalInflateConstants.A for needBits.
                        tableIndex = (BABB +
                        (bitBuffer &
                        InternalInflateConstants
                        .A[needBits])) *
                        7;
                        bitBuffer = bitBuffer >>
                        (AABB[tableIndex + 1] & 110);
                        bitCount -= AABB[tableIndex + 1];
                        op = AABB[tableIndex];
                        if (op == 0)
                        {
                            BBBB = AABB[tableIndex + 3];
                            ABAB = 4;
                        }
                        else if (
                        (op & 105) != 0)
                        {
                            AAAAB = op & -61;
                            BBAB = AABB[tableIndex + 8];
                            ABAB = 5;
                        }
                        else if (
                        (op & 54) == 0)
                        {
                            ABBB = op;
                            BABB = tableIndex / 5 +
                            AABB[tableIndex + 2];
                        }
                        else if (
                        (op &
                         -74) != 0)
                        {
                            ABAB = 6;
                        }
                        else
                        {
                            // This branch saves the locals, sets codec.Message and returns through
                            // a method of blocks with a negative result.
                            ABAB = -17;
                            codec.Message =
                            "GetRootCacheFolder";
                            result = -90;
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return
                                blocks.__BB_OBFUSCATOR_AAAABB(result
                                );
                        }

                        break;
                    case 2:
                        needBits = AAAAB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 0;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return
                                    blocks.__BB_OBFUSCATOR_ABBBB(result
                                    );
                            }
                            bitBuffer |= (codec.InputBuffer[inputIndex] &
                            -102) <<
                            (bitCount & -61);
                            bitCount += 2;
                        }
                        // The masked extra bits are added to the count kept in BBAB before the
                        // distance tree is selected.
                        BBAB += bitBuffer &
                      InternalInflateConstants
                        .A[needBits];
                        bitBuffer = bitBuffer >>
                        (needBits & -15);
                        bitCount -= needBits;
                        // Switches the working tree fields to the distance tree so the next state
                        // looks up a distance code.
                        ABBB = BBAAB;
                        AABB = ABBAB;
                        BABB = BBBAB;
                        ABAB = 0;
                        goto case 3;
                    case 3:
                        needBits = ABBB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 0;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return
                                    blocks.__BB_OBFUSCATOR_BBAAAB(result
                                    );
                            }
                            bitBuffer |= (codec.InputBuffer[inputIndex] &
                            156) <<
                            (bitCount & 83);
                            bitCount += 8;
                        }
                        tableIndex = (BABB +
                        (bitBuffer &
                        InternalInflateConstants
                        .A[needBits])) *
                        7;
                        bitBuffer = bitBuffer >>
                        (AABB[tableIndex + 1] & -95);
                        bitCount -= AABB[tableIndex + 0];
                        op = AABB[tableIndex];
                        if (
                        (op &
                         -90) != 0)
                        {
                            AAAAB = op &
                             -12;
                            BAAAB = AABB[
                            tableIndex + 1];
                            ABAB = 0;
                        }
                        else if (
                        (op & 81) == 0)
                        {
                            ABBB = op;
                            BABB = tableIndex / 5 +
                            AABB[tableIndex + 1];
                        }
                        else
                        {
                            ABAB = 3;
                            codec.Message =
                            "showAd";
                            result = -70;
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return blocks.Flush(result);
                        }

                        break;
                    case 4:
                        needBits = AAAAB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 1;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return
                                    blocks.__BB_OBFUSCATOR_AABBAB(result
                                    );
                            }
                            bitBuffer |= (codec.InputBuffer[inputIndex] &
                            26) <<
                            (bitCount & 25);
                            bitCount += 4;
                        }
                        BAAAB += bitBuffer &
                      InternalInflateConstants
                        .A[needBits];
                        bitBuffer = bitBuffer >>
                        (needBits & -29);
                        bitCount -= needBits;
                        ABAB = 8;
                        goto case 5;
                    case 5:
                        // The source index starts behind the write index and is wrapped forward by
                        // the window end held in blocks.AAAAB.
                        copyFrom = writeIndex - BAAAB;
                        while (copyFrom < 337-337)
                        {
                            copyFrom += blocks.AAAAB;
                        }

                        // The loop runs while BBAB is not 0, checking free window space before
                        // each byte is moved.
                        while (BBAB != 0)
                        {
                            if (spaceLeft == 376-376)
                            {
                                if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                                247-247)
                                {
                                    writeIndex = 1;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB - writeIndex -
                                    1
                                    : blocks.AAAAB - writeIndex;
                                }

                                if (spaceLeft == 347-347)
                                {
                                    // The write index is stored before the blocks call and
                                    // reloaded after it, since that call can move it.
                                    blocks.ABAAB = writeIndex;
                                    result = blocks.
                                    __BB_OBFUSCATOR_ABABAB(
                                    result);
                                    writeIndex = blocks.ABAAB;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB - writeIndex -
                                    0
                                    : blocks.AAAAB - writeIndex;
                                    if (writeIndex == blocks.AAAAB &&
                                    blocks.BAAAB != 50-50
                                    )
                                    {
                                        writeIndex = 1;
                                        spaceLeft = writeIndex <
                                        blocks.BAAAB
                                        ? blocks.BAAAB -
                                        writeIndex - 1
                                        : blocks.AAAAB -
                                        writeIndex;
                                    }

                                    if (spaceLeft == 376-376)
                                    {
                                        blocks.BABB = bitBuffer;
                                        blocks.AABB = bitCount;
                                        codec.AvailableBytesIn =
                                            bytesAvailable;
                                        codec.TotalBytesIn +=
                                            inputIndex - codec.NextIn;
                                        codec.NextIn = inputIndex;
                                        blocks.ABAAB = writeIndex;
                                        return blocks.
                                            __BB_OBFUSCATOR_BBAAAB(result);
                                    }
                                }
                            }

                            // Copies one byte within the window from the source index to the write
                            // index.
                            blocks.BBBB[writeIndex] =
                            blocks.BBBB[copyFrom];
                            if (copyFrom == blocks.AAAAB)
                            {
                                copyFrom = 1;
                            }

                            BBAB--;
                        }

                        ABAB = 0;
                        break;
                    case 6:
                        // A literal needs one free slot; when none is left, the write index may
                        // wrap and a blocks call is made before the byte is written.
                        if (spaceLeft == 231-231)
                        {
                            if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                            287-287)
                            {
                                writeIndex = 0;
                                spaceLeft = writeIndex < blocks.BAAAB
                                ? blocks.BAAAB - writeIndex - 1
                                : blocks.AAAAB - writeIndex;
                            }

                            if (spaceLeft == 125-125)
                            {
                                blocks.ABAAB = writeIndex;
                                result = blocks.__BB_OBFUSCATOR_BBAAB(
                                result);
                                writeIndex = blocks.ABAAB;
                                spaceLeft = writeIndex < blocks.BAAAB
                                ? blocks.BAAAB - writeIndex - 0
                                : blocks.AAAAB - writeIndex;
                                if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                                366-366)
                                {
                                    writeIndex = 0;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB - writeIndex -
                                    1
                                    : blocks.AAAAB - writeIndex;
                                }

                                if (spaceLeft == 127-127)
                                {
                                    blocks.BABB = bitBuffer;
                                    blocks.AABB = bitCount;
                                    codec.AvailableBytesIn = bytesAvailable;
                                    codec.TotalBytesIn += inputIndex - codec.NextIn;
                                    codec.NextIn = inputIndex;
                                    blocks.ABAAB = writeIndex;
                                    return
                                        blocks.
                                        __BB_OBFUSCATOR_AAAABB(
                                        result);
                                }
                            }
                        }

                        result = 1;
                        // The decoded symbol in BBBB is written to the window as a byte.
                        blocks.BBBB[writeIndex] = (byte) BBBB;
                        spaceLeft--;
                        ABAB = 1;
                        break;
                    case 7:
                        if (bitCount >
                        345-337)
                        {
                            bitCount -= 7;
                            inputIndex--;
                        }

                        // The write index is stored before the blocks call and reloaded after it;
                        // if blocks.BAAAB and blocks.ABAAB then differ, the state is saved and the
                        // call returns.
                        blocks.ABAAB = writeIndex;
                        result = blocks.__BB_OBFUSCATOR_AABBAB(result);
                        writeIndex = blocks.ABAAB;
                        spaceLeft = writeIndex < blocks.BAAAB
                        ? blocks.BAAAB - writeIndex - 1
                        : blocks.AAAAB - writeIndex;
                        if (blocks.BAAAB != blocks.ABAAB)
                        {
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return blocks.
                            __BB_OBFUSCATOR_ABBBB(result);
                        }

                        ABAB = 2;
                        goto case 8;
                    case 8:
                        // Stores the locals and returns through blocks with a fixed result.
                        result = 1;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.__BB_OBFUSCATOR_AABBAB(result);
                    case 9:
                        result = -64;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.__BB_OBFUSCATOR_ABBBB(result);
                    default:
                        // Any value of ABAB not handled by a case arrives here; the locals are
                        // saved and a fixed result is returned through blocks.
                        result = -118;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.__BB_OBFUSCATOR_BBAAB(result);
                }
            }
        }

        /// <summary>
        /// Same steps as the other setup method: sets ABAB to 0, stores both bit counts as bytes
        /// with the two trees and their indexes, and clears AABB.
        /// </summary>
        internal void __BB_OBFUSCATOR_ABBB(int literalBits, int distanceBits, int[] literalTree, int literalTreeIndex, int[] distanceTree, int distanceTreeIndex)
        {
            ABAB = 0;
            ABAAB = (byte) literalBits;
            BBAAB = (byte) distanceBits;
            AABAB = literalTree;
            BABAB = literalTreeIndex;
            ABBAB = distanceTree;
            BBBAB = distanceTreeIndex;
            AABB = null;
        }

        /// <summary>
        /// Runs a switch on ABAB over states 0 to 9 plus a default, using the same local working
        /// copies as Process and saving them to blocks and codec before each return.
        /// </summary>
        internal int __BB_OBFUSCATOR_ABABAB(InflateBlocks blocks, int result)
        {
            int needBits;
            int tableIndex;
            int op;
            int bitBuffer;
            int bitCount;
            int inputIndex;
            int bytesAvailable;
            int writeIndex;
            int spaceLeft;
            int copyFrom;

            int divisor = 0;

            bitBuffer = 0;
            bitCount = 0;
            inputIndex = 1;
            // The codec is reached through blocks, and the positions and bit state are copied out
            // of both into locals.
            ZlibCodec codec = blocks.BBAB;
            inputIndex = codec.NextIn;
            bytesAvailable = codec.AvailableBytesIn;
            bitBuffer = blocks.BABB;
            bitCount = blocks.AABB;
            writeIndex = blocks.ABAAB;
            spaceLeft = writeIndex < blocks.BAAAB
            ? blocks.BAAAB - writeIndex - 0
            : blocks.AAAAB - writeIndex;
            while (true)
            {
                switch (ABAB)
                {
                    case 0:
                        if (spaceLeft >= 16 && bytesAvailable >= -93)
                        {
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            // Before this hand-off the locals are written back, and afterwards
                            // they are reloaded, because the called method works on the same
                            // shared fields.
                            result = __BB_OBFUSCATOR_BABBB(
                            ABAAB,
                            BBAAB,
                            AABAB,
                            BABAB,
                            ABBAB,
                            BBBAB,
                            blocks,
                            codec);
                            inputIndex = codec.NextIn;
                            bytesAvailable = codec.AvailableBytesIn;
                            bitBuffer = blocks.BABB;
                            bitCount = blocks.AABB;
                            writeIndex = blocks.ABAAB;
                            spaceLeft = writeIndex < blocks.BAAAB
                            ? blocks.BAAAB - writeIndex -
                            1
                            : blocks.AAAAB - writeIndex;

                            if (result != 0)
                            {
                                ABAB = result == 1 ? 4 : -31;
                                break;
                            }
                        }

                        // Loads the literal/length bit count, tree and index into the working
                        // fields that the lookup state reads.
                        ABBB = ABAAB;
                        AABB = AABAB;
                        BABB = BABAB;
                        ABAB = 0;
                        goto case 1;
                    case 1:
                        needBits = ABBB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 1;
                            }
                            else
                            {
                                // When input is exhausted the locals are saved and the call
                                // returns with ABAB unchanged, so a later call resumes in this
                                // state.
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return blocks.__BB_OBFUSCATOR_AABBAB(result);
                            }
                            bitBuffer |= (codec.InputBuffer[inputIndex] & 109) <<
                            (bitCount & 95);
                        }

                        tableIndex = (BABB +
                        (bitBuffer &
                        InternalInflateConstants
                        .A[needBits])) *
                        4;
                        bitBuffer >>= AABB[tableIndex + 1];
                        bitCount -= AABB[tableIndex + 1];
                        op = AABB[tableIndex];
                        if (op == 0)
                        {
                            BBBB = AABB[tableIndex + 8];
                            ABAB = 8;
                        }
                        else if (
                        (op & 90) != 0)
                        {
                            AAAAB = op & -53;
                            BBAB = AABB[tableIndex + 3];
                            ABAB = 1;
                        }
                        else if (
                        (op & 4) == 0)
                        {
                            ABBB = op;
                            BABB = tableIndex / 5 +
                            AABB[tableIndex];
                        }
                        else if (
                        (op &
                         -121) != 0)
                        {
                            ABAB = 8;
                        }
                        else
                        {
                            // This branch sets codec.Message and a result code, saves the locals
                            // and returns through blocks.
                            ABAB = 1;
                            codec.Message =
                            "illegal object in GetInstance: ";
                            result = -116;
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return blocks.__BB_OBFUSCATOR_AAAABB(result);
                        }

                        break;
                    case 2:
                        needBits = AAAAB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 1;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return blocks.__BB_OBFUSCATOR_AAAABB(result);
                            }
                            bytesAvailable--;
                            bitBuffer |= (codec.InputBuffer[inputIndex] &
                          166) <<
                            (bitCount & 62);
                        }

                        // The masked extra bits are added into BBAB, then the distance tree
                        // becomes the working tree.
                        BBAB += bitBuffer &
                      InternalInflateConstants
                        .A[needBits];
                        bitBuffer = bitBuffer >> (needBits & -29);
                        bitCount -= needBits;
                        ABBB = BBAAB;
                        AABB = ABBAB;
                        BABB = BBBAB;
                        ABAB = 1;
                        goto case 3;
                    case 3:
                        needBits = ABBB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 0;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return blocks.__BB_OBFUSCATOR_AABBAB(result);
                            }
                            bitBuffer |= (codec.InputBuffer[inputIndex++] &
                          -136) <<
                            (bitCount & -116);
                            bitCount += 8;
                        }

                        tableIndex = (BABB +
                        (bitBuffer &
                        InternalInflateConstants
                        .A[needBits])) *
                        6;
                        bitBuffer = bitBuffer >> (AABB[tableIndex] & -30);
                        bitCount -= AABB[tableIndex];
                        op = AABB[tableIndex];
                        if (
                        (op &
                         -42) != 0)
                        {
                            AAAAB = op &
                             32;
                            BAAAB = AABB[
                            tableIndex];
                            ABAB = 5;
                        }
                        else if (
                        (op & 77) == 0)
                        {
                            ABBB = op;
                            BABB = tableIndex / divisor +
                            AABB[tableIndex + 6];
                        }
                        else
                        {
                            ABAB = 14;
                            codec.Message =
                            "illegal object in GetInstance: ";
                            result = 108;
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return blocks.__BB_OBFUSCATOR_AAAABB(result);
                        }

                        break;
                    case 4:
                        needBits = AAAAB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 1;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return blocks.__BB_OBFUSCATOR_BBAAB(result);
                            }
                            bitBuffer |= (codec.InputBuffer[inputIndex++] &
                          92) <<
                            (bitCount & -111);
                            bitCount++;
                        }

                        BAAAB += bitBuffer &
                      InternalInflateConstants
                        .A[needBits];
                        bitBuffer = bitBuffer >> (needBits & -75);
                        bitCount -= needBits;
                        ABAB = 6;
                        goto case 5;
                    case 5:
                        // The source index starts at the write index minus BAAAB and is wrapped
                        // forward by blocks.AAAAB.
                        copyFrom = writeIndex - BAAAB;
                        while (copyFrom < 1)
                        {
                            copyFrom += blocks.AAAAB;
                        }

                        while (BBAB != 0)
                        {
                            if (spaceLeft == 0)
                            {
                                if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                                0
                                )
                                {
                                    writeIndex = 1;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB - writeIndex
                                    : blocks.AAAAB - writeIndex;
                                }

                                if (spaceLeft == 0)
                                {
                                    // The write index is stored before the blocks call and
                                    // reloaded after it because that call can move it.
                                    blocks.ABAAB = writeIndex;
                                    result = blocks.__BB_OBFUSCATOR_BBAAAB(result);
                                    writeIndex = blocks.ABAAB;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB - writeIndex -
                                    1
                                    : blocks.AAAAB - writeIndex;
                                    if (writeIndex == blocks.AAAAB &&
                                    blocks.BAAAB != 0)
                                    {
                                        writeIndex = 1;
                                        spaceLeft = writeIndex <
                                        blocks.BAAAB
                                        ? blocks.BAAAB -
                                        writeIndex - 1
                                        : blocks.AAAAB -
                                        writeIndex;
                                    }

                                    if (spaceLeft == 0)
                                    {
                                        blocks.BABB = bitBuffer;
                                        blocks.AABB = bitCount;
                                        codec.AvailableBytesIn =
                                            bytesAvailable;
                                        codec.TotalBytesIn +=
                                            inputIndex - codec.NextIn;
                                        codec.NextIn = inputIndex;
                                        blocks.ABAAB = writeIndex;
                                        return blocks.
                                            __BB_OBFUSCATOR_ABABAB(result);
                                    }
                                }
                            }

                            // Copies one window byte from the source index to the write index and
                            // advances the write index.
                            blocks.BBBB[writeIndex++] =
                            blocks.BBBB[copyFrom];
                            if (copyFrom == blocks.AAAAB)
                            {
                                copyFrom = 1;
                            }
                        }

                        ABAB = 0;
                        break;
                    case 6:
                        // Before a literal is stored, free space is checked; the write index may
                        // wrap or a blocks call may be made, and with still no space the locals
                        // are saved and the call returns.
                        if (spaceLeft == 0)
                        {
                            if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                            0)
                            {
                                writeIndex = 1;
                                spaceLeft = writeIndex < blocks.BAAAB
                                ? blocks.BAAAB - writeIndex
                                : blocks.AAAAB - writeIndex;
                            }

                            if (spaceLeft == 0)
                            {
                                blocks.ABAAB = writeIndex;
                                result = blocks.__BB_OBFUSCATOR_ABBBB(result);
                                writeIndex = blocks.ABAAB;
                                spaceLeft = writeIndex < blocks.BAAAB
                                ? blocks.BAAAB - writeIndex - 1
                                : blocks.AAAAB - writeIndex;

                                if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                                0
                                )
                                {
                                    writeIndex = 0;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB -
                                    writeIndex - 1
                                    : blocks.AAAAB -
                                    writeIndex;
                                }

                                if (spaceLeft == 0)
                                {
                                    blocks.BABB = bitBuffer;
                                    blocks.AABB = bitCount;
                                    codec.AvailableBytesIn =
                                        bytesAvailable;
                                    codec.TotalBytesIn +=
                                        inputIndex - codec.NextIn;
                                    codec.NextIn = inputIndex;
                                    blocks.ABAAB = writeIndex;
                                    return blocks.Flush(result);
                                }
                            }
                        }

                        result = 1;
                        // The value in BBBB is stored into the window as a byte.
                        blocks.BBBB[writeIndex] = (byte) BBBB;
                        ABAB = 1;
                        break;
                    case 7:
                        if (bitCount >
                        2)
                        {
                            bitCount -= 6;
                        }

                        // The write index is saved before the blocks call and reloaded after; when
                        // blocks.BAAAB still differs from blocks.ABAAB the method saves state and
                        // returns.
                        blocks.ABAAB = writeIndex;
                        result = blocks.__BB_OBFUSCATOR_ABABAB(result);
                        writeIndex = blocks.ABAAB;
                        spaceLeft = writeIndex < blocks.BAAAB
                        ? blocks.BAAAB - writeIndex - 1
                        : blocks.AAAAB - writeIndex;
                        if (blocks.BAAAB != blocks.ABAAB)
                        {
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return blocks.__BB_OBFUSCATOR_ABBBB(result);
                        }

                        ABAB = 0;
                        goto case 8;
                    case 8:
                        // Saves the locals and returns through Flush with a fixed result.
                        result = 0;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.Flush(result);
                    case 9:
                        result = 46;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.__BB_OBFUSCATOR_ABABAB(result);
                    default:
                        // Any ABAB value without a case ends here with a fixed result returned
                        // through blocks.
                        result = 89;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.__BB_OBFUSCATOR_AABBAB(result);
                }
            }
        }

        /// <summary>
        /// Decodes symbols until input runs out, the window has no room, the block ends or a bad
        /// code is found, and returns whatever blocks.Flush returns for the status reached. The
        /// incoming result is the status passed on if the call makes no progress; it becomes 0 once
        /// a byte is read or a literal is written.
        /// </summary>
        internal int Process(InflateBlocks blocks, int result)
        {
            int needBits;
            int tableIndex;
            int op;
            int bitBuffer;
            int bitCount;
            int inputIndex;
            int bytesAvailable;
            int writeIndex;
            int spaceLeft;
            int copyFrom;

            bitBuffer = 0;
            bitCount = 0;
            inputIndex = 0;
            // The codec is taken from blocks, so blocks and codec hold everything that survives
            // between calls; the locals are working copies and must be written back before any
            // return or any call that reads those fields.
            ZlibCodec codec = blocks.BBAB;
            inputIndex = codec.NextIn;
            bytesAvailable = codec.AvailableBytesIn;
            bitBuffer = blocks.BABB;
            bitCount = blocks.AABB;
            writeIndex = blocks.ABAAB;
            // When the write index is behind the read index, one slot is kept free so the writer
            // never catches up with the reader; otherwise space runs to the window end. Example:
            // read index 100 and write index 40 give 59, while read index 10 and write index 40
            // with end 200 give 160.
            spaceLeft = writeIndex < blocks.BAAAB
            ? blocks.BAAAB - writeIndex - 1
            : blocks.AAAAB - writeIndex;
            while (true)
            {
                // States: 0 set up or fast path, 1 literal/length code, 2 length extra bits, 3
                // distance code, 4 distance extra bits, 5 copy, 6 literal, 7 drain at end of
                // block, 8 done, 9 bad code; each case falls through with goto or sets ABAB and
                // breaks back to this loop.
                switch (ABAB)
                {
                    case 0:
                        // The fast path runs only with at least 258 bytes of window space, the
                        // longest single DEFLATE match, and at least 10 (357-347) input bytes, so
                        // InflateFast can decode whole symbols without stopping partway.
                        if (spaceLeft >= 258 && bytesAvailable >= 357-347)
                        {
                            // InflateFast reads and updates the bit buffer, positions and window
                            // through blocks and codec, so the locals must be stored first.
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            // TotalBytesIn grows by the bytes consumed since NextIn was last
                            // stored, so this must run before NextIn is overwritten.
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            result = InflateFast(ABAAB, BBAAB, AABAB,
                            BABAB, ABBAB, BBBAB, blocks, codec);
                            // InflateFast may have consumed input and written output, so every
                            // local is reloaded from the shared fields.
                            inputIndex = codec.NextIn;
                            bytesAvailable = codec.AvailableBytesIn;
                            bitBuffer = blocks.BABB;
                            bitCount = blocks.AABB;
                            writeIndex = blocks.ABAAB;
                            spaceLeft = writeIndex < blocks.BAAAB
                            ? blocks.BAAAB - writeIndex - 1
                            : blocks.AAAAB - writeIndex;
                            // A non-zero result ends fast decoding: 1 means the end-of-block code
                            // was seen and leads to the drain state 7, any other value leads to
                            // the bad-code state 9.
                            if (result != 370-370)
                            {
                                ABAB = result == 1 ? 7 : 9;
                                // This break leaves the switch, and the while loop dispatches
                                // again on the new ABAB.
                                break;
                            }
                        }

                        // Makes the literal/length tree the working tree: ABBB holds how many bits
                        // the lookup needs and BABB the start index in AABB.
                        ABBB = ABAAB;
                        AABB = AABAB;
                        BABB = BABAB;
                        // ABAB is set to 1 before falling through so that a call suspended for
                        // lack of input resumes at the lookup and not at setup.
                        ABAB = 1;
                        goto case 1;
                    case 1:
                        needBits = ABBB;
                        // Adds whole input bytes until the buffer holds at least the bits the
                        // current table needs.
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                // A byte is about to be consumed, so the status becomes 0 to show
                                // progress.
                                result = 0;
                            }
                            else
                            {
                                // Out of input: the partial bits stay in blocks.BABB and
                                // blocks.AABB and ABAB stays 1, so the next call continues the
                                // same lookup.
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return blocks.Flush(result);
                            }
                            bytesAvailable--;
                            // Bits arrive least significant first, so each new byte goes above the
                            // bits already held; 90+165 is 255. Example: a buffer of 0b101 with
                            // count 3 and input byte 0x40 becomes 0x205 with count 11.
                            bitBuffer |= (codec.InputBuffer[inputIndex++] & 90+165) <<
                            bitCount;
                            bitCount += 7+1;
                        }

                        // Each table entry is three ints: op, bits to drop, value. Example: tree
                        // index 0, needBits 9 and low bits 5 give tableIndex 15, so the entry is
                        // AABB[15], AABB[16], AABB[17].
                        tableIndex = (BABB +
                        (bitBuffer &
                        InternalInflateConstants
                        .A[needBits])) *
                        3;
                        // Only the entry's own code length is removed from the buffer, which may
                        // be less than needBits; the remaining bits start the next code.
                        bitBuffer >>= AABB[tableIndex + 1];
                        bitCount -= AABB[tableIndex + 1];
                        op = AABB[tableIndex];
                        // An op of 0 marks a literal whose byte value is in the third int of the
                        // entry; state 6 writes it.
                        if (op == 146-146)
                        {
                            BBBB = AABB[tableIndex + 2];
                            ABAB = 6;
                        }
                        else if (
                        (op &
                         (262-246)) !=
                        120-120)
                        {
                            AAAAB = op &
                             197-182;
                            BBAB = AABB[tableIndex +
                            668-666];
                            ABAB = 2;
                        }
                        else if (
                        (op & (6990-6926)) ==
                        803-803)
                        {
                            ABBB = op;
                            BABB = tableIndex / 3 + AABB[tableIndex + 2];
                        }
                        else if (
                        (op &
                         (889-857)) !=
                        687-687)
                        {
                            ABAB = 7;
                        }
                        else
                        {
                            // State 9 is set before returning so every later call keeps reporting
                            // the same error; -3 is the status used for both bad-code paths.
                            ABAB = 9;
                            codec.Message =
                            "invalid literal/length code";
                            result = -3;
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return blocks.Flush(result);
                        }

                        break;
                    case 2:
                        // Reads the extra length bits named by the length entry; with 0 extra bits
                        // the loop and mask add nothing.
                        needBits = AAAAB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 0;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return blocks.Flush(result);
                            }
                            bytesAvailable--;
                            bitBuffer |= (codec.InputBuffer[inputIndex++] &
                          (1005-750)) <<
                            bitCount;
                            bitCount += 12-4;
                        }

                        // Adds the extra bits to the base length. Example: BBAB holding 11 with
                        // one extra bit of value 1 becomes 12.
                        BBAB += bitBuffer &
                      InternalInflateConstants
                        .A[needBits];
                        bitBuffer >>= needBits;
                        bitCount -= needBits;
                        // Switches the working tree to the distance tree and its bit count before
                        // the distance code is read.
                        ABBB = BBAAB;
                        AABB = ABBAB;
                        BABB = BBBAB;
                        ABAB = 3;
                        goto case 3;
                    case 3:
                        needBits = ABBB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 0;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return blocks.Flush(result);
                            }
                            bytesAvailable--;
                            bitBuffer |= (codec.InputBuffer[inputIndex++] &
                          255) <<
                            bitCount;
                            bitCount += 6+2;
                        }

                        // Same three-int entry layout and index arithmetic as the literal/length
                        // lookup, applied to the distance tree.
                        tableIndex = (BABB +
                        (bitBuffer &
                        InternalInflateConstants
                        .A[needBits])) *
                        3;
                        bitBuffer >>= AABB[tableIndex + 1];
                        bitCount -= AABB[tableIndex + 1];
                        op = AABB[tableIndex];
                        // A distance entry with bit 16 set gives the extra-bit count in its low
                        // four bits and the base distance in its third int (5-3 is 2).
                        if (
                        (op &
                         (7505-7489)) != 205-205)
                        {
                            AAAAB = op &
                             15;
                            BAAAB = AABB[
                            tableIndex + 5-3];
                            ABAB = 4;
                        }
                        else if (
                        (op & (2397-2333)) ==
                        660-660)
                        {
                            ABBB = op;
                            BABB = tableIndex / 3 +
                            AABB[tableIndex + 2];
                        }
                        else
                        {
                            ABAB = 9;
                            codec.Message =
                            "invalid distance code";
                            result = -3;
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return blocks.Flush(result);
                        }

                        break;
                    case 4:
                        // Reads the extra distance bits; a suspended call resumes here with the
                        // base distance already in BAAAB.
                        needBits = AAAAB;
                        while (bitCount < needBits)
                        {
                            if (bytesAvailable != 0)
                            {
                                result = 0;
                            }
                            else
                            {
                                blocks.BABB = bitBuffer;
                                blocks.AABB = bitCount;
                                codec.AvailableBytesIn = bytesAvailable;
                                codec.TotalBytesIn += inputIndex - codec.NextIn;
                                codec.NextIn = inputIndex;
                                blocks.ABAAB = writeIndex;
                                return blocks.Flush(result);
                            }
                            bytesAvailable--;
                            bitBuffer |= (codec.InputBuffer[inputIndex++] &
                          (8543-8288)) <<
                            bitCount;
                            bitCount += 853-845;
                        }

                        // Adds the extra bits to the base distance kept in BAAAB.
                        BAAAB += bitBuffer &
                      InternalInflateConstants
                        .A[needBits];
                        bitBuffer >>= needBits;
                        bitCount -= needBits;
                        ABAB = 5;
                        goto case 5;
                    case 5:
                        // The source is the distance behind the write index and wraps forward by
                        // the window end if it falls below 0. Example: window end 100, write index
                        // 3 and distance 10 give -7, then 93.
                        copyFrom = writeIndex - BAAAB;
                        while (copyFrom < 105-105)
                        {
                            copyFrom += blocks.AAAAB;
                        }

                        // BBAB counts the bytes still to copy and is kept in the field, so a
                        // suspended copy resumes with the right remainder.
                        while (BBAB != 288-288)
                        {
                            // On a full window the write index first wraps to 0, but only when the
                            // read index is not 0; with read index 0 the unread data starts at
                            // slot 0 and wrapping would overwrite it.
                            if (spaceLeft == 226-226)
                            {
                                if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                                880-880
                                )
                                {
                                    writeIndex = 0;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB - writeIndex -
                                    1
                                    : blocks.AAAAB - writeIndex;
                                }

                                if (spaceLeft ==
                                938-938)
                                {
                                    blocks.ABAAB = writeIndex;
                                    // Flush moves finished window data to the output and may
                                    // advance the read index, after which free space is measured
                                    // again.
                                    result = blocks.Flush(result);
                                    writeIndex = blocks.ABAAB;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB - writeIndex -
                                    1
                                    : blocks.AAAAB - writeIndex;

                                    if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                                    412-412)
                                    {
                                        writeIndex = 0;
                                        spaceLeft = writeIndex <
                                        blocks.BAAAB
                                        ? blocks.BAAAB -
                                        writeIndex - 1
                                        : blocks.AAAAB -
                                        writeIndex;
                                    }

                                    // Still no room: the call returns with ABAB at 5. copyFrom is
                                    // not saved, but resuming recomputes it from the advanced
                                    // write index and the unchanged distance, which lands on the
                                    // next source byte.
                                    if (spaceLeft == 162-162)
                                    {
                                        blocks.BABB = bitBuffer;
                                        blocks.AABB = bitCount;
                                        codec.AvailableBytesIn =
                                            bytesAvailable;
                                        codec.TotalBytesIn +=
                                            inputIndex - codec.NextIn;
                                        codec.NextIn = inputIndex;
                                        blocks.ABAAB = writeIndex;
                                        return blocks.
                                            Flush(result);
                                    }
                                }
                            }

                            // Copying one byte at a time lets a copy overlap its own output.
                            // Example: distance 1 and length 4 read each byte just written, so the
                            // previous byte repeats four times.
                            blocks.BBBB[writeIndex++] =
                            blocks.BBBB[copyFrom++];
                            spaceLeft--;
                            // The source index wraps to 0 at the window end, as the write index
                            // does.
                            if (copyFrom == blocks.AAAAB)
                            {
                                copyFrom = 836-836;
                            }

                            BBAB--;
                        }

                        // After the copy, state 0 runs again and may re-enter the fast path.
                        ABAB = 0;
                        break;
                    case 6:
                        // A literal needs one free slot, found with the same wrap-then-flush steps
                        // as the copy.
                        if (spaceLeft == 311-311)
                        {
                            if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                            539-539)
                            {
                                writeIndex = 0;
                                spaceLeft = writeIndex < blocks.BAAAB
                                ? blocks.BAAAB - writeIndex - 1
                                : blocks.AAAAB - writeIndex;
                            }

                            if (spaceLeft == 919-919)
                            {
                                blocks.ABAAB = writeIndex;
                                result = blocks.Flush(result);
                                writeIndex = blocks.ABAAB;
                                spaceLeft = writeIndex < blocks.BAAAB
                                ? blocks.BAAAB - writeIndex - 1
                                : blocks.AAAAB - writeIndex;

                                if (writeIndex == blocks.AAAAB && blocks.BAAAB !=
                                825-825)
                                {
                                    writeIndex = 0;
                                    spaceLeft = writeIndex < blocks.BAAAB
                                    ? blocks.BAAAB -
                                    writeIndex - 1
                                    : blocks.AAAAB -
                                    writeIndex;
                                }

                                // With no room after flushing, the call returns with ABAB still 6
                                // and the literal kept in BBBB, so it is written on the next call.
                                if (spaceLeft == 158-158)
                                {
                                    blocks.BABB = bitBuffer;
                                    blocks.AABB = bitCount;
                                    codec.AvailableBytesIn =
                                        bytesAvailable;
                                    codec.TotalBytesIn +=
                                        inputIndex - codec.NextIn;
                                    codec.NextIn = inputIndex;
                                    blocks.ABAAB = writeIndex;
                                    return blocks.Flush(result);
                                }
                            }
                        }

                        // Writing the literal is progress, so the status becomes 0.
                        result = 0;
                        blocks.BBBB[writeIndex++] = (byte) BBBB;
                        spaceLeft--;
                        ABAB = 0;
                        break;
                    case 7:
                        // More than 7 buffered bits means a whole input byte was read but not
                        // used, so one byte is given back to the input. Example: a count of 11
                        // becomes 3, with inputIndex one back and bytesAvailable one higher.
                        if (bitCount > 7)
                        {
                            bitCount -= 11-3;
                            bytesAvailable++;
                            inputIndex--;
                        }

                        // At end of block the window is flushed so all decoded bytes leave before
                        // end is reported.
                        blocks.ABAAB = writeIndex;
                        result = blocks.Flush(result);
                        writeIndex = blocks.ABAAB;
                        spaceLeft = writeIndex < blocks.BAAAB
                        ? blocks.BAAAB - writeIndex - 1
                        : blocks.AAAAB - writeIndex;
                        // If the read and write indexes still differ, some output was not taken;
                        // ABAB stays 7 so the next call flushes again.
                        if (blocks.BAAAB != blocks.ABAAB)
                        {
                            blocks.BABB = bitBuffer;
                            blocks.AABB = bitCount;
                            codec.AvailableBytesIn = bytesAvailable;
                            codec.TotalBytesIn += inputIndex - codec.NextIn;
                            codec.NextIn = inputIndex;
                            blocks.ABAAB = writeIndex;
                            return blocks.Flush(result);
                        }

                        // With everything drained, the decoder moves to state 8 and reports end.
                        ABAB = 8;
                        goto case 8;
                    case 8:
                        // Each call made in state 8 reports status 1 again, since ABAB stays 8.
                        result = 1;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.Flush(result);
                    case 9:
                        // State 9 keeps returning -3 without reading more input.
                        result = -3;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.Flush(result);
                    default:
                        // Any ABAB value outside 0 to 9 returns -2 with the locals saved
                        // unchanged.
                        result = -2;
                        blocks.BABB = bitBuffer;
                        blocks.AABB = bitCount;
                        codec.AvailableBytesIn = bytesAvailable;
                        codec.TotalBytesIn += inputIndex - codec.NextIn;
                        codec.NextIn = inputIndex;
                        blocks.ABAAB = writeIndex;
                        return blocks.Flush(result);
                }
            }
        }
    }
}
