/*
 * Wraps native calibration data in managed types. GridFinder owns its native instance outright.
 * The camera matrix, radial distortion and deviation classes copy plain numbers into readonly
 * fields when they are built. CameraInfo, IntrinsicCameraInfo and ExtrinsicCameraInfo each keep a
 * wrapper object that holds the native pointer and throws ObjectDisposedException once that
 * pointer has been freed. CalibrationInfo ties these together by building one CameraInfo and one
 * IntrinsicsDeviations per camera index from a native result. Every release path frees and then
 * clears the stored pointer, so a later GetNative call throws instead of reading freed memory.
 */
using System;
using System.Collections.Generic;
using dic;
using Sobriety.Geometry;
using System.Reflection;


namespace DigitalImageCorrelation
{
	public static class DigitalImageCorrelation
	{
		/// <summary>
		/// Returns the version of this assembly.
		/// </summary>
		/// <returns> The version of this assembly.</returns>
		public static Version GetVersion ()
		{
			// GetExecutingAssembly is the assembly that holds this code, so callers get the
			// wrapper's own version, whichever assembly they run from.
			return Assembly.GetExecutingAssembly ().GetName ().Version;
		}
	}
}

namespace DigitalImageCorrelation.Calibrations
{
	/// <summary>
	/// Holds the image points and object points of a grid.
	/// </summary>
	public class Grid
	{
		/// <summary>
		/// This is the backing store for ImagePoints. Both setters keep the caller's list reference
		/// with no copy, no null check and no comparison of its length with ObjectPoints, so later
		/// edits to that list show through this Grid.
		/// </summary>
		private IList<Point2<float>> m_cameraPoints;
		private IList<Point3<float>> m_objectPoints;

		/// <summary>
		/// Gets or sets the camera points.
		/// </summary>
		/// <value> The camera points.</value>
		public IList<Point2<float>> ImagePoints {
			get { return m_cameraPoints; }
			set { m_cameraPoints = value; }
		}
		/// <summary>
		/// Gets or sets the object points.
		/// </summary>
		/// <value> The object points.</value>
		public IList<Point3<float>> ObjectPoints {
			get { return m_objectPoints; }
			set { m_objectPoints = value; }
		}
	}

	/// <summary>
	/// Class to detect grids in an image
	/// </summary>
	public partial class GridFinder : IDisposable
	{
		/// <summary>
		/// Set only by nDestruct, that is, when Dispose() released a live native instance. The
		/// public setter only overwrites the flag and releases nothing.
		/// </summary>
		private bool m_destroyCalled;
		/// <summary>
		/// NativeFinalize sets this on every run, even when there was no native instance left to
		/// free.
		/// </summary>
		private bool m_finalized;
		/// <summary>
		/// The owned native instance. It is null if construction produced nothing and after
		/// NativeFinalize, and GetNative reports both cases as ObjectDisposedException.
		/// </summary>
		private unsafe std.NativeGridFinder* m_native;

		/// <summary>
		/// Initializes a new instance of the <see cref="GridFinder"/> class.
		/// </summary>
		private unsafe GridFinder (std.NativeGridFinderFactory* native)
		{
			// Raw storage is allocated first and the native object is then constructed in it. If
			// construction throws, that memory belongs to no one, so the finally block must return
			// it with the same byte count.
			std.NativeGridFinder* memory = (std.NativeGridFinder*)Module1.@new (16ul);
			bool constructed = false;
			std.NativeGridFinder* created;
			try
			{
				// A null allocation gives a null m_native instead of an exception, so the failure
				// only shows later, when GetNative throws ObjectDisposedException.
				if (memory != null)
					created = Module1.ConstructNativeGridFinder (memory, Module1.MoveGridFinderFactory (native));
				else
					created = null;
				// Reached only if the construction call returned. The flag tells the finally block
				// whether ownership passed to created or whether the raw memory must be freed.
				constructed = true;
			}
			finally
			{
				if (!constructed)
					Module1.@delete (memory, 16ul);
			}
			m_native = created;
			// Keeps this object reachable until the native pointer has been stored.
			GC.KeepAlive (this);
		}

