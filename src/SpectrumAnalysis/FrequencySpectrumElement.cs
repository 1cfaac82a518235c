/*
 * Wraps one natively allocated spectrum element, handed in by internal code as a pointer, and
 * reads its frequency from it. Dispose(true) passes through FreeResources to Free, which deletes
 * the 24-byte native block and clears the pointer. After that, GetNative and Frequency throw
 * ObjectDisposedException.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents an element of a frequency spectrum.
    /// </summary>
    public class FrequencySpectrumElement : IDisposable
    {
        unsafe global::SpectrumAnalysis_native.FrequencySpectrumElement* m_native;

        /// <summary>
        /// Indicates if the object has been disposed.
        /// </summary>
        public bool IsDisposed { get; set; }

        /// <summary>
        /// Indicates if the object has been finilized.
        /// </summary>
        public bool IsFinilized { get; set; }

        /// <summary>
        /// Private, so elements come only from the internal pointer constructor.
        /// </summary>
        FrequencySpectrumElement() { }

        unsafe internal FrequencySpectrumElement(global::SpectrumAnalysis_native.FrequencySpectrumElement* instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            m_native = instance;
        }

        internal unsafe global::SpectrumAnalysis_native.FrequencySpectrumElement* GetNative()
        {
            var ptr = m_native;
            if (ptr == null)
                throw new ObjectDisposedException("FrequencySpectrumElement");

            return ptr;
        }

        /// <summary>
        /// IsDisposed is set only when a live pointer was released.
        /// </summary>
        unsafe void FreeResources()
        {
            if (m_native != null)
            {
                Free();
                IsDisposed = true;
            }

        }

        /// <summary>
        /// Clearing the pointer makes a repeated call delete nothing, while IsFinilized is still
        /// set.
        /// </summary>
        unsafe void Free()
        {
            var ptr = m_native;
            if (ptr != null)
                Module1.delete(ptr, 24UL);
            m_native = null;
            IsFinilized = true;
        }

        /// <summary>
        /// Reads the first double of the native element; GetNative throws once the element is
        /// disposed.
        /// </summary>
        public unsafe double Frequency { get { return *(double*)GetNative(); } }

        #region IDisposable pattern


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
