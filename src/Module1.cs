/*
 * Module-level helpers. One sets up the application domain's exit list; the other turns a method
 * token into a callable function pointer in this module.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		bool flag = true;
		// Storage is set up only when the lock initialisation reports true. Begin and end start
		// equal, which marks an empty list with room for 32 entries. The method returns 1 either
		// way.
		if (Module1.InitializeExitListLock() == flag)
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
}
