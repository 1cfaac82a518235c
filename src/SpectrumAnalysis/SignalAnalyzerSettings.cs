using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using global::SpectrumAnalysis_native;

namespace SpectrumAnalysis
{
    public delegate void Del(double value0);
    public delegate void Del2(int value0);

    /// <summary>
    /// Represents a settings used by signal analyzer.
    /// </summary>
    public partial class SignalAnalyzerSettings : System.ComponentModel.Component
    {
        public event Del TimeStepChanged;
        public event Del2 WindowSizeChanged;
        public event Del2 DataStartChanged;

        internal unsafe global::SpectrumAnalysis_native.SignalAnalyzerSettings* m_native;
        internal int m_dataLength;

        public unsafe SignalAnalyzerSettings()
        {
            var flag = false;
            try
            {
                m_native = createNative();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        public SignalAnalyzerSettings Clone()
        {
            var result = new SignalAnalyzerSettings();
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

        protected void raise_TimeStepChanged(double value0)
        {
            var handler = TimeStepChanged;
            if (handler != null)
                handler(value0);
        }

        protected void raise_WindowSizeChanged(int value0)
        {
            var handler = WindowSizeChanged;
            if (handler != null)
                handler(value0);
        }

        protected void raise_DataStartChanged(int value0)
        {
            var handler = DataStartChanged;
            if (handler != null)
                handler(value0);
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
                var result = *(double*)(m_native);
                GC.KeepAlive(this);
                return result;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj != null)
            {
                var type = obj.GetType();
                if (GetType() == type)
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
            var timeStep = TimeStep;
            return DataLength.GetHashCode() * 3 +
                timeStep.GetHashCode() * 5 +
                WindowSize.GetHashCode() * 7 +
                DataStep.GetHashCode() * 11 +
                DataStart.GetHashCode() * 13 + 17;
        }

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

        unsafe internal virtual global::SpectrumAnalysis_native.SignalAnalyzerSettings* createNative()
        {
            var value = (global::SpectrumAnalysis_native.SignalAnalyzerSettings*)NativeModule.@new(24UL);
            var flag = false;
            global::SpectrumAnalysis_native.SignalAnalyzerSettings* result;
            try
            {
                if (value != null)
                {
                    result = NativeModule.ConstructSignalAnalyzerSettings(value);
                    flag = true;
                }
                else
                {
                    result = null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                {
                    NativeModule.delete(value, 24UL);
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

        unsafe internal virtual void cleanUp()
        {
            NativeModule.delete(m_native, 24UL);
            GC.KeepAlive(this);
        }
    }
}
