/*
 * Writes a tagged ASN.1 object to an output stream. An Asn1OutputStream or BerOutputStream gets a
 * BER-style layout, and every other stream is passed to the DerTaggedObject base. Each writer
 * method takes the same path: write a tag through a stream call given this.A, write one fixed
 * byte, write the content unless IsEmpty() is true, then write two fixed closing bytes. When B is
 * false the content is split into items and each item is written separately. When B is true the
 * content goes out in one call. The methods differ only in their constants, their stream calls and
 * which base method gets non-BER streams.
 */
using System.Collections;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Asn1 {
	/// <summary>
	/// Declares no fields of its own; A, B and AB come from the DerTaggedObject base. The writer
	/// methods only read them, so writing an instance does not change it. Any BerOctetString built
	/// while writing is local to one call and is not stored.
	/// </summary>
	public class BerTaggedObject : DerTaggedObject {
		/**
        * @param tagNo the tag number for this object.
        */
		public BerTaggedObject(int tagNo) : base(false, tagNo, BerSequence.Empty) {
		}

		/**
        * Create a BER tagged object holding the given object with an
        * explicit tag.
        *
        * @param tagNo the tag number for this object.
        * @param obj the tagged object.
        */
		public BerTaggedObject(int tagNo, Asn1Encodable obj) : base(tagNo, obj) {
		}

		/**
        * Create a BER tagged object with the style given by the value of explicit.
        * <p>
        * If explicit is true the object is encoded explicitly tagged, the same as
        * <code>BERTaggedObject(tagNo, obj)</code>, if it is false the object is implicitly
        * tagged.
        * @param explicitly true if the object is explicitly tagged.
        * @param tagNo the tag number for this object.
        * @param obj the tagged object.
        */
		public BerTaggedObject(bool explicitly, int tagNo, Asn1Encodable obj) : base(explicitly, tagNo, obj) {
		}

		internal override void __BB_OBFUSCATOR_BAB(DerOutputStream derOut) {
			// Only these two stream types get the layout below. A plain DerOutputStream takes the
			// else branch, so its bytes come entirely from the base class.
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				// The tag and the fixed byte come before any content, so a reader meets them first
				// even when no content follows.
				derOut.__BB_OBFUSCATOR_BABAAB(-192, this.A);
				derOut.WriteByte(47);
				// When IsEmpty() is true, the tag, the fixed byte and the two closing bytes are
				// still written, with nothing between them.
				if (!IsEmpty()) {
					// With B false, AB is not written as one object but opened up item by item. It
					// must therefore be one of the three enumerable kinds tested below.
					if (!this.B) {
						IEnumerable eObj;

						// Octet strings are tested first. eObj is typed IEnumerable, which
						// compiles only because BerOctetString, Asn1Sequence and Asn1Set can all
						// be enumerated.
						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								// Any Asn1OctetString that is not already a BerOctetString is
								// rebuilt from its GetOctets() bytes. For example, a three-byte
								// octet string becomes a new BerOctetString over those same three
								// bytes, and the loop enumerates that instead; AB itself is not
								// replaced.
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							// A sequence is enumerated as it stands, and its elements go out in
							// the order the collection yields them.
							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							// Any other content type cannot be split here, so the method throws a
							// not-implemented exception naming AB's runtime type. The tag and
							// fixed byte written earlier stay in the stream.
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						// Each yielded item is passed to the stream as a whole Asn1Encodable, so
						// this method writes no bytes of an item itself.
						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAABB(o);
						}
					} else {
						// With B true, AB is handed over in one call with no type test, so content
						// of any type is accepted on this path.
						derOut.__BB_OBFUSCATOR_BBBBBB(this.AB);
					}
				}

				// Two closing bytes come after the content, or straight after the fixed byte when
				// empty; here they are 1 then 0.
				derOut.WriteByte(1);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BBBB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_ABAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BABAAB(40, this.A);
				derOut.WriteByte(90);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							// As in every writer here, an unsupported content type is reported
							// only when B is false; the B-true branch never reaches this test.
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAABB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BBBABB(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(1);
			} else {
				base.__BB_OBFUSCATOR_AAAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_ABB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BBBAB(-16, this.A);
				derOut.WriteByte(112);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BBBBBB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BBBABB(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BBBB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_AAAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BAABAB(-145, this.A);
				derOut.WriteByte(102);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.WriteObject(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAAB(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BBAAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_AAAAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_ABABB(11, this.A);
				derOut.WriteByte(48);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BBBABB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAAAB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BAAAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_ABBB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.WriteTag(81, this.A);
				derOut.WriteByte(145);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAAB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAABB(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(1);
			} else {
				base.__BB_OBFUSCATOR_BBAAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_BAAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_ABBB(-24, this.A);
				derOut.WriteByte(135);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BBBBBB(o);
						}
					} else {
						derOut.WriteObject(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_AAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BABAAAB(122, this.A);
				derOut.WriteByte(174);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAABB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAAAB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_AAAAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_AABB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.WriteTag(-117, this.A);
				derOut.WriteByte(147);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAABB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAAAB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BBAAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_BABB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BAABAB(67, this.A);
				derOut.WriteByte(137);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_AAABBB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_AAABBB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BBAAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_BBB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BABAAB(-97, this.A);
				derOut.WriteByte(149);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAABB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAAB(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_AAAB(derOut);
			}
		}

		/// <summary>
		/// Declared virtual rather than override, so the chain of overrides for this name starts
		/// here and a subclass may replace it. Uses WriteTag with 183, then writes 143. Closes with
		/// 1, 1.
		/// </summary>
		internal virtual void __BB_OBFUSCATOR_AAABB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.WriteTag(183, this.A);
				derOut.WriteByte(143);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_AAABBB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BBBBBB(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(1);
			} else {
				base.__BB_OBFUSCATOR_BAB(derOut);
			}
		}

		internal virtual void __BB_OBFUSCATOR_BAABB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BABAAB(-75, this.A);
				derOut.WriteByte(8);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAAAB(o);
						}
					} else {
						derOut.WriteObject(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_ABBB(derOut);
			}
		}

		internal virtual void __BB_OBFUSCATOR_ABBAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BABAAB(-77, this.A);
				derOut.WriteByte(236);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BBBABB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAABB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_ABAB(derOut);
			}
		}

		internal virtual void __BB_OBFUSCATOR_BBBAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BAABAB(-44, this.A);
				derOut.WriteByte(103);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAABB(o);
						}
					} else {
						derOut.WriteObject(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BABB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_BBAAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BABAAAB(42, this.A);
				derOut.WriteByte(192);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAAB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BBBBBB(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_ABAB(derOut);
			}
		}

		/// <summary>
		/// Writes the BER form of this object. Both the split items and the unsplit content go
		/// through the stream's WriteObject, so the stream decides how each nested object is
		/// encoded. Non-BER streams get base.Encode, the DER form.
		/// </summary>
		internal override void Encode(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				// 160 is 0xA0, which in BER identifier bits means context-specific class and
				// constructed form. It is passed to WriteTag together with A.
				derOut.WriteTag(160, this.A);
				// A length byte of 128 (0x80) is BER's indefinite-length form. The content's size
				// need not be known before it is written, because the content is instead closed by
				// the two zero bytes at the end.
				derOut.WriteByte(128);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							// Each octet-string chunk, sequence element or set element is written
							// as its own object inside the indefinite-length wrapper. There is no
							// outer length to keep in step with them.
							derOut.WriteObject(o);
						}
					} else {
						derOut.WriteObject(this.AB);
					}
				}

				// These two zero bytes are the end-of-contents marker that the indefinite length
				// requires. They are written even when IsEmpty() skipped the content, so an empty
				// object still closes correctly.
				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.Encode(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_ABAAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BABAAB(141, this.A);
				derOut.WriteByte(214);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_AAABBB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAAAB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(1);
			} else {
				base.__BB_OBFUSCATOR_ABBB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_BBBB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.WriteTag(-16, this.A);
				derOut.WriteByte(58);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAAAB(o);
						}
					} else {
						derOut.WriteObject(this.AB);
					}
				}

				derOut.WriteByte(1);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BBAB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_AABAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BABAAAB(85, this.A);
				derOut.WriteByte(40);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAAAB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAAB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_BABB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_BBAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BBABBB(99, this.A);
				derOut.WriteByte(182);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BAAAAB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAABB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_AABAB(derOut);
			}
		}

		internal virtual void __BB_OBFUSCATOR_BABAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.__BB_OBFUSCATOR_BBBAB(29, this.A);
				derOut.WriteByte(101);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_AAABBB(o);
						}
					} else {
						derOut.__BB_OBFUSCATOR_BAAAB(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_ABB(derOut);
			}
		}

		internal override void __BB_OBFUSCATOR_BAAAB(DerOutputStream derOut) {
			if (derOut is Asn1OutputStream || derOut is BerOutputStream) {
				derOut.WriteTag(114, this.A);
				derOut.WriteByte(51);
				if (!IsEmpty()) {
					if (!this.B) {
						IEnumerable eObj;

						if (this.AB is Asn1OctetString) {

							if (this.AB is BerOctetString) {

								eObj = (BerOctetString) this.AB;
							} else {
								Asn1OctetString octs = (Asn1OctetString) this.AB;

								eObj = new BerOctetString(octs.GetOctets());
							}
						} else if (this.AB is Asn1Sequence) {

							eObj = (Asn1Sequence) this.AB;
						} else if (this.AB is Asn1Set) {

							eObj = (Asn1Set) this.AB;
						} else {
							throw Platform.CreateNotImplementedException(Platform.GetTypeName(this.AB));
						}

						foreach (Asn1Encodable o in eObj) {
							derOut.__BB_OBFUSCATOR_BBBABB(o);
						}
					} else {
						derOut.WriteObject(this.AB);
					}
				}

				derOut.WriteByte(0);
				derOut.WriteByte(0);
			} else {
				base.__BB_OBFUSCATOR_AABAB(derOut);
			}
		}
	}
}
