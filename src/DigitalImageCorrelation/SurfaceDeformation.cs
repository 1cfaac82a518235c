/*
 * Wraps a native surface deformation and applies its transform to 3D points. MapPoint reads the
 * first twelve doubles of the native Transform as a row-major 3x4 affine matrix, so each call
 * needs a live pointer and throws ObjectDisposedException after disposal. Dispose(true) deletes
 * the native block through ReleaseNative and sets IsDisposed and IsFinilized. Dispose(false)
 * deletes it and sets only IsFinilized.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using NativeSurfaceDeformation = dic.SurfaceDeformation;

namespace DigitalImageCorrelation
{
    public unsafe class SurfaceDeformation : IDeformation, IDisposable
    {
        private NativeSurfaceDeformation* m_native;

        internal SurfaceDeformation(NativeSurfaceDeformation* instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            m_native = instance;
        }
        internal NativeSurfaceDeformation* GetNative()
        {
            NativeSurfaceDeformation* value = m_native;
            if (value == null)
            {
                throw new ObjectDisposedException("SurfaceDeformation");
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
            if (m_native != null)
            {
                Module1.delete(m_native, 240uL);
            }
            m_native = null;
            IsFinilized = true;
        }

        public Sobriety.Geometry.Point3<float> MapPoint(Sobriety.Geometry.Point3<float> point)
        {
            double* m = GetNative()->Transform;
            // Each coordinate is a row's dot product with the point plus that row's translation,
            // computed in double and narrowed to float. For example, with an identity rotation and
            // m[3]=10, the point (1,2,3) maps to (11,2,3).
            var result = new Sobriety.Geometry.Point3<float>(
                (float)(m[0] * point.X + m[1] * point.Y + m[2] * point.Z + m[3]),
                (float)(m[4] * point.X + m[5] * point.Y + m[6] * point.Z + m[7]),
                (float)(m[8] * point.X + m[9] * point.Y + m[10] * point.Z + m[11]));
            // Keeps this wrapper reachable until the native matrix has been fully read.
            GC.KeepAlive(this);
            return result;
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
