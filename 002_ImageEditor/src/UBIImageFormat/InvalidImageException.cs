using System;

namespace UBIImageFormat {
	/// <summary>
	/// Thrown when a file is too short for its header or an image has a zero dimension.
	/// </summary>
	[Serializable]
	public class InvalidImageException : Exception {
		public InvalidImageException() { }
		public InvalidImageException(string message) : base(message) { }
		public InvalidImageException(string message, Exception innerexception) : base(message, innerexception) { }
		protected InvalidImageException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
