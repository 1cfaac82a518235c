/*
 * Wraps a native ordered point collection, rejecting a null pointer at construction, and frees it
 * through the dispose pattern. GetNative throws ObjectDisposedException after the pointer is
 * cleared. Dispose(true) goes through ReleaseNative, which frees the native data and sets both
 * IsDisposed and IsFinilized. Dispose(false) frees it directly and sets only IsFinilized. Points
 * and Triangles return the managed collections held in their fields.
 */
using Sobriety.Geometry;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using NativeOrderedPoints = std.NativeOrderedPoints;

namespace DigitalImageCorrelation
{
    public unsafe class OrderedNullablePoints3D : IDisposable
    {
        private NativeOrderedPoints* m_native;
        private ICollection<Point3<double>?> m_points;
        private ICollection<Vector3<int>> m_triangles;

        internal OrderedNullablePoints3D(NativeOrderedPoints* instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            m_native = instance;
        }
        internal NativeOrderedPoints* GetNative()
        {
            NativeOrderedPoints* value = m_native;
            if (value == null)
            {
                throw new ObjectDisposedException("OrderedNullablePoints3D");
            }
            return value;
        }
        private void ReleaseNative()
        {
            if (m_native != null)
            {
                DisposeUnmanagedResources();
                // Set only when a pointer was present, so a repeated Dispose finds it null and
                // changes nothing.
                IsDisposed = true;
            }
        }

        public bool IsDisposed { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        public bool IsFinilized { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        private void DisposeUnmanagedResources()
        {
            NativeOrderedPoints* value = m_native;
            if (value != null)
            {
                // The contents are cleared before the block itself is deleted. The field is then
                // nulled, so repeated calls skip the native work.
                Module1.clear(value);
                Module1.delete(value, 16uL);
            }
            m_native = null;
            // Set even when the pointer was already null, so after any pass through here it is
            // true.
            IsFinilized = true;
        }

        public ICollection<Point3<double>?> Points { get { return m_points; } }

        public ICollection<Vector3<int>> Triangles { get { return m_triangles; } }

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