		/// <summary>
		/// Constructs an instance of the <see cref="GridFinder"/> wrapper class that wraps an unmanaged pointer to
		/// a native C++ instance.
		/// </summary>
		/// <param name="instance">The unmanaged pointer to a native C++ instance.</param>
		internal unsafe GridFinder (std.NativeGridFinder* instance)
		{
			
			// The wrapper takes ownership of instance, because NativeFinalize later destructs and
			// deletes it. The caller must not free it or hand it to a second wrapper.
			if (instance == null)
				throw new ArgumentNullException ("instance");
			
			m_native = instance;
		}

		/// <summary>
		/// Returns the underlying unmanaged pointer to a native C++ instance.
		/// </summary>
		/// <returns>The underlying unmanaged pointer to a native C++ instance.</returns>
		internal unsafe std.NativeGridFinder* GetNative ()
		{
			// A null pointer means either that disposal ran or that construction produced nothing;
			// both cases are reported as disposed.
			std.NativeGridFinder* result = m_native;
			if (result == null)
				throw new ObjectDisposedException ("GridFinder");
			return result;
		}

		private unsafe void nDestruct ()
		{
			// Only the first Dispose() on a live instance marks IsDisposed. Later calls find
			// m_native null and change nothing.
			if (m_native != null)
			{
				this.NativeFinalize ();
				m_destroyCalled = true;
			}
		}

		/// <summary>
		/// True if native finalizer has been called (meaning destructor was called).
		/// </summary>
		/// <returns>True if native finalizer has been called (meaning destructor was called).</returns>
		public bool IsDisposed {
			// U1 marshals the bool as a single byte at the native boundary; it does not change how
			// managed callers see the value.
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return m_destroyCalled;
			}
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
				m_destroyCalled = value;
			}
		}

		/// <summary>
		/// True if object has been finalized by GC or Dispose method.
		/// </summary>
		/// <returns>True if object has been finalized by GC or Dispose method.</returns>
		public bool IsFinilized {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return m_finalized;
			}
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
				m_finalized = value;
			}
		}

		private unsafe void NativeFinalize ()
		{
			if (m_native != null)
			{
				// The object is destructed first and its raw storage freed second, with the byte
				// count the private constructor allocated. This mirrors the
				// allocate-then-construct order.
				Module1.DestructNativeGridFinder (m_native);
				Module1.@delete (m_native, 16ul);
			}
			// Clearing the pointer makes any later call skip the release, so calling this twice
			// never frees twice.
			m_native = null;
			m_finalized = true;
		}

		/// <summary>
		/// Factory method for constructing a <see cref="GridFinder"/> instance.
		/// </summary>
		/// <param name="type">The grid type to use for grid finding.</param>
		/// <param name="method">The method to use for grid finding.</param>
		/// <param name="gridSpacing">The grid spacing of e.g. the printed checkerboard grid.</param>
		/// <param name="gridSize">Size of the grid to display.</param>
		/// <param name="tryHarder">If true a longer computation is executed to make gridfinding more reliable.</param>
		public static GridFinder Create (GridFinderType type, GridFindingMethod method, float gridSpacing, Size2<int> gridSize, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool tryHarder)
		{
			// Forwards to the six-argument overload with its last argument fixed to false.
			return GridFinder.Create(type, method, gridSpacing, gridSize, tryHarder, false);
		}

		/// <summary>
		/// Factory method for constructing a <see cref="GridFinder"/> instance.
		/// </summary>
		/// <param name="type">The grid type to use for grid finding.</param>
		/// <param name="method">The method to use for grid finding.</param>
		/// <param name="gridSpacing">The grid spacing of e.g. the printed checkerboard grid.</param>
		/// <param name="gridSize">Size of the grid to display.</param>
		/// <param name="tryHarder">If true a longer computation is executed to make gridfinding more reliable.</param>
		/// <param name="debug">Passed on to the native grid finder factory; the five-argument overload passes false.</param>
		internal static unsafe GridFinder Create (GridFinderType type, GridFindingMethod method, float gridSpacing, Size2<int> gridSize, bool tryHarder, bool debug)
		{
			std.NativeGridFinderFactory factory;
			factory.Type = (byte)type;
			factory.Method = (byte)method;
			factory.TryHarder = tryHarder;
			factory.Debug = debug;
			factory.GridSpacing = gridSpacing;
			factory.GridWidth = gridSize.Width;
			factory.GridHeight = gridSize.Height;
			return new GridFinder (&factory);
		}

		/// <summary>
		/// Releases the wrapped native instance.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual void Dispose ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// true comes from Dispose() and goes through nDestruct, so IsDisposed is recorded.
			// false frees through NativeFinalize without setting that flag.
			if (disposing)
			{
				this.nDestruct ();
			}
			else
			{
				this.NativeFinalize ();
			}
		}

		/// <summary>
		/// Releases the wrapped native instance and suppresses finalization.
		/// </summary>
		/// <remarks>
		/// For more details, please refer to the respective C++ documentation.
		/// </remarks>
		public void Dispose ()
		{
			// Suppressing finalization after the release keeps the finalization path from running
			// again for an object that is already released.
			this.Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);
		}
	}
}

