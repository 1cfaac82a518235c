/*
 * Owns one native dic.NativeSmoothingFilter through a raw pointer and deletes it on disposal.
 * GetNative gives the rest of the class the pointer and throws ObjectDisposedException once the
 * pointer has been cleared. Every release path deletes only a non-null pointer and then nulls it,
 * so later Dispose calls change nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using NativeSmoothingFilter = dic.NativeSmoothingFilter;

namespace DigitalImageCorrelation
{
    public unsafe partial class SmoothingFilter : IDisposable
    {
        private NativeSmoothingFilter* m_native;

        /// <summary>
        /// This constructor is private, and a null argument throws ArgumentNullException. No
        /// undisposed instance ever holds null.
        /// </summary>
        private SmoothingFilter(NativeSmoothingFilter* instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            m_native = instance;
        }
        private NativeSmoothingFilter* GetNative()
        {
            NativeSmoothingFilter* value = m_native;
            if (value == null)
            {
                throw new ObjectDisposedException("SmoothingFilter");
            }
            return value;
        }
        /// <summary>
        /// Sets IsDisposed only when a pointer is present. For example, the first Dispose() sets
        /// both flags, and the second finds null and returns.
        /// </summary>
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
            if (m_native != null)
            {
                // The 8 here matches the declared Size of dic.NativeSmoothingFilter. The pointer
                // is nulled and IsFinilized set whether or not a delete happened.
                Module1.delete(m_native, 8uL);
            }
            m_native = null;
            IsFinilized = true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // true: release plus IsDisposed, via ReleaseNative. false: direct delete, setting only
            // IsFinilized.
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
            // Finalization is suppressed only after Dispose(true) succeeds, and KeepAlive keeps
            // the instance reachable until this call ends.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
