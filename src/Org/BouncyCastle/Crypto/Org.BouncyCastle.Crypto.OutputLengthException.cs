/*
 * Reports an output-length failure; handlers that catch DataLengthException also catch this
 * subclass.
 */
using System;
using Org.BouncyCastle.Crypto;

namespace Org.BouncyCastle.Crypto
{
	[Serializable]
	public class OutputLengthException : DataLengthException
	{
		public OutputLengthException() : base()
		{
		}

		public OutputLengthException(string message, Exception exception) : base(message, exception)
		{
		}

		public OutputLengthException(string message) : base(message)
		{
		}
	}
}