namespace DigitalImageCorrelation.Calibrations
{
	/// <summary>
	/// Class that represents the camera matrix.
	/// </summary>
	public class CameraMatrix
	{

		/// <summary>
		/// The focal length in x-direction.
		/// </summary>
		public readonly double FocalLengthX;

		/// <summary>
		/// The focal length in y-direction.
		/// </summary>
		public readonly double FocalLengthY;

		/// <summary>
		/// The x-position of the center of projection.
		/// </summary>
		public readonly double CenterX;

		/// <summary>
		/// The y-position of the center of projection.
		/// </summary>
		public readonly double CenterY;

		internal unsafe CameraMatrix (cv.NativeCameraMatrix* matrix)
		{
			// The diagonal entries (0,0) and (1,1) are read as focal lengths and the third-column
			// entries (0,2) and (1,2) as the principal point; no other entry is copied. Example:
			// native rows [800 0 320; 0 805 240; 0 0 1] give FocalLengthX 800, FocalLengthY 805,
			// CenterX 320 and CenterY 240.
			FocalLengthX = *Module1.CameraMatrixElement (matrix, 0, 0);
			FocalLengthY = *Module1.CameraMatrixElement (matrix, 1, 1);
			CenterX = *Module1.CameraMatrixElement (matrix, 0, 2);
			CenterY = *Module1.CameraMatrixElement (matrix, 1, 2);
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="CameraMatrix"/> class from the given values.
		/// </summary>
		/// <param name="focalX">The focal x.</param>
		/// <param name="focalY">The focal y.</param>
		/// <param name="centerX">The center x.</param>
		/// <param name="centerY">The center y.</param>
		public CameraMatrix (double focalX, double focalY, double centerX, double centerY)
		{
			this.FocalLengthX = focalX;
			this.FocalLengthY = focalY;
			this.CenterX = centerX;
			this.CenterY = centerY;
		}


		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <param name="linePrefix">An optinal prefix for every line of the string.</param>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public string ToString (string linePrefix)
		{
			// Values are formatted with two decimals in the current culture, and linePrefix is
			// argument {4} so it can start both lines. Example: prefix "  ", focal lengths
			// 1234.567 and 1230 and centre 640, 480 give "  Focal length:    1234.57 \t1230.00\n
			// Principal point: 640.00 \t480.00\n".
			string result = string.Format ("{4}Focal length:    {0} \t{1}\n{4}Principal point: {2} \t{3}\n", this.FocalLengthX.ToString ("F2"), this.FocalLengthY.ToString ("F2"), this.CenterX.ToString ("F2"), this.CenterY.ToString ("F2"), linePrefix);
			GC.KeepAlive (this);
			return result;
		}



		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString ()
		{
			// An empty prefix gives the same two lines with no indentation.
			return ToString ("");
		}
	}

