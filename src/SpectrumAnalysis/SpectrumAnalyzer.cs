using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace SpectrumAnalysis
{
    using SpectrumAnalysis_native;
    
    public partial class SpectrumAnalyzer : IDisposable
    {
        private unsafe SpectrumAnalysis_native.SpectrumAnalyzer* m_native;

        /// <summary>
        /// Creates an analyzer that works with the given settings.
        /// </summary>
        /// <param name="settings">The settings used by the spectrum analyzer.</param>
        public unsafe SpectrumAnalyzer(SpectrumAnalyzerSettings settings)
        {
            var value = (SpectrumAnalysis_native.SpectrumAnalyzer*)Module1.@new(144ul);
            bool success = false;
            try
            {
                if (value != null)
                {
                    m_native = Module1.ConstructSpectrumAnalyzer(value, settings.m_nativeSpectrumSettings);
                }
                success = true;
            }
            finally
            {
                if (!success)
                {
                    Module1.delete(value, 144ul);
                }
            }
            GC.KeepAlive(settings);
        }

        /// <summary>Releases the C++ instance once.</summary>
        private unsafe void NativeFinalize()
        {
            var ptr = this.m_native;
            if (ptr != null)
            {
                Module1.delete(ptr, 144ul);
            }
            this.m_native = null;
        }

        /// <summary>Destructor implementation.</summary>
        private void ReferenceToDestructorMethod()
        {
	        this.NativeFinalize();
        }

        /// <summary>
        /// Gets the highest measured frequency.
        /// </summary>
        public unsafe double MaxMeasuredFrequency { get {
	        var returnValue = Module1.MaxMeasuredFrequency(this.m_native);
	        GC.KeepAlive(this);
	        return returnValue;
        } }

        /// <summary>
        /// Gets the lowest measured frequency.
        /// </summary>
        public unsafe double MinMeasuredFrequency { get {
	        var returnValue = Module1.MinMeasuredFrequency(this.m_native);
	        GC.KeepAlive(this);
	        return returnValue;
        } }

        /// <summary>
        /// Gets the step between measured frequencies.
        /// </summary>
        public unsafe double MeasuredFrequenciesStep { get {
	        var returnValue = Module1.MeasuredFrequenciesStep(this.m_native);
	        GC.KeepAlive(this);
	        return returnValue;
        } }

        /// <summary>Dispose method called from Dispose() or destructor.</summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            this.ReferenceToDestructorMethod();
        }

        /// <summary>Finalizes and tears down the C++ instance managed by an instance of the
        /// SpectrumAnalysis.SpectrumAnalyzer class.
        /// </summary>
        public void Dispose()
        {
	        this.Dispose(true);
	        GC.SuppressFinalize(this);
	        GC.KeepAlive(this);
        }
    }
}
