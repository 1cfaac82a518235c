/*
 * Wraps a native width detector, which only the private constructor can adopt, and frees it
 * through the dispose pattern. GetNative throws ObjectDisposedException once the pointer is
 * cleared. Dispose(true) goes through ReleaseNative, which frees the native object and sets
 * IsDisposed and IsFinilized. Dispose(false) frees it directly and sets only IsFinilized. The
 * pointer is nulled after freeing, so repeated calls do nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using NativeWidthDetector = dic.WidthDetector;

namespace DigitalImageCorrelation
{
    public unsafe class WidthDetector : IDisposable
    {
        private NativeWidthDetector* m_native;

        /// <summary>
        /// Rejects null, so every wrapper starts out holding a real native object.
        /// </summary>
        private WidthDetector(NativeWidthDetector* instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            m_native = instance;
        }
        private NativeWidthDetector* GetNative()
        {
            NativeWidthDetector* value = m_native;
            if (value == null)
            {
                throw new ObjectDisposedException("WidthDetector");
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
            NativeWidthDetector* value = m_native;
            if (value != null)
            {
                // clean_up runs on the detector before its memory is deleted; reversing the order
                // would touch freed memory.
                Module1.clean_up(value);
                Module1.delete(value, 168uL);
            }
            m_native = null;
            IsFinilized = true;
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
