// Stand-in for the C++/CLI runtime support that MSVC compiles into every mixed-mode module
// (CrtImplementationDetails and the module's start-up and exit state). It is compiled into the
// 001_part assembly as part of class Module1. The native C runtime is not here: _cexit has
// nothing to flush, and EncodePointer hands back its argument. The exit lists are held as void*:
// Mono can't load a field of a pointer-to-function-pointer type.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using CrtImplementationDetails;

namespace CrtImplementationDetails
{
	internal class ModuleLoadException : Exception
	{
		internal ModuleLoadException(string message) : base(message) {
		}
		internal ModuleLoadException(string message, Exception innerException) : base(message, innerException) {
		}
	}

	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException) {
			NestedException = nestedException;
		}
		internal Exception NestedException { get; }
	}

	internal class ModuleUninitializer
	{
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		internal void AddHandler(EventHandler handler) {
			AppDomain.CurrentDomain.ProcessExit += handler;
			AppDomain.CurrentDomain.DomainUnload += handler;
		}
	}

	// Its first eight bytes are the load-error slot that Module1 reads as a LoadErrorHandle.
	internal struct LanguageSupport
	{
		private long loadError;
	}

	internal class Progress
	{
		internal enum State { Uninitialized, Started, Completed }
	}

	internal class ThisModule { }

	internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }
}

internal unsafe partial class Module1
{
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	internal static bool initializedPerProcess;
	internal static bool initializedNative;
	internal static bool nativeCrtInitialized;
	internal static bool isInitialized;
	internal static bool isLoaded;
	internal static int exitCounter;
	internal static int exitGuard;
	internal static int domainCount;
	internal static Progress.State loadProgress;
	internal static Progress.State unloadProgress;
	internal static Progress.State registrationProgress;
	internal static Progress.State initProgress;
	internal static void* lockHandle;
	internal static int lockCount;
	internal static _Fac_node* facetRegistryHead;
	internal static void* onExitBegin;
	internal static void* onExitEnd;
	internal static ulong exitListSize;
	internal static void* __onexitbegin_app_domain;
	internal static void* __onexitend_app_domain;
	internal static ulong __exit_list_size_app_domain;

	internal static bool HasPerProcess() {
		return true;
	}

	internal static bool HasNative() {
		return true;
	}

	internal static void InitializeLanguageSupport(LanguageSupport* languageSupport) {
		initProgress = Progress.State.Started;
		InitializeDefaultAppDomain(languageSupport);
		initProgress = Progress.State.Completed;
		loadProgress = Progress.State.Started;
		SetLoadErrorMessage((LoadErrorHandle*)languageSupport, "The C++ module failed to load during process initialization.\n");
		_initatexit_app_domain();
		initializedPerProcess = true;
		loadProgress = Progress.State.Completed;
		registrationProgress = Progress.State.Started;
		RegisterUnloadEvents(languageSupport);
		registrationProgress = Progress.State.Completed;
		isInitialized = true;
		isLoaded = true;
		Interlocked.Increment(ref exitCounter);
	}

	// Starts the native side once; a start-up that began and never completed can't be resumed.
	internal static void InitializeDefaultDomain() {
		if (__native_startup_state == __enative_startup_state.__initializing) {
			throw new InvalidOperationException("Native start-up was left incomplete.");
		}
		if (__native_startup_state == __enative_startup_state.__initialized) {
			return;
		}
		__native_startup_state = __enative_startup_state.__initializing;
		_initatexit_m();
		nativeCrtInitialized = true;
		initializedNative = true;
		__native_startup_state = __enative_startup_state.__initialized;
	}

	internal static void UninitializeDefaultDomain() {
		unloadProgress = Progress.State.Started;
		RunExitCleanup(null);
		unloadProgress = Progress.State.Completed;
	}

	internal static void* EncodePointer(void* pointer) {
		return pointer;
	}

	// Appends f to the module's exit list, doubling the list when it is full. -1 when the list
	// was never set up.
	internal static int _atexit_m(delegate*<void> f) {
		if (onExitBegin == null) {
			return -1;
		}
		var count = (ulong)((void**)onExitEnd - (void**)onExitBegin);
		if (count == exitListSize) {
			onExitBegin = Marshal.ReAllocHGlobal(new IntPtr(onExitBegin), new IntPtr((long)(exitListSize * 2 * 8))).ToPointer();
			onExitEnd = (void**)onExitBegin + count;
			exitListSize *= 2;
		}
		*(void**)onExitEnd = EncodePointer(f);
		onExitEnd = (void**)onExitEnd + 1;
		return 0;
	}

	// Runs the module's exit list newest first, then frees it.
	internal static void _exit_callback() {
		RunExitList(ref onExitBegin, ref onExitEnd, ref exitListSize);
	}

	internal static void _app_exit_callback() {
		RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
	}

	private static void RunExitList(ref void* begin, ref void* end, ref ulong size) {
		if (begin == null) {
			return;
		}
		while (end > begin) {
			end = (void**)end - 1;
			var f = (delegate*<void>)EncodePointer(*(void**)end);
			f();
		}
		Marshal.FreeHGlobal(new IntPtr(begin));
		begin = null;
		end = null;
		size = 0;
		ReleaseLock();
	}

	internal static void _cexit() {
	}

	internal static object GetLockObject() {
		if (lockHandle == null) {
			return null;
		}
		return GCHandle.FromIntPtr(new IntPtr(lockHandle)).Target;
	}

	internal static void AllocLockHandle(object value) {
		lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal static void FreeLockObject() {
		if (lockHandle != null) {
			GCHandle.FromIntPtr(new IntPtr(lockHandle)).Free();
			lockHandle = null;
		}
	}

	internal static void TidyFacetRegistryAtExit() {
		_Fac_tidy_reg_t registry;
		TidyFacetRegistry(&registry);
	}
}
