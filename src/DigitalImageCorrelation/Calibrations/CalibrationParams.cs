/*
 * Holds the options for a calibration run and gives managed access to a native collection of
 * calibration target views. CalibrationParams is a plain settings object: its constructor sets the
 * defaults and its properties store values without checks. TargetViews creates its native
 * collection through a wrapper when it is constructed. It answers the pose and camera counts by
 * querying that collection on every read, so the counts reflect the native state at the time of
 * the call.
 */
using System;
using Sobriety.Geometry;
using dic;


namespace Impl
{
	internal struct DefaultRect2i
	{
		public static Rect2<int> Value;
	}
}

namespace DigitalImageCorrelation.Calibrations
{
	/// <summary>
	/// Class that allows the specification of parameters specifying the calibration run.
	/// </summary>
	public class CalibrationParams
	{
		/// <summary>
		/// Per the property remarks, 1 to 3 select K1 up to K3. The value is stored without a range
		/// check, so 0 or 4 pass through unchanged.
		/// </summary>
		private uint numberOfCalibratedDistortions;
		private bool fixAspectRatio;
		private bool fixPrincipalPoint;
		private bool zeroTangentDistortions;
		private bool calibrateIntrinsicsSeparately;
		private bool optimizeCalibrationTargetPoints;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CalibrationParams"/> class.
		/// </summary>
		public CalibrationParams ()
		{
			/* --------------- Default values ---------------------- */
			numberOfCalibratedDistortions = 2U;
			fixAspectRatio = true;
			fixPrincipalPoint = false;
			zeroTangentDistortions = true;
			calibrateIntrinsicsSeparately = true;
			optimizeCalibrationTargetPoints = false;
		}




		/// <summary>
		/// Gets or sets the number of calibrated distortions.
		/// </summary>
		/// <value> The number of calibrated distortions.</value>
		/// <remarks>1 = calculate K1<br/>
		/// 2 = calculate K1 and K2<br/>
		/// 3 = calculate K1, K2, K3
		/// </remarks>
		public uint NumberOfCalibratedDistortions {
			get { return numberOfCalibratedDistortions; }
			set { numberOfCalibratedDistortions = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance has fixed aspect ratio.
		/// </summary>
		/// <value>
		/// <c> true</c> if <see cref="FixAspectRatio"/>; otherwise, <c>false</c>.
		/// </value>
		public bool FixAspectRatio {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get { return fixAspectRatio; }
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set { fixAspectRatio = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance has fixed principal point.
		/// </summary>
		/// <value>
		/// <c> true</c> if <see cref="FixPrincipalPoint"/>; otherwise, <c>false</c>.
		/// </value>
		public bool FixPrincipalPoint {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get { return fixPrincipalPoint; }
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set { fixPrincipalPoint = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether tangential distortions are set to zero.
		/// </summary>
		/// <value>
		/// <c> true</c> if zero tangent distortions; otherwise, <c>false</c>.
		/// </value>
		public bool ZeroTangentDistortions {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get { return zeroTangentDistortions; }
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set { zeroTangentDistortions = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to calibrate intrinsics separately.
		/// </summary>
		/// <value>
		/// <c> true</c> if calibrate intrinsics separately; otherwise, <c>false</c>.
		/// </value>
		public bool CalibrateIntrinsicsSeparately {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get { return calibrateIntrinsicsSeparately; }
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set { calibrateIntrinsicsSeparately = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether calibration target points are optimized additionally.
		/// </summary>
		/// <value>
		/// <c> true</c> if optimize calibration target points; otherwise, <c>false</c>.
		/// </value>
		public bool OptimizeCalibrationTargetPoints {
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			get { return optimizeCalibrationTargetPoints; }
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
			set { optimizeCalibrationTargetPoints = value; }
		}

	}

	/// <summary>
	/// TargetViews is nested in this static class, so its full name is
	/// DigitalImageCorrelation.Calibrations.Calibrations.TargetViews.
	/// </summary>
	public static class Calibrations
	{
		/// <summary>
		/// Holds the views of a calibration target taken by the cameras.
		/// </summary>
		public class TargetViews
		{
			private TargetViewsWrapper m_wrapper;

			/// <summary>
			/// Initializes a new instance of the <see cref="TargetViews"/> class.
			/// </summary>
			public TargetViews ()
			{
				// The native collection is created once per instance; each property queries it
				// again.
				m_wrapper = Module1.CreateTargetViewsWrapper ();
				GC.KeepAlive (this);
			}

			/// <summary>
			/// Gets the number of target poses.
			/// </summary>
			public unsafe uint TargetPoses {
				get
				{
					std.NativeTargetViews* self = m_wrapper.GetNative ();
					GC.KeepAlive (this);
					// The native count is narrowed to uint.
					uint result = (uint)Module1.TargetPoseCount (self);
					GC.KeepAlive (this);
					return result;
				}
			}

			/// <summary>
			/// Gets the number of cameras, or 0 if there are no target poses.
			/// </summary>
			public unsafe uint Cameras {
				get
				{
					uint result;
					// With no poses there is no first view to ask, so 0 is returned without
					// touching the native views. Otherwise only the first view's camera count is
					// read; for example, 5 poses each seen by 2 cameras give 2.
					if (TargetPoses == 0u)
					{
						result = 0;
					}
					else
					{
						std.NativeTargetViews* self = m_wrapper.GetNative ();
						GC.KeepAlive (this);
						// The native count is narrowed to uint.
						result = (uint)Module1.ViewCameraCount (Module1.FirstTargetView (self));
					}
					GC.KeepAlive (this);
					return result;
				}
			}

			internal unsafe std.NativeTargetViews* GetNative ()
			{
				std.NativeTargetViews* result = m_wrapper.GetNative ();
				GC.KeepAlive (this);
				return result;
			}
		}
	}

}

namespace DigitalImageCorrelation
{
	internal class TargetViewsWrapper : IDisposable
	{
		private unsafe std.NativeTargetViews* m_native;
		public unsafe TargetViewsWrapper (std.NativeTargetViews* nativePtr)
		{
			if (nativePtr == null)
				throw new ArgumentNullException ();
			m_native = nativePtr;
			GC.KeepAlive (this);
		}

		public unsafe std.NativeTargetViews* GetNative ()
		{
			std.NativeTargetViews* nptr = m_native;
			if (nptr == null)
				throw new ObjectDisposedException("Wrapped native instance was already deleted.");
			return nptr;
		}

		private unsafe void NativeFinalize ()
		{
			if (m_native != null)
			{
				Module1.@delete (m_native, 16ul);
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
