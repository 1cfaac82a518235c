/*
 * Module-level helpers. One sets up the application domain's exit list; the other turns a method
 * token into a callable function pointer in this module.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using DigitalImageCorrelation;
using Sobriety.Geometry;

/// <summary>
/// The type whose module is this module.
/// </summary>
internal class ThisModule
{
}

internal partial class Module1
{
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		// Storage is set up only when the lock initialisation reports true. Begin and end start
		// equal, which marks an empty list with room for 32 entries. The method returns 1 either
		// way.
		if (Module1.InitializeExitListLock())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle;
		IntPtr functionPointer;
		RuntimeMethodHandle methodHandle;
		
		moduleHandle = Module1.GetThisModuleHandle();
		// The numeric value of the pointer argument is treated as a method token of this module.
		methodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
		functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)(functionPointer.ToPointer());
	}

	/*
	 * Exit list of the application domain.
	 */
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;
	internal static unsafe delegate*<void>* __onexitend_app_domain;
	internal static ulong __exit_list_size_app_domain;
	/// <summary>
	/// The list is set up once, from one thread, so there is no lock to initialise; it always
	/// succeeds.
	/// </summary>
	[SecurityCritical]
	internal static bool InitializeExitListLock()
	{
		return true;
	}

	/// <summary>
	/// Pointers are kept as they are: the module has no secret to encode them with.
	/// </summary>
	[SecurityCritical]
	internal static unsafe void* EncodePointer(void* pointer)
	{
		return pointer;
	}

	/*
	 * Native memory. Every native object is allocated with @new and released with delete, given
	 * the object's byte count.
	 */
	internal static unsafe void* @new(ulong size)
	{
		return NativeMemory.Alloc((nuint)size);
	}

	internal static unsafe void delete(void* pointer, ulong size)
	{
		NativeMemory.Free(pointer);
	}

	internal static unsafe void FreeNativeBuffer(void* buffer)
	{
		NativeMemory.Free(buffer);
	}

	internal static unsafe void CopyNativeValue(std.NativeValue* source, std.NativeValue* destination)
	{
		*destination = *source;
	}

	internal static unsafe void DestroyNativeValue(std.NativeValue* value)
	{
		*value = default(std.NativeValue);
	}

	internal static unsafe void CopyNativeValue2(std.NativeValue2* destination, std.NativeValue2* source)
	{
		*destination = *source;
	}

	internal static unsafe void DestroyNativeValue2(std.NativeValue2* value)
	{
		*value = default(std.NativeValue2);
	}

	/*
	 * Grid finder.
	 */
	internal static unsafe std.NativeGridFinderFactory* MoveGridFinderFactory(std.NativeGridFinderFactory* factory)
	{
		return factory;
	}

	internal static unsafe std.NativeGridFinder* ConstructNativeGridFinder(std.NativeGridFinder* memory, std.NativeGridFinderFactory* factory)
	{
		memory->Factory = *factory;
		*factory = default(std.NativeGridFinderFactory);
		return memory;
	}

	internal static unsafe void DestructNativeGridFinder(std.NativeGridFinder* finder)
	{
		*finder = default(std.NativeGridFinder);
	}

	/*
	 * Calibration values. Each wrapper frees what it holds, so each one is handed a copy.
	 */
	internal static unsafe double* CameraMatrixElement(cv.NativeCameraMatrix* matrix, int row, int column)
	{
		return &matrix->Elements[row * 3 + column];
	}

	internal static unsafe double* RadialDistortionElement(cv.NativeRadialDistortionCoefficients* matrix, int row, int column)
	{
		return &matrix->Elements[row * 5 + column];
	}

	internal static unsafe dic.IntrinsicCameraInfo* CameraInfoIntrinsics(dic.CameraInfo* cameraInfo)
	{
		return &cameraInfo->Intrinsics;
	}

	internal static unsafe dic.ExtrinsicCameraInfo* CameraInfoExtrinsics(dic.CameraInfo* cameraInfo)
	{
		return &cameraInfo->Extrinsics;
	}

	internal static unsafe T* Copy<T>(T* value) where T : unmanaged
	{
		T* copy = (T*)Module1.@new((ulong)sizeof(T));
		*copy = *value;
		return copy;
	}

	internal static unsafe std.NativeCameraInfoHandle ShareCameraInfo(dic.CameraInfo* cameraInfo)
	{
		std.NativeCameraInfoHandle handle;
		handle.Target = Copy(cameraInfo);
		return handle;
	}

	internal static unsafe CameraInfoWrapper CreateCameraInfoWrapper(std.NativeCameraInfoHandle handle)
	{
		return new CameraInfoWrapper(&handle);
	}

	internal static unsafe CameraInfoWrapper CreateCameraInfoWrapperFromPointer(dic.CameraInfo* cameraInfo)
	{
		return CreateCameraInfoWrapper(ShareCameraInfo(cameraInfo));
	}

	internal static unsafe bool CameraInfoHandleEquals(std.NativeCameraInfoHandle* handle, long value)
	{
		return (long)handle->Target == value;
	}

	internal static unsafe dic.CameraInfo* GetCameraInfoHandleTarget(std.NativeCameraInfoHandle* handle)
	{
		return handle->Target;
	}

	internal static unsafe IntrinsicCameraInfoWrapper CreateIntrinsicCameraInfoWrapper(dic.IntrinsicCameraInfo* native)
	{
		std.NativeIntrinsicCameraInfoHandle handle;
		handle.Target = Copy(native);
		return new IntrinsicCameraInfoWrapper(&handle);
	}

	internal static unsafe bool IntrinsicHandleEquals(std.NativeIntrinsicCameraInfoHandle* handle, long value)
	{
		return (long)handle->Target == value;
	}

	internal static unsafe dic.IntrinsicCameraInfo* GetIntrinsicHandleTarget(std.NativeIntrinsicCameraInfoHandle* handle)
	{
		return handle->Target;
	}

	internal static unsafe ExtrinsicCameraInfoWrapper CreateExtrinsicCameraInfoWrapper(dic.ExtrinsicCameraInfo* native)
	{
		std.NativeExtrinsicCameraInfoHandle handle;
		handle.Target = Copy(native);
		return new ExtrinsicCameraInfoWrapper(&handle);
	}

	internal static unsafe bool ExtrinsicHandleEquals(std.NativeExtrinsicCameraInfoHandle* handle, long value)
	{
		return (long)handle->Target == value;
	}

	internal static unsafe dic.ExtrinsicCameraInfo* GetExtrinsicHandleTarget(std.NativeExtrinsicCameraInfoHandle* handle)
	{
		return handle->Target;
	}

	internal static unsafe cv.NativeCameraMatrix* DeviationsCameraMatrix(dic.IntrinsicsDeviations* deviations)
	{
		return &deviations->CameraMatrix;
	}

	internal static unsafe cv.NativeRadialDistortionCoefficients* DeviationsRadialDistortionCoefficients(dic.IntrinsicsDeviations* deviations)
	{
		return &deviations->RadialDistortion;
	}

	internal static unsafe ulong CameraInfoCount(dic.CalibrationInfo* info)
	{
		return info->Count;
	}

	internal static unsafe dic.CameraInfo* CameraInfoAt(dic.CalibrationInfo* info, uint index)
	{
		return &info->Cameras[index];
	}

	internal static unsafe dic.IntrinsicsDeviations* IntrinsicsDeviationsAt(dic.CalibrationInfo* info, uint index)
	{
		return &info->Deviations[index];
	}

	internal static unsafe dic.CalibrationProperties* CalibrationInfoProperties(dic.CalibrationInfo* info)
	{
		return &info->Properties;
	}

	/*
	 * Target views. A new collection holds no poses.
	 */
	internal static unsafe TargetViewsWrapper CreateTargetViewsWrapper()
	{
		std.NativeTargetViews* views = (std.NativeTargetViews*)Module1.@new(16ul);
		*views = default(std.NativeTargetViews);
		return new TargetViewsWrapper(views);
	}

	internal static unsafe ulong TargetPoseCount(std.NativeTargetViews* views)
	{
		return views->Count;
	}

	internal static unsafe std.NativeTargetView* FirstTargetView(std.NativeTargetViews* views)
	{
		return views->Views;
	}

	internal static unsafe ulong ViewCameraCount(std.NativeTargetView* view)
	{
		return view->CameraCount;
	}

	/*
	 * Point searcher.
	 */
	internal static unsafe NativePointSearcherHandle Wrap(IList<Point2<float>> points)
	{
		dic.PointSearcher* searcher = (dic.PointSearcher*)Module1.@new(24ul);
		*searcher = default(dic.PointSearcher);
		searcher->Index.Count = (ulong)points.Count;
		searcher->Index.Points = (Point2<float>*)Module1.@new((ulong)(points.Count * sizeof(Point2<float>)));
		for (int i = 0; i < points.Count; i++)
			searcher->Index.Points[i] = points[i];
		std.NativePointSet handle;
		handle.Target = searcher;
		return new NativePointSearcherHandle(&handle);
	}

	internal static unsafe bool isnull(std.NativePointSet* handle, long value)
	{
		return (long)handle->Target == value;
	}

	internal static unsafe dic.PointSearcher* take_handle(std.NativePointSet* handle)
	{
		dic.PointSearcher* target = handle->Target;
		handle->Target = null;
		return target;
	}

	internal static unsafe void DestroySearchIndex(std.NativeSearchIndex* index)
	{
		Module1.delete(index->Points, index->Count * (ulong)sizeof(Point2<float>));
		*index = default(std.NativeSearchIndex);
	}

	/*
	 * Images, points and detectors.
	 */
	internal static unsafe void DestructDicImage(dic.DicImage* image)
	{
		Module1.delete(image->Data, (ulong)(image->Rows * image->Columns));
		*image = default(dic.DicImage);
	}

	internal static unsafe bool IsDicImageEmpty(dic.DicImage* image)
	{
		return image->Data == null || image->Rows * image->Columns == 0;
	}

	internal static unsafe void clear(std.NativeOrderedPoints* points)
	{
		Module1.delete(points->Points, points->Count * (ulong)sizeof(Point3<double>?));
		*points = default(std.NativeOrderedPoints);
	}

	internal static unsafe void clean_up(dic.WidthDetector* detector)
	{
		DestructDicImage(&detector->Image);
	}

	/*
	 * Spectrum analysis.
	 */
	internal static unsafe SpectrumAnalysis_native.SignalAnalyzerSettings* ConstructSignalAnalyzerSettings(SpectrumAnalysis_native.SignalAnalyzerSettings* settings)
	{
		*settings = default(SpectrumAnalysis_native.SignalAnalyzerSettings);
		settings->TimeStep = 1.0;
		settings->DataStep = 1;
		return settings;
	}

	internal static unsafe SpectrumAnalysis_native.SpectrumAnalyzerSettings* ConstructSpectrumAnalyzerSettings(SpectrumAnalysis_native.SpectrumAnalyzerSettings* settings)
	{
		ConstructSignalAnalyzerSettings(&settings->Base);
		settings->WindowType = SpectrumAnalysis.WindowFunctionType.RectangularWindow;
		settings->Method = SpectrumAnalysis.ComputationMethod.SingleSpectrum;
		return settings;
	}

	internal static unsafe SpectrumAnalysis_native.AdvancedNdftAnalyzer* ConstructAdvancedNdftAnalyzer(SpectrumAnalysis_native.AdvancedNdftAnalyzer* analyzer, int numberOfAnalyzedPhases)
	{
		*analyzer = default(SpectrumAnalysis_native.AdvancedNdftAnalyzer);
		analyzer->Base.Size = 40ul;
		analyzer->NumberOfAnalyzedPhases = numberOfAnalyzedPhases;
		return analyzer;
	}

	internal static unsafe SpectrumAnalysis_native.SpectrumAnalyzer* ConstructSpectrumAnalyzer(SpectrumAnalysis_native.SpectrumAnalyzer* analyzer, SpectrumAnalysis_native.SpectrumAnalyzerSettings* settings)
	{
		*analyzer = default(SpectrumAnalysis_native.SpectrumAnalyzer);
		analyzer->Settings = *settings;
		return analyzer;
	}

	/// <summary>
	/// Step between the frequencies measured in a window of WindowSize samples taken TimeStep apart.
	/// </summary>
	internal static unsafe double MeasuredFrequenciesStep(SpectrumAnalysis_native.SpectrumAnalyzer* analyzer)
	{
		return 1.0 / (analyzer->Settings.Base.WindowSize * analyzer->Settings.Base.TimeStep);
	}

	internal static unsafe double MinMeasuredFrequency(SpectrumAnalysis_native.SpectrumAnalyzer* analyzer)
	{
		return MeasuredFrequenciesStep(analyzer);
	}

	internal static unsafe double MaxMeasuredFrequency(SpectrumAnalysis_native.SpectrumAnalyzer* analyzer)
	{
		return (analyzer->Settings.Base.WindowSize / 2) * MeasuredFrequenciesStep(analyzer);
	}

	/// <summary>
	/// Each element gets its own copy of the native element, since each element frees its own.
	/// </summary>
	internal static unsafe SpectrumAnalysis.FrequencySpectrumElement[] GetElements(std.ElementVector* vector)
	{
		var elements = new SpectrumAnalysis.FrequencySpectrumElement[vector->Count];
		for (ulong i = 0; i < vector->Count; i++)
			elements[i] = new SpectrumAnalysis.FrequencySpectrumElement(Copy(&vector->Elements[i]));
		return elements;
	}

	internal static unsafe void DestroyElementVector(std.ElementVector* vector)
	{
		Module1.delete(vector->Elements, vector->Count * 24ul);
		*vector = default(std.ElementVector);
	}
}

