using System;

namespace UBIImageFormat {
	/// <summary>
	/// Thrown when a file does not start with UBI.Signature.
	/// </summary>
	[Serializable]
	public class InvalidSignatureException : Exception {
		public InvalidSignatureException() { }
		public InvalidSignatureException(string message) : base(message) { }
		public InvalidSignatureException(string message, Exception innerexception) : base(message, innerexception) { }
		protected InvalidSignatureException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