	/// <summary>
	/// Class that represents deviation of the camera matrix calculated in a calibration run.
	/// </summary>
	public class CameraMatrixDeviations
	{

		/// <summary>
		/// The standard deviation of the focal length in x-direction.
		/// </summary>
		public readonly double FocalLengthX;

		/// <summary>
		/// The standard deviation of the focal length in y-direction.
		/// </summary>
		public readonly double FocalLengthY;

		/// <summary>
		/// The standard deviation of the x-position of the center of projection.
		/// </summary>
		public readonly double CenterX;

		/// <summary>
		/// The standard deviation of the y-position of the center of projection.
		/// </summary>
		public readonly double CenterY;

		/// <summary>
		/// Reads the same four positions as CameraMatrix, so the native deviations must be laid out
		/// like the camera matrix itself.
		/// </summary>
		internal unsafe CameraMatrixDeviations (cv.NativeCameraMatrix* matrix)
		{
			FocalLengthX = *Module1.CameraMatrixElement (matrix, 0, 0);
			FocalLengthY = *Module1.CameraMatrixElement (matrix, 1, 1);
			CenterX = *Module1.CameraMatrixElement (matrix, 0, 2);
			CenterY = *Module1.CameraMatrixElement (matrix, 1, 2);
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="CameraMatrixDeviations"/> class from the given values.
		/// </summary>
		/// <param name="focalX">The focal x.</param>
		/// <param name="focalY">The focal y.</param>
		/// <param name="centerX">The center x.</param>
		/// <param name="centerY">The center y.</param>
		public CameraMatrixDeviations (double focalX, double focalY, double centerX, double centerY)
		{
			this.FocalLengthX = focalX;
			this.FocalLengthY = focalY;
			this.CenterX = centerX;
			this.CenterY = centerY;
		}
	}

	/// <summary>
	/// Class that represents radial distortions.
	/// </summary>
	public class RadialDistortionCoefficients
	{

		/// <summary>
		/// The radial distortion coefficient in primary radial distortion.
		/// </summary>
		public readonly double K1;

		/// <summary>
		/// The radial distortion coefficient in secondary radial distortion.
		/// </summary>
		public readonly double K2;

		/// <summary>
		/// The radial distortion coefficient in tertiary radial distortion.
		/// </summary>
		public readonly double K3;

		internal unsafe RadialDistortionCoefficients (cv.NativeRadialDistortionCoefficients* matrix)
		{
			// Reads row 0, columns 0, 1 and 4, skipping columns 2 and 3, so the native row needs
			// at least five entries. Example: a native row [-0.2, 0.05, 0.001, 0.002, 0.01] gives
			// K1 -0.2, K2 0.05 and K3 0.01.
			K1 = *Module1.RadialDistortionElement (matrix, 0, 0);
			K2 = *Module1.RadialDistortionElement (matrix, 0, 1);
			K3 = *Module1.RadialDistortionElement (matrix, 0, 4);
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="RadialDistortionCoefficients"/> class from the given values.
		/// </summary>
		/// <param name="k1">The k1.</param>
		/// <param name="k2">The k2.</param>
		/// <param name="k3">The k3.</param>
		public RadialDistortionCoefficients (double k1, double k2, double k3)
		{
			this.K1 = k1;
			this.K2 = k2;
			this.K3 = k3;
		}


		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <param name="linePrefix">An optinal prefix for every line of the string.</param>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public string ToString (string linePrefix)
		{
			// Uses four decimals on a single line with no trailing newline, unlike CameraMatrix.
			// For example, K1 = -0.123456 prints as -0.1235.
			string result = string.Format ("{3}Radial distortions:   {0} \t{1} \t{2}", this.K1.ToString ("F4"), this.K2.ToString ("F4"), this.K3.ToString ("F4"), linePrefix);
			GC.KeepAlive (this);
			return result;
		}



		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString ()
		{
			return ToString ("");
		}
	}

