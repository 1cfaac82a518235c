using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using Sobriety.Geometry;
using dic;

namespace DigitalImageCorrelation.PatternFinding
{
    /// <summary>
    /// Represents a finder for circle markers.
    /// </summary>
    public partial class CircleMarkerFinder : IPatternFinder, IDisposable
    {
        internal unsafe PatternFinder* m_native;

        /// <summary>
        /// Creates a finder for circle markers.
        /// </summary>
        public unsafe CircleMarkerFinder()
            : this(CircleMarkerFinder.Create())
        {
        }

        /// <summary>
        /// Native ctor wrapper. This exists to clean up the C++ object if its construction fails.
        /// </summary>
        private static unsafe PatternFinder* Create()
        {
            var value = (PatternFinder*)Module1.@new(8ul);
            bool success = false;
            PatternFinder* result;
            try
            {
                if (value != null)
                    *value = default(PatternFinder);
                result = value;
                success = true;
            }
            finally
            {
                if (!success)
                {
                    Module1.delete(value, 8ul);
                }
            }
            return result;
        }

        unsafe CircleMarkerFinder(PatternFinder* instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            m_native = instance;
        }

        unsafe PatternFinder* GetNative()
        {
            var ptr = m_native;
            if (ptr == null)
                throw new ObjectDisposedException("CircleMarkerFinder");

            return ptr;
        }

        unsafe void FreeResources()
        {
            if (m_native != null)
            {
                Free();
                IsDisposed = true;
            }
        }

        unsafe void Free()
        {
            var ptr = m_native;
            if (ptr != null)
                Module1.delete(ptr, 8UL);
            m_native = null;
            IsFinilized = true;
        }

        /// <summary>
        /// Finds the centres of the circle markers (ring-shaped dark marks) of a grayscale image.
        /// </summary>
        public unsafe Point2<float>[] Find(Matrix<byte> image)
        {
            GetNative();
            var centres = Marks.Centres(Marks.Find(image), MarkShape.Ring);
            GC.KeepAlive(this);
            return centres;
        }

        #region IDisposable pattern

        /// <summary>
        /// Indicates if the object has been disposed.
        /// </summary>
        public bool IsDisposed { get; set; }

        /// <summary>
        /// Indicates if the object has been finilized.
        /// </summary>
        public bool IsFinilized { get; set; }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                FreeResources();
            }
            else
            {
                Free();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion
    }
}
