/*
 * Declares the value types, enums, delegates and interfaces that the managed wrappers share with
 * native code. Each struct marked NativeCppClass mirrors a native type by its byte count:
 * StructLayout Size fixes how many bytes it occupies, so sizeof and pointer arithmetic over arrays
 * of it step by that count. Most of these structs expose nothing and hold one private field. The
 * rest expose only their leading fields, in native order, which must not be reordered. The public
 * enums and small structs make up the options and results of the correlation, calibration and
 * spectrum APIs.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

/// <summary>
/// Size fixes this block at 116 bytes. The private long field is never read in the struct and only
/// sets the alignment. UnsafeValueType marks the type as holding an unmanaged buffer that can
/// overflow. The blocks that follow use the same pattern with other sizes.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=116), UnsafeValueType]
struct OpaqueBlock116
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 118), UnsafeValueType]
struct OpaqueBlock118
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 198), UnsafeValueType]
struct OpaqueBlock198
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 105), UnsafeValueType]
struct OpaqueBlock105
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 114), UnsafeValueType]
struct OpaqueBlock114
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 35), UnsafeValueType]
struct OpaqueBlock35
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 36), UnsafeValueType]
struct OpaqueBlock36A
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 38), UnsafeValueType]
struct OpaqueBlock38
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 39), UnsafeValueType]
struct OpaqueBlock39
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 40), UnsafeValueType]
struct OpaqueBlock40
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 42), UnsafeValueType]
struct OpaqueBlock42
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 43), UnsafeValueType]
struct OpaqueBlock43
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 44), UnsafeValueType]
struct OpaqueBlock44A
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 46), UnsafeValueType]
struct OpaqueBlock46
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 47), UnsafeValueType]
struct OpaqueBlock47
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=48), UnsafeValueType]
struct OpaqueBlock48
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 54), UnsafeValueType]
struct OpaqueBlock54
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 56), UnsafeValueType]
struct OpaqueBlock56A
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 59), UnsafeValueType]
struct OpaqueBlock59
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 60), UnsafeValueType]
struct OpaqueBlock60
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 62), UnsafeValueType]
struct OpaqueBlock62
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 63), UnsafeValueType]
struct OpaqueBlock63
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 64), UnsafeValueType]
struct OpaqueBlock64
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 65), UnsafeValueType]
struct OpaqueBlock65
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 66), UnsafeValueType]
struct OpaqueBlock66
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 67), UnsafeValueType]
struct OpaqueBlock67
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 68), UnsafeValueType]
struct OpaqueBlock68
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 70), UnsafeValueType]
struct OpaqueBlock70
{
    long storage;
}

/// <summary>
/// From here on the blocks hold an int field, so their alignment follows int. Their sizes, 20, 28,
/// 52, 36, 44, 76, 12 and 84, are all multiples of 4.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 20)]
struct OpaqueBlock20A
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 28)]
struct OpaqueBlock28A
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 52)]
struct OpaqueBlock52A
{
    int storage;
}

/// <summary>
/// OpaqueBlock20B has the same size and layout as OpaqueBlock20A, but the two are distinct types,
/// so pointers to one do not convert to the other without a cast. The same holds for each A/B pair.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 20)]
struct OpaqueBlock20B
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 28)]
struct OpaqueBlock28B
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 36)]
struct OpaqueBlock36B
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 44)]
struct OpaqueBlock44B
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 52)]
struct OpaqueBlock52B
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 76)]
struct OpaqueBlock76
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 12)]
struct OpaqueBlock12
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 84)]
struct OpaqueBlock84
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 64)]
struct EHExceptionRecord
{
    long storage;
}

/// <summary>
/// ICLRRuntimeHost, ICorRuntimeHost and IUnknown are each 8 bytes, the width of one pointer in a
/// 64-bit process.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
struct ICLRRuntimeHost
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
struct ICorRuntimeHost
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
struct IUnknown
{
    long storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
struct _EXCEPTION_POINTERS
{
    long storage;
}

/// <summary>
/// 16 bytes, aligned as int. __s_GUID below has the same layout but is a separate type.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16), UnsafeValueType]
struct _GUID
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
struct _Mbstatet
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16), UnsafeValueType]
struct __s_GUID
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=36), UnsafeValueType]
struct _s__RTTIBaseClassDescriptor
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 20)]
struct _s__RTTIClassHierarchyDescriptor
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=36)]
struct _s__RTTICompleteObjectLocator2
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 28)]
struct _s__ThrowInfo
{
    int storage;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
struct OpaqueBlock8
{
    long storage;
}

namespace CrtImplementationDetails
{
	[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
	struct LanguageSupport
    {
        long storage;
    }
}

namespace SpectrumAnalysis_native
{
    /// <summary>
    /// Base comes first, so an AdvancedNdftAnalyzer pointer points at its NdftAnalyzer at offset 0.
    /// Base (8 bytes) and NumberOfAnalyzedPhases (4) cover 12 of the 40 bytes, and the rest is not
    /// exposed.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size=40)]
	struct AdvancedNdftAnalyzer
    {
        public NdftAnalyzer Base;
        public int NumberOfAnalyzedPhases;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 32)]
    struct FrequencySpectrum
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 24), UnsafeValueType]
    struct FrequencySpectrumElement
    {
        double storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
	struct NdftAnalyzer
    {
        /// <summary>
        /// Byte count of the whole analyzer, which releasing it through this base needs.
        /// </summary>
        public ulong Size;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 40)]
    struct OptionalFrequencySpectrumElement
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 40), UnsafeValueType]
	struct PeriodogramElement
    {
        double storage;
    }

    /// <summary>
    /// TimeStep takes 8 bytes and the three ints 12, which is 20 in all. Size pads this to 24, the
    /// next multiple of the double's 8.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 24)]
	struct SignalAnalyzerSettings
    {
        public double TimeStep;
        public int WindowSize;
        public int DataStep;
        public int DataStart;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 56), UnsafeValueType]
	struct SignalInfo
    {
        double storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
	struct SimpleNdftAnalyzer
    {
        long storage;
    }

    /// <summary>
    /// Settings occupies the first 32 of the 144 bytes. No other field is exposed.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 144), UnsafeValueType]
	struct SpectrumAnalyzer
    {
        public SpectrumAnalyzerSettings Settings;
    }

    /// <summary>
    /// Base (24) + WindowType (4) + Method (4) = 32, exactly the Size, with each enum stored as its
    /// 4-byte int value.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 32)]
	struct SpectrumAnalyzerSettings
    {
        public SignalAnalyzerSettings Base;
        /// <summary>
        /// Holds a WindowFunctionType value. For example, HannWindow is stored as 1.
        /// </summary>
        public SpectrumAnalysis.WindowFunctionType WindowType;
        public SpectrumAnalysis.ComputationMethod Method;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
	struct ValueTimePair
    {
        double storage;
    }
}

namespace SpectrumAnalysis
{
    /// <summary>
    /// SingleSpectrum is 0 and WelchsMethod is 1. A zeroed SpectrumAnalyzerSettings therefore
    /// selects SingleSpectrum with RectangularWindow.
    /// </summary>
    public enum ComputationMethod
    {
        SingleSpectrum,
        WelchsMethod,
    }

    public delegate void Del(double previousValue);

    public delegate void Del2(int previousValue);

    /// <summary>
    /// Members run from RectangularWindow = 0 to FlatTopWindow = 5 in declaration order.
    /// </summary>
    public enum WindowFunctionType
    {
        RectangularWindow,
        HannWindow,
        HammingWindow,
        TukeyWindow,
        BlackmanWindow,
        FlatTopWindow,
    }
}

namespace boost
{
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24)]
    struct bad_optional_access
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 40)]
    struct exception
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 56), UnsafeValueType]
    struct OpaqueBlock56B
    {
        long storage;
    }
}

namespace DigitalImageCorrelation
{
    public static class Core
    {
        /// <summary>
        /// DecompLu and DecompSvd take 0 and 1 implicitly, and DecompCholesky is set to 3. The
        /// value 2 names no member, so casting 2 gives an unnamed value.
        /// </summary>
        public enum InversionMethod
        {
            DecompLu,
            DecompSvd,
            DecompCholesky = 3,
        }
    }

    /// <summary>
    /// Each member is a bit combination. TranslateX is 4 and TranslateY is 32, so Translate is 36.
    /// ScaleXAndTranslateX = 5 adds bit 1, ScaleYAndTranslateY = 48 adds 16, and ScaleAndTranslate
    /// = 53 = 1 + 4 + 16 + 32.
    /// </summary>
    public enum CorrelatedParameters
    {
        TranslateX = 4,
        TranslateY = 32,
        Translate = 36,
        ScaleXAndTranslateX = 5,
        ScaleYAndTranslateY = 48,
        ScaleXAndTranslateAll = 37,
        ScaleYAndTranslateAll = 52,
        ScaleAndTranslate = 53,
        SheerXAndTranslateX = 6,
        SheerYAndTranslateY = 40,
        /// <summary>
        /// 63 sets the six low bits: 1 and 16 (scales), 2 and 8 (shears, from SheerXAndTranslateX =
        /// 6 and SheerYAndTranslateY = 40), and 4 and 32 (translations). FullPerspective = 255 adds
        /// 64 and 128.
        /// </summary>
        FullAffine = 63,
        FullPerspective = 255,
    }

    /// <summary>
    /// No member is 0, so a zeroed field or default(CorrelationInterpolation) holds an unnamed
    /// value. The value 3 also names no member.
    /// </summary>
    public enum CorrelationInterpolation
    {
        Linear = 1,
        Cubic = 2,
        Lanczos = 4,
        BSpline = 5,
    }

    /// <summary>
    /// Disabled is 0, so zeroed options leave the guard at Disabled. The shapes follow in order up
    /// to LargeDiamond = 7.
    /// </summary>
    public enum CorrelationLossGuard
    {
        Disabled,
        OneHorizontal,
        TwoHorizontal,
        OneVertical,
        TwoVertical,
        SmallDiamond,
        Square,
        LargeDiamond,
    }

    public enum CorrelationMethod
    {
        Nssd,
        Znssd,
        ZnssdIrls,
    }

    /// <summary>
    /// Fastest is 0, so the zero value means Fastest, not Normal (2).
    /// </summary>
    public enum CorrelationSpeed
    {
        Fastest,
        Fast,
        Normal,
        Slow,
    }

    public struct Correspondence
    {
        public int SourceIndex;
        public int TargetIndex;
        public double Distance;
    }

    /// <summary>
    /// The default value has StrictGrowDirection false.
    /// </summary>
    public struct CrackDetectorOptions
    {
        public bool StrictGrowDirection;
    }

    public interface IDeformation
    {
        Sobriety.Geometry.Point3<float> MapPoint(Sobriety.Geometry.Point3<float> point);
    }

    /// <summary>
    /// Off is 0 and is the default.
    /// </summary>
    public enum InterCameraMovement
    {
        Off,
        ProjectionOnly,
        Correlation,
    }

    public enum MeshType
    {
        Orthogonal,
        Equilateral,
    }

    public static class PatternAnalyzer
    {
        /// <summary>
        /// Members rise from None = 0 to VeryHigh = 4 in declaration order.
        /// </summary>
        public enum Quality
        {
            None,
            Low,
            Medium,
            High,
            VeryHigh,
        }
    }

    /// <summary>
    /// Values follow declaration order from 0 to 7. For example, BiotStrain is 5 and AlmansiStrain
    /// is 7.
    /// </summary>
    public enum TensorType
    {
        RightCauchyGreenDeformation_C,
        LeftCauchyGreenDeformation_B,
        CauchyFingerDeformation_c,
        LagrangianFiniteStrain_E,
        EulerianAlmansiFiniteStrain_e,
        BiotStrain,
        TrueStrain,
        AlmansiStrain,
    }

    public struct Width
    {
        public Sobriety.Geometry.Point2<double> StartPoint;
        public Sobriety.Geometry.Point2<double> EndPoint;
        public double Distance;
    }

    public enum WidthDetectionMethod
    {
        Edge,
        Correlation,
    }

    namespace PatternFinding
    {
        public interface IPatternFinder
        {
            Sobriety.Geometry.Point2<float>[] Find(Sobriety.Geometry.Matrix<byte> image);
        }

        public enum Orientation
        {
            Vertical,
            Horizontal,
        }
    }

    namespace Calibrations
    {
        /// <summary>
        /// Chessboard = 0 is the default, and Auto is 3. In GridFindingMethod below, Fast is 0.
        /// </summary>
        public enum GridFinderType
        {
            Chessboard,
            MarkedCircleGrid,
            RegularCircleGrid,
            Auto,
        }

        public enum GridFindingMethod
        {
            Fast,
            Accurate,
        }
    }
}

namespace Sobriety.Geometry.Interop.detail
{
    /// <summary>
    /// OpaqueBlock112A to OpaqueBlock112E are five 112-byte types with identical layout. Each is
    /// still a separate type for pointer conversions.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size=112), UnsafeValueType]
    struct OpaqueBlock112A
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 112), UnsafeValueType]
    struct OpaqueBlock112B
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 112), UnsafeValueType]
    struct OpaqueBlock112C
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 112), UnsafeValueType]
    struct OpaqueBlock112D
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 112), UnsafeValueType]
    struct OpaqueBlock112E
    {
        long storage;
    }
}

namespace cv
{
    /// <summary>
    /// A 3x3 camera matrix of doubles, row by row.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 72), UnsafeValueType]
    unsafe struct NativeCameraMatrix
    {
        /// <summary>
        /// Element (row r, column c) is at index r*3 + c. For example, row 1, column 2 is
        /// Elements[5]. The 9 doubles fill all 72 bytes.
        /// </summary>
        public fixed double Elements[9];
    }

    /// <summary>
    /// One row of five radial distortion coefficients.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 40), UnsafeValueType]
    unsafe struct NativeRadialDistortionCoefficients
    {
        /// <summary>
        /// 5 doubles × 8 bytes = 40, the whole Size.
        /// </summary>
        public fixed double Elements[5];
    }
}

namespace dic
{
    /// <summary>
    /// CameraMatrix (72) followed by RadialDistortion (40) fills all 112 bytes.
    /// IntrinsicsDeviations below repeats this layout field for field.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 112)]
    struct IntrinsicCameraInfo
    {
        public cv.NativeCameraMatrix CameraMatrix;
        public cv.NativeRadialDistortionCoefficients RadialDistortion;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 48), UnsafeValueType]
    unsafe struct ExtrinsicCameraInfo
    {
        /// <summary>
        /// Rotation occupies bytes 0 to 23 and Translation bytes 24 to 47, so 6 doubles fill the 48
        /// bytes.
        /// </summary>
        public fixed double Rotation[3];
        public fixed double Translation[3];
    }

    /// <summary>
    /// Intrinsics (112) + Extrinsics (48) = 160, the full Size, with Extrinsics at offset 112.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 160)]
    struct CameraInfo
    {
        public IntrinsicCameraInfo Intrinsics;
        public ExtrinsicCameraInfo Extrinsics;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 112)]
    struct IntrinsicsDeviations
    {
        public cv.NativeCameraMatrix CameraMatrix;
        public cv.NativeRadialDistortionCoefficients RadialDistortion;
    }

    /// <summary>
    /// A double (8) plus an int (4) is 12 bytes, and Size pads this to 16.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
    struct CalibrationProperties
    {
        public double ReprojectionError;
        public int NumberOfTargetPositions;
    }

    /// <summary>
    /// With 8-byte pointers, Cameras (8) + Deviations (8) + Count (8) + Properties (16) = 40, so
    /// Properties starts at offset 24.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 40)]
    unsafe struct CalibrationInfo
    {
        public CameraInfo* Cameras;
        public IntrinsicsDeviations* Deviations;
        public ulong Count;
        public CalibrationProperties Properties;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 112), UnsafeValueType]
    unsafe struct DicImage
    {
        /// <summary>
        /// Rows and Columns sit at offsets 0 and 4, and Data at 8 with 8-byte pointers. The
        /// remaining bytes up to 112 are not exposed.
        /// </summary>
        public int Rows;
        public int Columns;
        public byte* Data;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct DeformationComputationParams
    {
        public double MinDimension;
    }

    /// <summary>
    /// Starts with the affine transform of the deformation: 3 rows of 4 doubles.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 240), UnsafeValueType]
    unsafe struct SurfaceDeformation
    {
        /// <summary>
        /// Element (row r, column c) is Transform[r*4 + c]. For example, row 2, column 3 is
        /// Transform[11]. The 12 doubles cover 96 of the 240 bytes.
        /// </summary>
        public fixed double Transform[12];
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 12)]
    struct WidthDetectorOptions
    {
        public bool UseAnchorPointToGetPerpendicularLocation;
    }

    /// <summary>
    /// Options comes before Image, and together they cover only part of the 168 bytes.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 168), UnsafeValueType]
    struct WidthDetector
    {
        public WidthDetectorOptions Options;
        public DicImage Image;
    }

    /// <summary>
    /// Index (16 bytes) sits at the start of the 24.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 24)]
    struct PointSearcher
    {
        public std.NativeSearchIndex Index;
    }

    /// <summary>
    /// Each dic interface struct here is 8 bytes, the same count the wrapper classes pass to
    /// Module1.delete when they release one.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct ICrackDetector
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct ICrackAnalyzer
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct ICrackEstimator
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct IDeformationRecomputer
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct IScenePointTracker
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct ISequenceCorrelator
    {
        long storage;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct NativeSmoothingFilter
    {
        long storage;
    }
}

namespace std
{
    /// <summary>
    /// Four one-byte fields followed by a float and two ints give 1+1+1+1+4+4+4 = 16, with no
    /// padding. GridSpacing is at offset 4, GridWidth at 8 and GridHeight at 12.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
    struct NativeGridFinderFactory
    {
        public byte Type;
        public byte Method;
        public bool TryHarder;
        public bool Debug;
        public float GridSpacing;
        public int GridWidth;
        public int GridHeight;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
    struct NativeGridFinder
    {
        public NativeGridFinderFactory Factory;
    }

    /// <summary>
    /// Each handle struct is just one 8-byte pointer to the type it names.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    unsafe struct NativeCameraInfoHandle
    {
        public dic.CameraInfo* Target;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    unsafe struct NativeIntrinsicCameraInfoHandle
    {
        public dic.IntrinsicCameraInfo* Target;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    unsafe struct NativeExtrinsicCameraInfoHandle
    {
        public dic.ExtrinsicCameraInfo* Target;
    }

    /// <summary>
    /// The views of one target pose, one per camera that saw it.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    struct NativeTargetView
    {
        public ulong CameraCount;
    }

    /// <summary>
    /// Views (8) + Count (8) = 16. Each NativeTargetView is 8 bytes, so Views[i] is 8*i bytes past
    /// Views. For example, Views[3] is at offset 24.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
    unsafe struct NativeTargetViews
    {
        public NativeTargetView* Views;
        public ulong Count;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 8)]
    unsafe struct NativePointSet
    {
        public dic.PointSearcher* Target;
    }

    /// <summary>
    /// A pointer and a count take 16 bytes, the whole Size.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
    unsafe struct NativeSearchIndex
    {
        public Sobriety.Geometry.Point2<float>* Points;
        public ulong Count;
    }

    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
    unsafe struct NativeOrderedPoints
    {
        public Sobriety.Geometry.Point3<double>?* Points;
        public ulong Count;
    }

    /// <summary>
    /// Elements and Count cover 16 of the 32 bytes, and the rest is not exposed.
    /// </summary>
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 32)]
    unsafe struct ElementVector
    {
        public SpectrumAnalysis_native.FrequencySpectrumElement* Elements;
        public ulong Count;
    }
}