	public class RadialDistortionCoefficientDeviations
	{

		/// <summary>
		/// The standard deviation of the radial distortion coefficient in primary radial distortion.
		/// </summary>
		public readonly double K1;

		/// <summary>
		/// The standard deviation of the radial distortion coefficient in secondary radial distortion.
		/// </summary>
		public readonly double K2;

		/// <summary>
		/// The standard deviation of the radial distortion coefficient in tertiary radial distortion.
		/// </summary>
		public readonly double K3;

		internal unsafe RadialDistortionCoefficientDeviations (cv.NativeRadialDistortionCoefficients* matrix)
		{
			// Uses the same column positions 0, 1 and 4 as RadialDistortionCoefficients, so each
			// deviation lines up with its coefficient.
			K1 = *Module1.RadialDistortionElement (matrix, 0, 0);
			K2 = *Module1.RadialDistortionElement (matrix, 0, 1);
			K3 = *Module1.RadialDistortionElement (matrix, 0, 4);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RadialDistortionCoefficientDeviations"/> class from the given values.
		/// </summary>
		/// <param name="k1">The k1.</param>
		/// <param name="k2">The k2.</param>
		/// <param name="k3">The k3.</param>
		public RadialDistortionCoefficientDeviations (double k1, double k2, double k3)
		{
			this.K1 = k1;
			this.K2 = k2;
			this.K3 = k3;
		}
	}

	/// <summary>
	/// A class that keeps information about all intrinsic camera settings of a calibrated camera including
	/// the <see cref="CameraMatrix"/>, the <see cref="RadialDistortionCoefficients"/> aswell as the tangential distortions.
	/// </summary>
	public class IntrinsicCameraInfo
	{
		/// <summary>
		/// Holds the native pointer. GetNative throws ObjectDisposedException once this wrapper has
		/// freed it.
		/// </summary>
		private IntrinsicCameraInfoWrapper m_wrapper;

		internal unsafe IntrinsicCameraInfo (dic.IntrinsicCameraInfo* native)
		{
			// Module1 builds the wrapper from the native pointer; this object only keeps that
			// wrapper.
			m_wrapper = Module1.CreateIntrinsicCameraInfoWrapper (native);
			GC.KeepAlive (this);
		}

		internal unsafe dic.IntrinsicCameraInfo* GetNative ()
		{
			dic.IntrinsicCameraInfo* result = m_wrapper.GetNative ();
			GC.KeepAlive (this);
			return result;
		}
	}
}

namespace DigitalImageCorrelation
{
	internal class IntrinsicCameraInfoWrapper : IDisposable
	{
		private unsafe dic.IntrinsicCameraInfo* m_native;
		public unsafe IntrinsicCameraInfoWrapper (std.NativeIntrinsicCameraInfoHandle* nativePtr)
		{
			// A zero handle is rejected with an ArgumentNullException that names no parameter.
			if (Module1.IntrinsicHandleEquals (nativePtr, 0L))
				throw new ArgumentNullException ();
			// Only the handle's target pointer is kept, not the handle itself.
			m_native = Module1.GetIntrinsicHandleTarget (nativePtr);
			GC.KeepAlive (this);
		}

		public unsafe dic.IntrinsicCameraInfo* GetNative ()
		{
			dic.IntrinsicCameraInfo* nptr = m_native;
			if (nptr == null)
				throw new ObjectDisposedException("Wrapped native instance was already deleted.");
			return nptr;
		}

