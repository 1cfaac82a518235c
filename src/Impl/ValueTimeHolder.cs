/*
 * Holds one shared, default-initialized ValueTimePair in a static field.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace Impl
{
    internal struct ValueTimeHolder
    {
        public static SpectrumAnalysis.ValueTimePair DefaultValueTime;
    }
}
