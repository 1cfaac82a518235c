/*
 * Represents a 24-byte native value as an opaque block, with static helpers that copy one instance
 * into another and destroy one in place.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size=24), NativeCppClass]
	unsafe struct NativeValue2
	{
        [SpecialName]
        public static void CopyFrom(NativeValue2* dst, NativeValue2* src)
        {
	        // Only the destination is checked, and a null destination skips the copy.
	        if (dst != null)
			{
				Module1.CopyNativeValue2(dst, src);
			}
        }

		[SpecialName]
        public static void Destroy(NativeValue2* placeholder )
        {
	        Module1.DestroyNativeValue2(placeholder);
        }

		/// <summary>
		/// The struct's 24-byte size comes from the StructLayout attribute, not from this single
		/// 8-byte field.
		/// </summary>
		long storage;
	}
}
