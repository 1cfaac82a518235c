/*
 * Wraps one native image for managed callers and owns it: the native instance a wrapper is built
 * from is later destructed and freed by that wrapper. IsEmpty reaches the native object through
 * GetNative. Every release goes through NativeFinalize, which destructs, frees and nulls the
 * pointer, so GetNative, and IsEmpty with it, afterwards throw ObjectDisposedException.
 * IsDisposed records a release through Dispose(), while IsFinilized records any run of
 * NativeFinalize.
 */
namespace DigitalImageCorrelation
{
	/// <summary>
	/// A wrapper around the native class DicImage to allow access from .Net CLI based languages.
	/// </summary>
	/// <remarks>
	/// For more details, please refer to the respective C++ documentation.
	/// </remarks>
	public class DicImage : System.IDisposable
	{
		private bool m_destroyCalled;
		private bool m_finalized;
		/// <summary>
		/// The owned native image. It is null after NativeFinalize, and GetNative reports that as
		/// ObjectDisposedException.
		/// </summary>
		private unsafe dic.DicImage* m_native;

		/// <summary>
		/// Constructs an instance of the <see cref="DicImage"/> wrapper class that wraps an unmanaged pointer to
		/// a native C++ instance.
		/// </summary>
		/// <param name="instance">The unmanaged pointer to a native C++ instance.</param>
		internal unsafe DicImage (dic.DicImage* instance)
		{
			
			// Ownership passes to this wrapper, so the caller must not free instance afterwards.
			if (instance == null)
				throw new System.ArgumentNullException ("instance");
			
			m_native = instance;
		}

		/// <summary>
		/// Returns the underlying unmanaged pointer to a native C++ instance.
		/// </summary>
		/// <returns>The underlying unmanaged pointer to a native C++ instance.</returns>
		internal unsafe dic.DicImage* GetNative ()
		{
			dic.DicImage* result = m_native;
			if (result == null)
				throw new System.ObjectDisposedException ("DicImage");
			return result;
		}

		private unsafe void nDestruct ()
		{
			// Only a first Dispose() on a live image sets IsDisposed; repeated calls find the
			// pointer null and do nothing.
			if (m_native != null)
			{
				this.NativeFinalize ();
				m_destroyCalled = true;
			}
		}

		/// <summary>
		/// True if native finalizer has been called (meaning destructor was called).
		/// </summary>
		/// <returns>True if native finalizer has been called (meaning destructor was called).</returns>
		public bool IsDisposed {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return m_destroyCalled;
			}
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
				m_destroyCalled = value;
			}
		}

		/// <summary>
		/// True if object has been finalized by GC or Dispose method.
		/// </summary>
		/// <returns>True if object has been finalized by GC or Dispose method.</returns>
		public bool IsFinilized {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return m_finalized;
			}
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
				m_finalized = value;
			}
		}

		private unsafe void NativeFinalize ()
		{
			if (m_native != null)
			{
				// The image is destructed before its raw storage is freed with this type's byte
				// count. The pointer is then cleared, so a repeated call frees nothing.
				Module1.DestructDicImage (m_native);
				Module1.@delete (m_native, 112ul);
			}
			m_native = null;
			m_finalized = true;
		}

		/// <summary>
		/// True if the image does not contain any data.
		/// </summary>
		/// <value> True if the image does not contain any data.</value>
		public unsafe bool IsEmpty {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				// Queries the native image on every read. KeepAlive keeps this wrapper reachable
				// until the native call has returned.
				bool result = Module1.IsDicImageEmpty (this.GetNative ());
				System.GC.KeepAlive (this);
				return result;
			}
		}

		/// <summary>
		/// Releases the wrapped native instance.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual void Dispose ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// true comes from Dispose() and also sets IsDisposed; false only finalizes.
			if (disposing)
			{
				this.nDestruct ();
			}
			else
			{
				this.NativeFinalize ();
			}
		}

		/// <summary>
		/// Releases the wrapped native instance and suppresses finalization.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		public void Dispose ()
		{
			this.Dispose (true);
			System.GC.SuppressFinalize (this);
			System.GC.KeepAlive (this);
		}
	}

}
