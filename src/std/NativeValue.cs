/*
 * Opaque 16-byte native value whose copying and destruction are delegated to Module1. AssignFrom
 * skips the copy entirely when ptrToRHS is null.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 169

namespace std
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct NativeValue
	{
		private long m_value;

		[SpecialName]
		public static unsafe void AssignFrom(NativeValue* ptrToRHS, NativeValue* lvalue)
		{
			if (ptrToRHS != null)
				Module1.CopyNativeValue(ptrToRHS, lvalue);
		}

		[SpecialName]
		public static unsafe void Destroy(NativeValue* lvalue)
		{
			Module1.DestroyNativeValue(lvalue);
		}
	}
}