		private unsafe void NativeFinalize ()
		{
			if (m_native != null)
			{
				// Frees the storage with this type's fixed byte count; the pointer is cleared
				// afterwards, so a repeated call frees nothing.
				Module1.@delete (m_native, 112ul);
			}
			m_native = null;
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual unsafe void Dispose ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// Both branches end in NativeFinalize. The null check on the true branch only skips a
			// call that would do nothing anyway.
			if (disposing)
			{
				if (m_native != null)
				{
					this.NativeFinalize ();
				}
			}
			else
			{
				this.NativeFinalize ();
			}
		}
		public void Dispose ()
		{
			// After the first call m_native is null, so later Dispose calls do nothing and
			// GetNative throws.
			this.Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);
		}
	}
}

namespace DigitalImageCorrelation.Calibrations
{
	/// <summary>
	/// A class that keeps information about the extrinsic settings of a calibrated camera.
	/// </summary>
	public class ExtrinsicCameraInfo
	{
		/// <summary>
		/// Only this wrapper references the native extrinsic data, and this class exposes no member
		/// that reads it.
		/// </summary>
		private ExtrinsicCameraInfoWrapper m_wrapper;

		internal unsafe ExtrinsicCameraInfo (dic.ExtrinsicCameraInfo* native)
		{
			m_wrapper = Module1.CreateExtrinsicCameraInfoWrapper (native);
			GC.KeepAlive (this);
		}
	}
}

namespace DigitalImageCorrelation
{
	internal class ExtrinsicCameraInfoWrapper : IDisposable
	{
		private unsafe dic.ExtrinsicCameraInfo* m_native;
		public unsafe ExtrinsicCameraInfoWrapper (std.NativeExtrinsicCameraInfoHandle* nativePtr)
		{
			// A zero handle is rejected, and only the handle's target pointer is stored.
			if (Module1.ExtrinsicHandleEquals (nativePtr, 0L))
				throw new ArgumentNullException ();
			m_native = Module1.GetExtrinsicHandleTarget (nativePtr);
			GC.KeepAlive (this);
		}

		public unsafe dic.ExtrinsicCameraInfo* GetNative ()
		{
			dic.ExtrinsicCameraInfo* nptr = m_native;
			if (nptr == null)
				throw new ObjectDisposedException("Wrapped native instance was already deleted.");
			return nptr;
		}

		private unsafe void NativeFinalize ()
		{
			if (m_native != null)
			{
				// Same release pattern as IntrinsicCameraInfoWrapper, with this type's own byte
				// count.
				Module1.@delete (m_native, 48ul);
			}
			m_native = null;
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual unsafe void Dispose ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (m_native != null)
				{
					this.NativeFinalize ();
				}
			}
			else
			{
				this.NativeFinalize ();
			}
		}
		public void Dispose ()
		{
			this.Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);
		}
	}
}

namespace DigitalImageCorrelation.Calibrations
{
	/// <summary>
	/// Class fr storing camera info
	/// </summary>
	public class CameraInfo
	{
		/// <summary>
		/// Every accessor goes through the wrapper's GetNative, which throws once the wrapper has
		/// freed its pointer.
		/// </summary>
		private CameraInfoWrapper m_wrapper;

		/// <summary>
		/// Gets the intrinsic camera parameters.
		/// </summary>
		/// <returns></returns>
		public unsafe IntrinsicCameraInfo GetIntrinsics ()
		{
			// GetNative runs before any intrinsics are read, so a disposed wrapper throws before
			// native memory is touched. Each call builds a new IntrinsicCameraInfo with its own
			// wrapper.
			dic.CameraInfo* self = m_wrapper.GetNative ();
			GC.KeepAlive (this);
			IntrinsicCameraInfo result = new IntrinsicCameraInfo (Module1.CameraInfoIntrinsics (self));
			GC.KeepAlive (this);
			return result;
		}

		/// <summary>
		/// Gets the extrinsic camera parameters.
		/// </summary>
		/// <returns></returns>
		public unsafe ExtrinsicCameraInfo GetExtrinsics ()
		{
			// Follows the same order as GetIntrinsics: check the wrapper, read the extrinsics,
			// then wrap them in a new ExtrinsicCameraInfo on each call.
			dic.CameraInfo* self = m_wrapper.GetNative ();
			GC.KeepAlive (this);
			ExtrinsicCameraInfo result = new ExtrinsicCameraInfo (Module1.CameraInfoExtrinsics (self));
			GC.KeepAlive (this);
			return result;
		}

