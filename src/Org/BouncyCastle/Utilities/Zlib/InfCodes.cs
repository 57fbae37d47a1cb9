/*
 * Decodes the Huffman-coded literal, length and distance symbols of one compressed block into the
 * circular output window held by the InfBlocks object, as a state machine that can stop when input
 * or output space runs out and resume on the next call. init must be called first to supply the
 * first-level lookup tables and their bit widths. proc then works from local copies of the
 * stream's input position and the bit buffer, bit count and write position stored on blocks, and
 * writes them all back before every return. When at least 258 bytes of window space and 10 input
 * bytes are available, proc hands decoding to inflate_fast, which decodes whole symbols without
 * saving state between them.
 */
using System;
namespace Org.BouncyCastle.Utilities.Zlib {
	sealed class InfCodes {
		private const int Z_OK = 0;
		private const int Z_STREAM_END = 1;
		private const int Z_NEED_DICT = 2;
		private const int Z_ERRNO = -1;
		private const int Z_STREAM_ERROR = -2;
		private const int Z_DATA_ERROR = -3;
		private const int Z_MEM_ERROR = -4;
		private const int Z_BUF_ERROR = -5;
		private const int Z_VERSION_ERROR = -6;
		/// <summary>
		/// The mode values 0 to 9 used as literals in the switch in proc match these constants.
		/// </summary>
		private const int START = 0;
		private const int LEN = 1;
		private const int LENEXT = 2;
		private const int DIST = 3;
		private const int DISTEXT = 4;
		private const int COPY = 5;
		private const int LIT = 6;
		private const int WASH = 7;
		private const int END = 8;
		private const int BADCODE = 9;
		/// <summary>
		/// Current state of proc. It is kept in a field so a call that returns for lack of input or
		/// output space resumes at the same step next time.
		/// </summary>
		private int mode;
		/// <summary>
		/// Remaining number of bytes to copy for the current length/distance pair. It is counted
		/// down in state 5.
		/// </summary>
		private int len;
		/// <summary>
		/// Table being walked in states 1 and 3 (length table or distance table). tree_index is its
		/// base entry and moves forward when an entry links to a subtable.
		/// </summary>
		private int[] tree;
		private int tree_index;
		/// <summary>
		/// Number of bits to peek at for the next table lookup: lbits or dbits at first, then the
		/// op value of a subtable link.
		/// </summary>
		private int need;
		private int lit;
		/// <summary>
		/// Number of extra bits still to read after a length or distance base value.
		/// </summary>
		private int extra;
		private int dist;
		/// <summary>
		/// Lookup widths of the first-level length and distance tables, stored by init and passed
		/// on to inflate_fast.
		/// </summary>
		private byte lbits;
		private byte dbits;
		private int[] ltree;
		private int ltree_index;
		private int[] dtree;
		private int dtree_index;
		/// <summary>
		/// Entry n keeps the low n bits of a value, so inflate_mask[5] is 31. Every index is
		/// between 0 and 16.
		/// </summary>
		private static readonly int[] inflate_mask = new int[] {0, 1, 3, 7, 15, 31,
														63, 127, 255, 511, 1023, 2047, 4095,
														8191, 16383, 32767, 65535};
		internal void free(ZStream stream) { }
		/// <summary>
		/// Resets the state to 0 and stores the tables for a new block. The decode position (tree)
		/// is cleared, and is set again in state 0 before the next table lookup.
		/// </summary>
		internal void init(int bl, int bd, int[] tl, int tl_index, int[] td, int td_index, ZStream stream) {
			mode = 0;
			lbits = (byte)bl;
			dbits = (byte)bd;
			ltree = tl;
			ltree_index = tl_index;
			dtree = td;
			dtree_index = td_index;
			tree = null;
		}
		internal InfCodes() { }
		/// <summary>
		/// Runs the state machine until the block ends, an error is found, or input or window space
		/// runs out. Every exit writes the local bit buffer, bit count, input position and write
		/// position back, then returns through blocks.inflate_flush so buffered output is passed
		/// on. When it returns early, result is Z_OK if at least one byte was taken from input,
		/// otherwise the result value passed in.
		/// </summary>
		internal int proc(InfBlocks blocks, ZStream stream, int result) {
			int needBits, tindex, op;
			int bitb = 0;
			int bitk = 0;
			int inputIndex = 0;
			inputIndex = stream.next_in_index;
			int availIn = stream.avail_in;
			bitb = blocks.AAAAAB;
			bitk = blocks.BBBBB;
			int writeIndex = blocks.BABAAB;
			// Free bytes before the writer must stop. If the write position is behind AABAAB, the
			// gap stops one short of it; otherwise the writer can reach the end BBAAAB. Example
			// with end 32768: read 100, write 50 gives 49; read 100, write 200 gives 32568.
			int space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
			while (true) switch (mode) {
					case 0:
						// The fast path needs room for a longest match of 258 bytes and enough
						// input that it never has to suspend in the middle of a symbol.
						if (space >= 258 && availIn >= 10) {
							// inflate_fast reads and updates the stream and blocks fields
							// directly, so the local copies are saved before the call and loaded
							// again after it.
							blocks.AAAAAB = bitb;
							blocks.BBBBB = bitk;
							stream.avail_in = availIn;
							stream.total_in += inputIndex - stream.next_in_index;
							stream.next_in_index = inputIndex;
							blocks.BABAAB = writeIndex;
							result = inflate_fast(lbits, dbits, ltree, ltree_index, dtree, dtree_index, blocks, stream);
							inputIndex = stream.next_in_index;
							availIn = stream.avail_in;
							bitb = blocks.AAAAAB;
							bitk = blocks.BBBBB;
							writeIndex = blocks.BABAAB;
							space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
							if (result != Z_OK) {
								// Z_STREAM_END from the fast path means it read the end-of-block
								// code, so the state moves to 7. Any other non-OK value is treated
								// as bad data (state 9).
								mode = (result == Z_STREAM_END ? 7 : 9);
								break;
							}
						}
						need = lbits;
						tree = ltree;
						tree_index = ltree_index;
						mode = 1;
						goto case 1;
					case 1:
						needBits = need;
						// Pulls in input bytes until the bit buffer holds need bits. If input runs
						// out, the state stays 1 with need unchanged, so the next call waits for
						// the same number of bits.
						while (bitk < needBits) {
							if (availIn != 0)
								result = Z_OK;
							else {
								blocks.AAAAAB = bitb;
								blocks.BBBBB = bitk;
								stream.avail_in = availIn;
								stream.total_in += inputIndex - stream.next_in_index;
								stream.next_in_index = inputIndex;
								blocks.BABAAB = writeIndex;
								return blocks.inflate_flush(stream, result);
							}
							availIn--;
							bitb |= (stream.next_in[inputIndex++] & 255) << bitk;
							bitk += 8;
						}
						// Each table entry is three ints (op, number of code bits, value), so the
						// entry index is multiplied by 3. Only the bits the entry reports as used
						// are dropped from the buffer.
						tindex = (tree_index + (bitb & inflate_mask[needBits])) * 3;
						bitb >>= (tree[tindex + 1]);
						bitk -= tree[tindex + 1];
						op = tree[tindex];
						// op 0 means a literal. Bit 16 means a length base, with op & 15 extra
						// bits. Bit 64 clear means a link to a subtable. Bit 32 means end of
						// block. Any other op is an invalid code.
						if (op == 0) {
							lit = tree[tindex + 2];
							mode = 6;
						} else if ((op & 16) != 0) {
							extra = op & 15;
							len = tree[tindex + 2];
							mode = 2;
						} else if ((op & 64) == 0) {
							// For a link, op is the bit width of the subtable and the value is its
							// offset from the current entry. The state stays 1, and the next loop
							// pass looks up the subtable.
							need = op;
							tree_index = tindex / 3 + tree[tindex + 2];
						} else if ((op & 32) != 0) {
							mode = 7;
						} else {
							mode = 9;
							stream.msg = "invalid literal/length code";
							result = Z_DATA_ERROR;
							blocks.AAAAAB = bitb;
							blocks.BBBBB = bitk;
							stream.avail_in = availIn;
							stream.total_in += inputIndex - stream.next_in_index;
							stream.next_in_index = inputIndex;
							blocks.BABAAB = writeIndex;
							return blocks.inflate_flush(stream, result);
						}
						break;
					case 2:
						needBits = extra;
						while (bitk < needBits) {
							if (availIn != 0)
								result = Z_OK;
							else {
								blocks.AAAAAB = bitb;
								blocks.BBBBB = bitk;
								stream.avail_in = availIn;
								stream.total_in += inputIndex - stream.next_in_index;
								stream.next_in_index = inputIndex;
								blocks.BABAAB = writeIndex;
								return blocks.inflate_flush(stream, result);
							}
							availIn--;
							bitb |= (stream.next_in[inputIndex++] & 255) << bitk;
							bitk += 8;
						}
						// Adds the extra bits to the base length. Example: base 11 with 1 extra
						// bit set gives 12. The distance table is then set up for state 3.
						len += (bitb & inflate_mask[needBits]);
						bitb >>= (needBits);
						bitk -= (needBits);
						need = dbits;
						tree = dtree;
						tree_index = dtree_index;
						mode = 3;
						goto case 3;
					case 3:
						needBits = need;
						while (bitk < needBits) {
							if (availIn != 0)
								result = Z_OK;
							else {
								blocks.AAAAAB = bitb;
								blocks.BBBBB = bitk;
								stream.avail_in = availIn;
								stream.total_in += inputIndex - stream.next_in_index;
								stream.next_in_index = inputIndex;
								blocks.BABAAB = writeIndex;
								return blocks.inflate_flush(stream, result);
							}
							availIn--;
							bitb |= (stream.next_in[inputIndex++] & 255) << bitk;
							bitk += 8;
						}
						tindex = (tree_index + (bitb & inflate_mask[needBits])) * 3;
						bitb >>= (tree[tindex + 1]);
						bitk -= tree[tindex + 1];
						op = tree[tindex];
						// The distance table has no literal or end-of-block entries, so only a
						// base value with extra bits or a subtable link is valid here.
						if ((op & 16) != 0) {
							extra = op & 15;
							dist = tree[tindex + 2];
							mode = 4;
						} else if ((op & 64) == 0) {
							need = op;
							tree_index = tindex / 3 + tree[tindex + 2];
						} else {
							mode = 9;
							stream.msg = "invalid distance code";
							result = Z_DATA_ERROR;
							blocks.AAAAAB = bitb;
							blocks.BBBBB = bitk;
							stream.avail_in = availIn;
							stream.total_in += inputIndex - stream.next_in_index;
							stream.next_in_index = inputIndex;
							blocks.BABAAB = writeIndex;
							return blocks.inflate_flush(stream, result);
						}
						break;
					case 4:
						needBits = extra;
						while (bitk < needBits) {
							if (availIn != 0)
								result = Z_OK;
							else {
								blocks.AAAAAB = bitb;
								blocks.BBBBB = bitk;
								stream.avail_in = availIn;
								stream.total_in += inputIndex - stream.next_in_index;
								stream.next_in_index = inputIndex;
								blocks.BABAAB = writeIndex;
								return blocks.inflate_flush(stream, result);
							}
							availIn--;
							bitb |= (stream.next_in[inputIndex++] & 255) << bitk;
							bitk += 8;
						}
						dist += (bitb & inflate_mask[needBits]);
						bitb >>= (needBits);
						bitk -= (needBits);
						mode = 5;
						goto case 5;
					case 5:
						// Source position for the match. It wraps back from the end of the window
						// when the distance reaches before position 0.
						int copyFrom = writeIndex - dist;
						while (copyFrom < 0) copyFrom += blocks.BBAAAB;
						while (len != 0) {
							// When output space runs out, the writer first wraps to 0 if the read
							// side has moved away from 0. Otherwise it flushes and checks again,
							// and returns only if there is still no room. len and dist stay in
							// fields, so the copy resumes.
							if (space == 0) {
								if (writeIndex == blocks.BBAAAB && blocks.AABAAB != 0) {
									writeIndex = 0;
									space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
								}
								if (space == 0) {
									blocks.BABAAB = writeIndex;
									result = blocks.inflate_flush(stream, result);
									writeIndex = blocks.BABAAB;
									space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
									if (writeIndex == blocks.BBAAAB && blocks.AABAAB != 0) {
										writeIndex = 0;
										space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
									}
									if (space == 0) {
										blocks.AAAAAB = bitb;
										blocks.BBBBB = bitk;
										stream.avail_in = availIn;
										stream.total_in += inputIndex - stream.next_in_index;
										stream.next_in_index = inputIndex;
										blocks.BABAAB = writeIndex;
										return blocks.inflate_flush(stream, result);
									}
								}
							}
							// Copies one byte at a time, so when the distance is less than the
							// length, bytes written earlier in this copy are copied again.
							// Example: distance 1, length 4 repeats the last byte four times.
							blocks.ABAAAB[writeIndex++] = blocks.ABAAAB[copyFrom++];
							space--;
							if (copyFrom == blocks.BBAAAB) copyFrom = 0;
							len--;
						}
						mode = 0;
						break;
					case 6:
						if (space == 0) {
							if (writeIndex == blocks.BBAAAB && blocks.AABAAB != 0) {
								writeIndex = 0;
								space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
							}
							if (space == 0) {
								blocks.BABAAB = writeIndex;
								result = blocks.inflate_flush(stream, result);
								writeIndex = blocks.BABAAB;
								space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
								if (writeIndex == blocks.BBAAAB && blocks.AABAAB != 0) {
									writeIndex = 0;
									space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
								}
								if (space == 0) {
									blocks.AAAAAB = bitb;
									blocks.BBBBB = bitk;
									stream.avail_in = availIn;
									stream.total_in += inputIndex - stream.next_in_index;
									stream.next_in_index = inputIndex;
									blocks.BABAAB = writeIndex;
									return blocks.inflate_flush(stream, result);
								}
							}
						}
						result = Z_OK;
						// Writes the literal byte. The space check above ensures there is room.
						blocks.ABAAAB[writeIndex++] = (byte)lit;
						space--;
						mode = 0;
						break;
					case 7:
						// Whole bytes left in the bit buffer belong to whatever follows this
						// block. One such byte is given back to the input so the next reader sees
						// it.
						if (bitk > 7) {
							bitk -= 8;
							availIn++;
							inputIndex--;
						}
						blocks.BABAAB = writeIndex;
						result = blocks.inflate_flush(stream, result);
						writeIndex = blocks.BABAAB;
						space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
						// If flushing could not pass on all written bytes, the method returns now
						// and the state stays 7, so the call after that flushes again before it
						// reports the end.
						if (blocks.AABAAB != blocks.BABAAB) {
							blocks.AAAAAB = bitb;
							blocks.BBBBB = bitk;
							stream.avail_in = availIn;
							stream.total_in += inputIndex - stream.next_in_index;
							stream.next_in_index = inputIndex;
							blocks.BABAAB = writeIndex;
							return blocks.inflate_flush(stream, result);
						}
						mode = 8;
						goto case 8;
					case 8:
						result = Z_STREAM_END;
						blocks.AAAAAB = bitb;
						blocks.BBBBB = bitk;
						stream.avail_in = availIn;
						stream.total_in += inputIndex - stream.next_in_index;
						stream.next_in_index = inputIndex;
						blocks.BABAAB = writeIndex;
						return blocks.inflate_flush(stream, result);
					case 9:
						// States 9 and default do not read input. Each further call repeats the
						// same error code.
						result = Z_DATA_ERROR;
						blocks.AAAAAB = bitb;
						blocks.BBBBB = bitk;
						stream.avail_in = availIn;
						stream.total_in += inputIndex - stream.next_in_index;
						stream.next_in_index = inputIndex;
						blocks.BABAAB = writeIndex;
						return blocks.inflate_flush(stream, result);
					default:
						result = Z_STREAM_ERROR;
						blocks.AAAAAB = bitb;
						blocks.BBBBB = bitk;
						stream.avail_in = availIn;
						stream.total_in += inputIndex - stream.next_in_index;
						stream.next_in_index = inputIndex;
						blocks.BABAAB = writeIndex;
						return blocks.inflate_flush(stream, result);
				}
		}
		/// <summary>
		/// Decodes symbols straight from the tables while at least 258 bytes of space and 10 input
		/// bytes remain. Input is read without checking availIn, and the loop condition is checked
		/// only between symbols. It writes the stream and blocks fields back itself. It returns
		/// Z_OK when it stops for lack of room, Z_STREAM_END on end of block, and Z_DATA_ERROR on
		/// an invalid code.
		/// </summary>
		internal int inflate_fast(int bl, int bd, int[] tl, int tl_index, int[] td, int td_index, InfBlocks blocks, ZStream stream) {
			int index;
			int[] table;
			int tableIndex, op, bitb, bitk;
			int inputIndex = stream.next_in_index;
			int availIn = stream.avail_in;
			bitb = blocks.AAAAAB;
			bitk = blocks.BBBBB;
			int writeIndex = blocks.BABAAB;
			int space = (writeIndex < blocks.AABAAB ? blocks.AABAAB - writeIndex - 1 : blocks.BBAAAB - writeIndex);
			int lengthMask = inflate_mask[bl];
			int distMask = inflate_mask[bd];
			int copyLength;
			do {
				// Keeps at least 20 bits buffered before a length symbol, which covers the length
				// code and its extra bits.
				while (bitk < 20) {
					availIn--;
					bitb |= (stream.next_in[inputIndex++] & 255) << bitk;
					bitk += 8;
				}
				index = bitb & lengthMask;
				table = tl;
				tableIndex = tl_index;
				int distance, copyFrom;
				int tindex = (tableIndex + index) * 3;
				if ((op = table[tindex]) == 0) {
					bitb >>= (table[tindex + 1]);
					bitk -= table[tindex + 1];
					blocks.ABAAAB[writeIndex++] = (byte)table[tindex + 2];
					space--;
				} else {
					do {
						bitb >>= (table[tindex + 1]);
						bitk -= table[tindex + 1];
						if ((op & 16) != 0) {
							op &= 15;
							copyLength = table[tindex + 2] + (bitb & inflate_mask[op]);
							bitb >>= op;
							bitk -= op;
							// Keeps at least 15 bits buffered for the distance code. Its extra
							// bits are topped up separately below.
							while (bitk < 15) {
								availIn--;
								bitb |= (stream.next_in[inputIndex++] & 255) << bitk;
								bitk += 8;
							}
							index = bitb & distMask;
							table = td;
							tableIndex = td_index;
							tindex = (tableIndex + index) * 3;
							op = table[tindex];
							do {
								bitb >>= (table[tindex + 1]);
								bitk -= table[tindex + 1];
								if ((op & 16) != 0) {
									op &= 15;
									while (bitk < op) {
										availIn--;
										bitb |= (stream.next_in[inputIndex++] & 255) << bitk;
										bitk += 8;
									}
									distance = table[tindex + 2] + (bitb & inflate_mask[op]);
									bitb >>= op;
									bitk -= op;
									// Space is reduced by the whole length at once. The copy below
									// uses copyLength as its counter and ends at 0.
									space -= copyLength;
									if (writeIndex >= distance) {
										copyFrom = writeIndex - distance;
										// The first two bytes of a match are copied before the
										// rest. A distance of 1 needs byte-by-byte copying,
										// because Array.Copy copies as if through a temporary
										// buffer and would not repeat bytes just written.
										if (writeIndex - copyFrom > 0 && 2 > writeIndex - copyFrom) {
											blocks.ABAAAB[writeIndex++] = blocks.ABAAAB[copyFrom++];
											blocks.ABAAAB[writeIndex++] = blocks.ABAAAB[copyFrom++];
											copyLength -= 2;
										} else {
											System.Array.Copy(blocks.ABAAAB, copyFrom, blocks.ABAAAB, writeIndex, 2);
											writeIndex += 2;
											copyFrom += 2;
											copyLength -= 2;
										}
									} else {
										// The source starts before position 0, so it is moved to
										// the end of the window. The part up to the window end is
										// copied first, then copying continues from position 0.
										copyFrom = writeIndex - distance;
										do {
											copyFrom += blocks.BBAAAB;
										} while (copyFrom < 0);
										op = blocks.BBAAAB - copyFrom;
										if (copyLength > op) {
											copyLength -= op;
											if (writeIndex - copyFrom > 0 && op > writeIndex - copyFrom) {
												do {
													blocks.ABAAAB[writeIndex++] = blocks.ABAAAB[copyFrom++];
												} while (--op != 0);
											} else {
												System.Array.Copy(blocks.ABAAAB, copyFrom, blocks.ABAAAB, writeIndex, op);
												writeIndex += op;
												copyFrom += op;
												op = 0;
											}
											copyFrom = 0;
										}
									}
									// When the source is close enough behind the destination that
									// the ranges overlap, the bytes are copied one at a time so
									// the repeated pattern is built up. Otherwise a single
									// Array.Copy is used.
									if (writeIndex - copyFrom > 0 && copyLength > writeIndex - copyFrom) {
										do {
											blocks.ABAAAB[writeIndex++] = blocks.ABAAAB[copyFrom++];
										} while (--copyLength != 0);
									} else {
										System.Array.Copy(blocks.ABAAAB, copyFrom, blocks.ABAAAB, writeIndex, copyLength);
										writeIndex += copyLength;
										copyFrom += copyLength;
										copyLength = 0;
									}
									break;
								} else if ((op & 64) == 0) {
									index += table[tindex + 2];
									index += (bitb & inflate_mask[op]);
									tindex = (tableIndex + index) * 3;
									op = table[tindex];
								} else {
									stream.msg = "invalid distance code";
									// Whole bytes still in the bit buffer are given back to the
									// input, limited to the number of bytes this call took.
									// Example: bitk 19 with 5 bytes taken gives back 2 bytes and
									// leaves bitk at 3.
									copyLength = stream.avail_in - availIn;
									copyLength = (bitk >> 3) < copyLength ? bitk >> 3 : copyLength;
									availIn += copyLength;
									inputIndex -= copyLength;
									bitk -= copyLength << 3;
									blocks.AAAAAB = bitb;
									blocks.BBBBB = bitk;
									stream.avail_in = availIn;
									stream.total_in += inputIndex - stream.next_in_index;
									stream.next_in_index = inputIndex;
									blocks.BABAAB = writeIndex;
									return Z_DATA_ERROR;
								}
							} while (true);
							break;
						}
						// Subtable link for the length code. A literal found in the subtable is
						// written at once. Any other entry goes around the loop again.
						if ((op & 64) == 0) {
							index += table[tindex + 2];
							index += (bitb & inflate_mask[op]);
							tindex = (tableIndex + index) * 3;
							if ((op = table[tindex]) == 0) {
								bitb >>= (table[tindex + 1]);
								bitk -= table[tindex + 1];
								blocks.ABAAAB[writeIndex++] = (byte)table[tindex + 2];
								space--;
								break;
							}
						} else if ((op & 32) != 0) {
							copyLength = stream.avail_in - availIn;
							copyLength = (bitk >> 3) < copyLength ? bitk >> 3 : copyLength;
							availIn += copyLength;
							inputIndex -= copyLength;
							bitk -= copyLength << 3;
							blocks.AAAAAB = bitb;
							blocks.BBBBB = bitk;
							stream.avail_in = availIn;
							stream.total_in += inputIndex - stream.next_in_index;
							stream.next_in_index = inputIndex;
							blocks.BABAAB = writeIndex;
							return Z_STREAM_END;
						} else {
							stream.msg = "invalid literal/length code";
							copyLength = stream.avail_in - availIn;
							copyLength = (bitk >> 3) < copyLength ? bitk >> 3 : copyLength;
							availIn += copyLength;
							inputIndex -= copyLength;
							bitk -= copyLength << 3;
							blocks.AAAAAB = bitb;
							blocks.BBBBB = bitk;
							stream.avail_in = availIn;
							stream.total_in += inputIndex - stream.next_in_index;
							stream.next_in_index = inputIndex;
							blocks.BABAAB = writeIndex;
							return Z_DATA_ERROR;
						}
					} while (true);
				}
			} while (space >= 258 && availIn >= 10);
			// Gives back unused whole bytes, as on the error exits, so proc continues from an
			// exact bit position.
			copyLength = stream.avail_in - availIn;
			copyLength = (bitk >> 3) < copyLength ? bitk >> 3 : copyLength;
			availIn += copyLength;
			inputIndex -= copyLength;
			bitk -= copyLength << 3;
			blocks.AAAAAB = bitb;
			blocks.BBBBB = bitk;
			stream.avail_in = availIn;
			stream.total_in += inputIndex - stream.next_in_index;
			stream.next_in_index = inputIndex;
			blocks.BABAAB = writeIndex;
			return Z_OK;
		}
	}
}
