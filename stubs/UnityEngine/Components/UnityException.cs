// Stand-in for Unity's engine: UnityException, the exception the engine throws for misuse.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
	}
}
