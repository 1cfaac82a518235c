/*
 * Extends the signal settings with a window function type and a computation method, stored in a
 * 32-byte native struct that also carries the base settings. The base constructor calls the
 * override of createNative, so m_native already points at the larger struct, and the constructor
 * here only reinterprets it. Release runs through the base Dispose, whose call to cleanUp reaches
 * the override here and frees the full 32 bytes.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using global::SpectrumAnalysis_native;

namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents a settings used by spectrum analyzer.
    /// </summary>
    public partial class SpectrumAnalyzerSettings : SignalAnalyzerSettings
    {
        /// <summary>
        /// Aliases m_native under the derived struct type; cleanUp clears both together.
        /// </summary>
        internal unsafe global::SpectrumAnalysis_native.SpectrumAnalyzerSettings* m_nativeSpectrumSettings;

        public unsafe SpectrumAnalyzerSettings()
        {
            var success = false;
            try
            {
                // m_native was set by the overridden createNative during the base constructor, so
                // this cast views the same block.
                m_nativeSpectrumSettings = (global::SpectrumAnalysis_native.SpectrumAnalyzerSettings*)m_native;
                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Gets or sets type of the window function.
        /// </summary>
        public unsafe WindowFunctionType WindowType
        {
            get
            {
                var result = m_nativeSpectrumSettings->WindowType;
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                m_nativeSpectrumSettings->WindowType = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets method of the spectrum computation.
        /// </summary>
        public unsafe ComputationMethod Method
        {
            get
            {
                var result = m_nativeSpectrumSettings->Method;
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                m_nativeSpectrumSettings->Method = value;
                GC.KeepAlive(this);
            }
        }

        public SpectrumAnalyzerSettings Clone()
        {
            // As in the base Clone, DataLength is set first because its setter may reset the start
            // and the window size; the later assignments overwrite any reset, and the two added
            // settings follow.
            var result = new SpectrumAnalyzerSettings();
            if (DataLength != 0)
            {
                result.DataLength = DataLength;
            }
            result.TimeStep = TimeStep;
            result.WindowSize = WindowSize;
            result.DataStep = DataStep;
            result.DataStart = DataStart;
            result.WindowType = WindowType;
            result.Method = Method;
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                if (GetType() == obj.GetType())
                {
                    var spectrumAnalyzerSettings = (SpectrumAnalyzerSettings)obj;
                    // base.Equals repeats the exact type check and compares the five shared
                    // settings before the two added ones are compared.
                    if (base.Equals(spectrumAnalyzerSettings) &&
                        WindowType == spectrumAnalyzerSettings.WindowType &&
                        Method == spectrumAnalyzerSettings.Method)
                    {
                        return true;
                    }
                    return false;
                }
            }
            GC.KeepAlive(this);
            return false;
        }

        public override int GetHashCode()
        {
            // Mixes the base hash with the two added values, so objects that Equals matches
            // produce equal hashes.
            return Method.GetHashCode() * 7 +
                WindowType.GetHashCode() * 5 +
                base.GetHashCode() * 3 + 11;
        }

        /// <summary>
        /// FreeResources and Free here release nothing. The base Dispose, called in the finally,
        /// runs the base FreeResources or Free, which calls cleanUp and so reaches the override
        /// below.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    FreeResources();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                Free();
            }
            finally
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Runs inside the base constructor, before this class's constructor body. It allocates 32
        /// bytes, constructs the derived native struct in place, and returns it as the base type.
        /// </summary>
        unsafe internal override global::SpectrumAnalysis_native.SignalAnalyzerSettings* createNative()
        {
            var value = (global::SpectrumAnalysis_native.SpectrumAnalyzerSettings*)Module1.@new(32UL);
            var success = false;
            global::SpectrumAnalysis_native.SpectrumAnalyzerSettings* result;
            try
            {
                if (value != null)
                {
                    result = Module1.ConstructSpectrumAnalyzerSettings(value);
                    success = true;
                }
                else
                {
                    result = null;
                    success = true;
                }
            }
            finally
            {
                if (!success)
                {
                    Module1.delete(value, 32UL);
                }
            }
            return (global::SpectrumAnalysis_native.SignalAnalyzerSettings*)result;
        }

        /// <summary>
        /// Frees 32 bytes rather than the base 24, then clears both aliases of the block.
        /// </summary>
        unsafe internal override void cleanUp()
        {
            Module1.delete(m_nativeSpectrumSettings, 32UL);
            m_nativeSpectrumSettings = null;
            m_native = null;
            GC.KeepAlive(this);
        }

        void FreeResources()
        {
            Free();
        }

        void Free()
        {
            return;
        }
    }
}
