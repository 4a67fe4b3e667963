/*
 * Exception that UBI.LoadImageFromFile throws when a file is shorter than its header's width and
 * height require; it only wraps the standard Exception constructors.
 */
using System;

namespace UBIImageFormat {
	[Serializable]
	public class BufferLengthException : Exception {
		public BufferLengthException() { }
		public BufferLengthException(string message) : base(message) { }
		public BufferLengthException(string message, Exception innerexception) : base(message, innerexception) { }
		protected BufferLengthException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
