/*
 * Wraps a native width-detector options object. It exposes one flag that reads and writes the
 * native field directly, and a Clone that wraps the pointer returned by Module1.Copy in a new
 * instance. Every access goes through GetNative, so it throws ObjectDisposedException after
 * disposal. Dispose(true) frees through ReleaseNative and sets IsDisposed and IsFinilized;
 * Dispose(false) frees directly and sets only IsFinilized.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using NativeWidthDetectorOptions = dic.WidthDetectorOptions;

namespace DigitalImageCorrelation
{
    public unsafe class WidthDetectorOptions : IDisposable
    {
				private NativeWidthDetectorOptions* m_native;

				internal WidthDetectorOptions(NativeWidthDetectorOptions* instance)
				{
					if (instance == null)
					{
						throw new ArgumentNullException("instance");
					}
					m_native = instance;
				}
				internal NativeWidthDetectorOptions* GetNative()
				{
					NativeWidthDetectorOptions* value = m_native;
					if (value == null)
					{
						throw new ObjectDisposedException("WidthDetectorOptions");
					}
					return value;
				}
				private void ReleaseNative()
				{
					if (m_native != null)
					{
						DisposeUnmanagedResources();
						IsDisposed = true;
					}
				}

				public bool IsDisposed { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

				public bool IsFinilized { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

				private void DisposeUnmanagedResources()
				{
					NativeWidthDetectorOptions* value = m_native;
					if (value != null)
					{
						Module1.delete(value, 12uL);
					}
					m_native = null;
					IsFinilized = true;
				}

				public WidthDetectorOptions Clone()
				{
					// The new wrapper takes ownership of the pointer Copy returns and frees it on
					// its own Dispose. Cloning an already disposed instance throws before Copy
					// runs.
					return new WidthDetectorOptions(Module1.Copy(GetNative()));
				}

				public bool UseAnchorPointToGetPerpendicularLocation
				{
					[return: MarshalAs(UnmanagedType.U1)]
					get { return GetNative()->UseAnchorPointToGetPerpendicularLocation; }
					[param: MarshalAs(UnmanagedType.U1)]
					set { GetNative()->UseAnchorPointToGetPerpendicularLocation = value; }
				}

				public override string ToString()
				{
					// Returns an empty string whatever the option values are.
					return string.Empty;
				}

				[HandleProcessCorruptedStateExceptions]
				protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
				{
					if (disposing)
					{
						ReleaseNative();
					}
					else
					{
						DisposeUnmanagedResources();
					}
				}

				public void Dispose()
				{
					Dispose(true);
					GC.SuppressFinalize(this);
					GC.KeepAlive(this);
				}

    }
}
