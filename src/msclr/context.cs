/*
 * Support types for turning managed data into native form. Each holder owns one unmanaged
 * allocation and frees it on disposal. marshal_context keeps objects in _clean_up_list, and when
 * it is disposed it disposes every entry that implements IDisposable and empties the list. Native
 * pointers produced through those entries therefore stay valid only until the context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr
{
	internal struct _detail_class
	{
		public static string _safe_true = dummy_struct.dummy_string;
		public static string _safe_false = null;

		public struct dummy_struct
		{
			public static readonly string dummy_string = "";
		}
	}
}

namespace msclr.interop
{
	/// <summary>
	/// Base class to enable properly shutdown of context nodes
	/// when shell managed part is involved in native destructor,
	/// e.g. marshal_as point in member variable.
	/// </summary>
	internal class context_node_base
	{
		public static bool _Needs_Context = true;
	}

	/// <summary>
	/// A node within a context chain that releases an unmanaged buffer.
	/// </summary>
	internal class NativePointerHolder : context_node_base, IDisposable
	{
		/// <summary>
		/// The buffer that both Dispose paths release through Module1.FreeNativeBuffer.
		/// </summary>
		private unsafe sbyte* _ptr;

		/// <summary>
		/// Implements the actual custom dtor behavior.
		/// </summary>
		private unsafe void dtor_impl()
		{
			Module1.FreeNativeBuffer(_ptr);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Releases the unmanaged buffer.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual unsafe void Dispose ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Both branches free the same buffer; the true branch does inline what dtor_impl does.
			if (disposing)
			{
				Module1.FreeNativeBuffer(_ptr);
				GC.KeepAlive(this);
			}
			else
			{
				this.dtor_impl();
			}
		}

		/// <summary>
		/// Releases the unmanaged buffer and suppresses finalization.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		public void Dispose ()
		{
			this.Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);
		}
	}

	/// <summary>
	/// A node within a context chain that marshals a unicode managed string.
	/// </summary>
	internal class UnmanagedStringHolder : context_node_base, IDisposable
	{
		private IntPtr _ip;

		/// <summary>
		/// Initializes a new instance of the <see cref="UnmanagedStringHolder"/> class
		/// with the specified native output destination pointer and managed string.
		/// </summary>
		/// <param name="_to_object">Pointer to the native destination.</param>
		/// <param name="_from_object">The source managed string.</param>
		public unsafe UnmanagedStringHolder (char** _to_object, string _from_object)
		{
			
			// Allocates a null-terminated UTF-16 copy of the string and writes its address into
			// the caller's slot; that pointer stays valid until this holder frees _ip. A null
			// string yields IntPtr.Zero, which dtor_impl then skips.
			_ip = Marshal.StringToHGlobalUni (_from_object);
			*_to_object = (char*)_ip.ToPointer();
			GC.KeepAlive (this);
		}

		/// <summary>
		/// Frees the allocated memory for the unicode string through the HGlobal memory allocator.
		/// </summary>
		private void dtor_impl ()
		{
			
			if (_ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal (_ip);
				_ip = IntPtr.Zero;
			}
			GC.KeepAlive (this);
		}

		/// <summary>
		/// Frees the unmanaged string.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual void Dispose ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Either argument frees the string.
			if (disposing)
			{
				this.dtor_impl ();
			}
			else
			{
				this.dtor_impl ();
			}
		}

		/// <summary>
		/// Frees the unmanaged string and suppresses finalization.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		public void Dispose ()
		{
			this.Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);
		}
	}

	/// <summary>
	/// The marshaling context class to handle rooted, managed data when
	/// marshaling from managed to native data.
	/// </summary>
	internal class marshal_context : IDisposable
	{
		/// <summary>
		/// Insertion order is kept, and it sets the order in which dtor_impl disposes the entries.
		/// </summary>
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		public marshal_context ()
		{
		}

		/// <summary>
		/// Disposes every disposable entry of the clean-up list and empties it.
		/// </summary>
		private void dtor_impl ()
		{
			// Entries are disposed from first to last; entries that do not implement IDisposable
			// are ignored.
			foreach (object item in this._clean_up_list)
			{
				IDisposable disposable = item as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			this._clean_up_list.Clear ();
			GC.KeepAlive (this);
		}

		/// <summary>
		/// Disposes the entries of the clean-up list when called from <see cref="Dispose()"/>.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		protected virtual void Dispose ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// With false nothing happens, so entries are released only through Dispose().
			if (disposing)
			{
				this.dtor_impl ();
			}
		}

		/// <summary>
		/// Disposes the entries of the clean-up list and suppresses finalization.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		public void Dispose ()
		{
			this.Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);
		}
	}
}
