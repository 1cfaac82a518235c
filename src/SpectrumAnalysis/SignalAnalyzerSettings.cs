/*
 * Holds signal analysis settings in a 24-byte native struct. Time step, window size, data step and
 * data start are read and written there directly, while data length is kept in managed memory.
 * Assigning a different time step, window size or data start raises the matching event with the
 * previous value. The constructor calls the virtual createNative and release goes through the
 * virtual cleanUp, so a derived class can swap in a larger native struct; Component disposal runs
 * after the native release.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using global::SpectrumAnalysis_native;

namespace SpectrumAnalysis
{
    /// <summary>
    /// Represents a settings used by signal analyzer.
    /// </summary>
    public partial class SignalAnalyzerSettings : System.ComponentModel.Component
    {
        /// <summary>
        /// Each event receives the value held before the change. Handlers run after the native
        /// field is written, so reading the property inside a handler gives the new value.
        /// </summary>
        public event Del TimeStepChanged;
        public event Del2 WindowSizeChanged;
        public event Del2 DataStartChanged;

        /// <summary>
        /// Shared with derived classes, which may point it at a larger native struct.
        /// </summary>
        internal unsafe global::SpectrumAnalysis_native.SignalAnalyzerSettings* m_native;
        /// <summary>
        /// Managed only, so the native code does not see it.
        /// </summary>
        internal int m_dataLength;

        /// <summary>
        /// Because createNative is virtual, a derived override runs here, before the derived
        /// constructor body. If it throws, the Component is disposed before the exception leaves.
        /// </summary>
        public unsafe SignalAnalyzerSettings()
        {
            var success = false;
            try
            {
                m_native = createNative();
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

        public SignalAnalyzerSettings Clone()
        {
            var result = new SignalAnalyzerSettings();
            // DataLength is copied first because its setter can reset DataStart and WindowSize;
            // the later assignments then overwrite those with this object's values. A zero length
            // is not copied.
            if (DataLength != 0)
            {
                result.DataLength = DataLength;
            }
            result.TimeStep = TimeStep;
            result.WindowSize = WindowSize;
            result.DataStep = DataStep;
            result.DataStart = DataStart;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The handler is read into a local so that an unsubscribe between the null test and the
        /// call cannot leave a null to invoke.
        /// </summary>
        protected void raise_TimeStepChanged(double previousValue)
        {
            var handler = TimeStepChanged;
            if (handler != null)
                handler(previousValue);
        }

        protected void raise_WindowSizeChanged(int previousValue)
        {
            var handler = WindowSizeChanged;
            if (handler != null)
                handler(previousValue);
        }

        protected void raise_DataStartChanged(int previousValue)
        {
            var handler = DataStartChanged;
            if (handler != null)
                handler(previousValue);
        }

        /// <summary>
        /// Gets or sets length of data.
        /// </summary>
        /// <exception cref="Exception"></exception>
        public int DataLength
        {
            get
            {
                return m_dataLength;
            }

            set
            {
                if (value < 0)
                {
                    throw new Exception("val >= 0");
                }
                m_dataLength = value;
                // A window that no longer fits resets the start to 0 and the window to the largest
                // even size within the length. With DataStart 2, WindowSize 8 and a new length 7,
                // the test 7 < 10 holds, so DataStart becomes 0 and WindowSize becomes 7 & -2 = 6,
                // raising both change events.
                if (value < DataStart + WindowSize)
                {
                    DataStart = 0;
                    WindowSize = value & -2;
                }
            }
        }

        public unsafe double TimeStep
        {
            get
            {
                var result = m_native->TimeStep;
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                // Only a differing value is written and announced. A NaN never equals itself, so
                // each NaN assignment writes and raises the event.
                var previousValue = TimeStep;
                if (value != previousValue)
                {
                    m_native->TimeStep = value;
                    raise_TimeStepChanged(previousValue);
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets number of samples in the analysed window.
        /// </summary>
        public unsafe int WindowSize
        {
            get
            {
                var result = m_native->WindowSize;
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                var previousValue = WindowSize;
                if (value != previousValue)
                {
                    m_native->WindowSize = value;
                    raise_WindowSizeChanged(previousValue);
                }
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets step between analysed samples.
        /// </summary>
        public unsafe int DataStep
        {
            get
            {
                var result = m_native->DataStep;
                GC.KeepAlive(this);
                return result;
            }

            // Unlike the other native settings, DataStep raises no change event.
            set
            {
                m_native->DataStep = value;
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Gets or sets index of the first analysed sample.
        /// </summary>
        public unsafe int DataStart
        {
            get
            {
                var result = m_native->DataStart;
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                var previousValue = DataStart;
                if (value != previousValue)
                {
                    m_native->DataStart = value;
                    raise_DataStartChanged(previousValue);
                }
                GC.KeepAlive(this);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                // Types must match exactly, so a base settings object never equals a derived one;
                // TimeStep is compared with ==.
                if (GetType() == obj.GetType())
                {
                    var signalAnalyzerSettings = (SignalAnalyzerSettings)obj;
                    if (DataLength == signalAnalyzerSettings.DataLength &&
                        TimeStep == signalAnalyzerSettings.TimeStep &&
                        WindowSize == signalAnalyzerSettings.WindowSize &&
                        DataStep == signalAnalyzerSettings.DataStep &&
                        DataStart == signalAnalyzerSettings.DataStart)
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
            // Combines the same five values that Equals compares, weighted by distinct primes, so
            // equal objects hash alike.
            return DataLength.GetHashCode() * 3 +
                TimeStep.GetHashCode() * 5 +
                WindowSize.GetHashCode() * 7 +
                DataStep.GetHashCode() * 11 +
                DataStart.GetHashCode() * 13 + 17;
        }

        /// <summary>
        /// Both paths free the native block through cleanUp, and the finally lets Component.Dispose
        /// run even if that release throws; the return in the disposing path still runs its
        /// finally.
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
        /// Allocates 24 bytes and constructs the native settings in place, and the finally returns
        /// the block if construction throws. A null allocation yields a null result without
        /// constructing anything.
        /// </summary>
        unsafe internal virtual global::SpectrumAnalysis_native.SignalAnalyzerSettings* createNative()
        {
            var value = (global::SpectrumAnalysis_native.SignalAnalyzerSettings*)Module1.@new(24UL);
            var success = false;
            global::SpectrumAnalysis_native.SignalAnalyzerSettings* result;
            try
            {
                if (value != null)
                {
                    result = Module1.ConstructSignalAnalyzerSettings(value);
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
                    Module1.delete(value, 24UL);
                }
            }
            GC.KeepAlive(this);
            return result;
        }

        void FreeResources()
        {
            Free();
        }

        void Free()
        {
            cleanUp();
        }

        /// <summary>
        /// Virtual so that a derived class that replaced the native block can free it with its own
        /// size; m_native is cleared afterwards.
        /// </summary>
        unsafe internal virtual void cleanUp()
        {
            Module1.delete(m_native, 24UL);
            m_native = null;
            GC.KeepAlive(this);
        }
    }
}
