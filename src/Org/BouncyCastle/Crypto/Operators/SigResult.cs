/*
 * Turns a signer into a block result. Collecting generates the signature over the data fed to the
 * signer so far, and the buffer form copies that signature in at an offset.
 */
using System;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.IO;

namespace Org.BouncyCastle.Crypto.Operators
{
  internal class SigResult
    : IBlockResult
  {
    private readonly ISigner _signer;

    internal SigResult(ISigner signer)
    {
      this._signer = signer;
    }

    public byte[] Collect() => this._signer.GenerateSignature();

    public int Collect(byte[] destination, int offset)
    {
      var signature = this.Collect();

      Array.Copy(signature, 0, destination, offset, signature.Length);

      return signature.Length;
    }
  }
}
