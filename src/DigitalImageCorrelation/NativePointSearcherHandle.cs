/*
 * Owns a native point searcher built from a native point set and frees it no more than once. The
 * constructor rejects a null set and takes the searcher from Module1.take_handle. GetNative hands
 * out the pointer and throws ObjectDisposedException once it has been cleared. Every release goes
 * through destructor, which nulls the field afterwards, so any later release does nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using NativePointSet = std.NativePointSet;

namespace DigitalImageCorrelation
{
    internal class NativePointSearcherHandle : IDisposable
    {
        private unsafe dic.PointSearcher* m_nativePtr;

        public unsafe NativePointSearcherHandle(NativePointSet* nativePtr)
        {
            if (Module1.isnull(nativePtr, 0L)) { throw new ArgumentNullException(); }
            m_nativePtr = Module1.take_handle(nativePtr);
            GC.KeepAlive(this);
        }

        public unsafe dic.PointSearcher* GetNative()
        {
            dic.PointSearcher* nativePtr = m_nativePtr;
            if (nativePtr == null) { throw new ObjectDisposedException("Wrapped native instance was already deleted."); }
            else { return nativePtr; }
        }

        private unsafe void DisposeUnmanagedResources()
        {
            if (m_nativePtr != null)
            {
                destructor();
            }
        }

        private unsafe void destructor()
        {
            dic.PointSearcher* nativePtr = m_nativePtr;
            if (nativePtr != null)
            {
                // Index is a member inside the searcher, so it has to be destroyed before the
                // searcher's memory is deleted.
                Module1.DestroySearchIndex(&nativePtr->Index);
                Module1.delete(nativePtr, 24uL);
            }
            m_nativePtr = null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // This path calls destructor only while the pointer is still set. The
                // disposing=false path calls it directly, which still works because destructor
                // checks for null itself.
                if (!(m_nativePtr == null)) { destructor(); }
            }
            else { destructor(); }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