		internal unsafe CameraInfo (dic.CameraInfo* cameraInfo)
		{
			m_wrapper = Module1.CreateCameraInfoWrapper (Module1.ShareCameraInfo (cameraInfo));
			GC.KeepAlive (this);
		}

		internal unsafe CameraInfo (dic.CameraInfo cameraInfo)
		{
			m_wrapper = Module1.CreateCameraInfoWrapperFromPointer (&cameraInfo);
			GC.KeepAlive (this);
		}

		internal unsafe dic.CameraInfo* GetNative ()
		{
			dic.CameraInfo* result = m_wrapper.GetNative ();
			GC.KeepAlive (this);
			return result;
		}
	}
}

namespace DigitalImageCorrelation
{
	internal class CameraInfoWrapper : IDisposable
	{
		private unsafe dic.CameraInfo* m_native;
		public unsafe CameraInfoWrapper (std.NativeCameraInfoHandle* nativePtr)
		{
			if (Module1.CameraInfoHandleEquals (nativePtr, 0L))
				throw new ArgumentNullException ();
			m_native = Module1.GetCameraInfoHandleTarget (nativePtr);
			GC.KeepAlive (this);
		}

		public unsafe dic.CameraInfo* GetNative ()
		{
			dic.CameraInfo* nptr = m_native;
			if (nptr == null)
				throw new ObjectDisposedException("Wrapped native instance was already deleted.");
			return nptr;
		}

		private unsafe void NativeFinalize ()
		{
			if (m_native != null)
			{
				// Same release pattern as the other wrappers, with this type's byte count; after
				// it the stored pointer is null.
				Module1.@delete (m_native, 160ul);
			}
			m_native = null;
		}

		[global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual unsafe void Dispose ([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (m_native != null)
				{
					this.NativeFinalize ();
				}
			}
			else
			{
				this.NativeFinalize ();
			}
		}
		public void Dispose ()
		{
			this.Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);
		}
	}
}

namespace DigitalImageCorrelation.Calibrations
{
	/// <summary>
	/// Class that keeps information of all intrinsic deviations of a camera
	/// after a calibration run.
	/// </summary>
	public class IntrinsicsDeviations
	{
		/// <summary>
		/// Standard deviations of the <see cref="CameraMatrix"/> from the calibration run.
		/// </summary>
		public readonly CameraMatrixDeviations CameraMatrixDeviations;

		/// <summary>
		/// Standard deviations of the <see cref="RadialDistortionCoefficients"/> from the calibration run.
		/// </summary>
		public readonly RadialDistortionCoefficientDeviations RadialDistortionCoefficientDeviations;

		/// <summary>
		/// Both deviation objects are built from the native record here. Afterwards they hold plain
		/// numbers, and no native pointer is kept.
		/// </summary>
		internal unsafe IntrinsicsDeviations (dic.IntrinsicsDeviations* deviations)
		{
			this.CameraMatrixDeviations = new CameraMatrixDeviations (Module1.DeviationsCameraMatrix (deviations));
			this.RadialDistortionCoefficientDeviations = new RadialDistortionCoefficientDeviations (Module1.DeviationsRadialDistortionCoefficients (deviations));
			GC.KeepAlive (this);
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="IntrinsicsDeviations"/> class.
		/// </summary>
		/// <param name="cameraMatrixDeviations"> The <see cref="DigitalImageCorrelation.Calibrations.CameraMatrixDeviations"/> to set.</param>
		/// <param name="radialDistortionCoefficientDeviations"> The <see cref="RadialDistortionCoefficientDeviations"/> to set.</param>
		public IntrinsicsDeviations (CameraMatrixDeviations cameraMatrixDeviations, RadialDistortionCoefficientDeviations radialDistortionCoefficientDeviations)
		{
			
			// Both parts are required. They are stored by reference, and their fields are
			// readonly, so the stored values cannot change afterwards.
			if (cameraMatrixDeviations == null)
				throw new ArgumentNullException ("cameraMatrixDeviations");
			
			if (radialDistortionCoefficientDeviations == null)
				throw new ArgumentNullException ("radialDistortionCoefficientDeviations");
			this.CameraMatrixDeviations = cameraMatrixDeviations;
			this.RadialDistortionCoefficientDeviations = radialDistortionCoefficientDeviations;
		}

	}

