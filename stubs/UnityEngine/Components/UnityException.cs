// Stand-in for Unity's engine: UnityException, the exception the engine throws for misuse.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