	/// <summary>
	/// Class that keeps information about calibration properties.
	/// </summary>
	public class CalibrationProperties
	{
		/// <summary>
		/// The number of used target positions.
		/// </summary>
		public readonly int NumberOfTargetPositions;

		/// <summary>
		/// The reprojection error.
		/// </summary>
		/// <remarks>
		/// The reprojection error in pixels.
		/// </remarks>
		public readonly double ReprojectionError;

		internal unsafe CalibrationProperties (dic.CalibrationProperties* properties)
		{
			NumberOfTargetPositions = properties->NumberOfTargetPositions;
			ReprojectionError = properties->ReprojectionError;
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <param name="linePrefix">An optional prefix for every line of the string.</param>
		/// <returns> A <see cref="System.String" /> that represents this instance.</returns>
		public string ToString (string linePrefix)
		{
			// "{0:0.00}" rounds the error to two decimals, the position count prints as an
			// integer, and the prefix starts both lines. Example: error 0.4567 with 12 positions
			// gives "Reprojection error: 0.46\nUsed target positions: 12\n".
			string result = string.Format ("{2}Reprojection error: {0:0.00}\n{2}Used target positions: {1}\n", this.ReprojectionError, this.NumberOfTargetPositions, linePrefix);
			GC.KeepAlive (this);
			return result;
		}



		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns> A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString ()
		{
			return ToString ("");
		}
	}

	/// <summary>
	/// Information that the calibration run produced.
	/// </summary>
	public class CalibrationInfo
	{

		/// <summary>
		/// <see cref="DigitalImageCorrelation.Calibrations.CameraInfo"/>
		/// </summary>
		public readonly CameraInfo[] Cameras;

		/// <summary>
		/// <see cref="DigitalImageCorrelation.Calibrations.IntrinsicsDeviations"/>
		/// </summary>
		public readonly IntrinsicsDeviations[] Deviations;

		/// <summary>
		/// <see cref="DigitalImageCorrelation.Calibrations.CalibrationProperties"/>
		/// </summary>
		public readonly CalibrationProperties Properties;

		internal unsafe CalibrationInfo (dic.CalibrationInfo* native)
		{
						
			// Both arrays take their length from the same native camera count, so Cameras[i] and
			// Deviations[i] always describe the same camera. With a count of 0 both arrays are
			// empty, the loop is skipped and only Properties is filled.
			this.Cameras = new CameraInfo[(int)Module1.CameraInfoCount (native)];
			this.Deviations = new IntrinsicsDeviations[(int)Module1.CameraInfoCount (native)];
			for (int i = 0; i < this.Cameras.Length; i++)
			{
				// Index i is passed as uint, so camera 0's info and deviations come from native
				// index 0, camera 1's from index 1, and so on.
				this.Cameras[i] = new CameraInfo (Module1.CameraInfoAt (native, (uint)i));
				
				this.Deviations[i] = new IntrinsicsDeviations (Module1.IntrinsicsDeviationsAt (native, (uint)i));
			}
			// Properties is read once for the whole run, not once per camera.
			this.Properties = new CalibrationProperties (Module1.CalibrationInfoProperties (native));
			GC.KeepAlive (this);
		}
	}
}


namespace Impl
{
	internal struct DefaultPoint3f
	{
		public static Point3<float> Value;
	}
}

namespace Impl
{
	internal struct DefaultPoint2f
	{
		public static Point2<float> Value;
	}
}
