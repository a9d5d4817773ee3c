/*
 * Keeps managed objects reachable from native structures by storing a GCHandle in the first eight
 * bytes of each handle struct. Alloc writes a handle with a null target, Set swaps its target, Get
 * casts the target back, and Free releases it and zeroes the slot. Typed native blocks and shared
 * counters are cast to their base layouts and passed on to shared release routines. Module startup
 * counts the domain and records a stage message before each step, so a failure is unwound by
 * FinalizeOnFailure and reported with that message. A reference-counted lock object guards the
 * at-exit lists, and facet nodes are freed at exit.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using boost.detail;
using NativeLayouts;
using sqlite3pp;

using CrtImplementationDetails;

internal partial class Module1
{
	/// <summary>
	/// Reads the 64-bit slot at the start of the handle as a GCHandle value and casts its target to
	/// the declaration array. The slot must hold a live handle; a zeroed slot cannot be turned back
	/// into a handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe BDal.CxT.Lc.ISpectrumSourceDeclaration[] GetSpectrumSourceDeclarations(SpectrumSourceHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (BDal.CxT.Lc.ISpectrumSourceDeclaration[])gcHandle.Target;
	}

	/// <summary>
	/// Reads the same slot in the same way as GetSpectrumSourceDeclarations, so the two methods
	/// return the same array for the same handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe BDal.CxT.Lc.ISpectrumSourceDeclaration[] ReadSpectrumSourceDeclarations(SpectrumSourceHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (BDal.CxT.Lc.ISpectrumSourceDeclaration[])gcHandle.Target;
	}

	/// <summary>
	/// Reinterprets the block as its base layout, so the base must sit at offset 0; Air and Ait
	/// blocks both end up in ReleaseAivBuffer.
	/// </summary>
	internal static unsafe void ReleaseAirBuffer(NativeBlock16_14* block)
	{
		ReleaseAivBuffer((NativeBlockBaseA*)block);
	}

	internal static unsafe void ReleaseAitBuffer(NativeBlock16_05* block)
	{
		ReleaseAivBuffer((NativeBlockBaseA*)block);
	}

	/// <summary>
	/// Always runs the destructor, but frees the memory only when bit 0 of flags is set. With flags
	/// 1 the iterator is destroyed and deleted; with flags 0 it is only destroyed and its storage
	/// stays with the caller. The pointer is returned either way, so after a delete it must not be
	/// dereferenced.
	/// </summary>
	internal static unsafe void* DestroyMsSpectrumParameterIterator(pwiz.vendor_api.Bruker.MSSpectrumParameterIterator.Impl* impl, uint flags)
	{
		DestroyIteratorImpl(impl);
		if ((flags & 1) != 0)
		{
			delete(impl);
		}
		return impl;
	}

	internal static unsafe void ReleaseAhyBuffer(NativeBlockB* block)
	{
		ReleaseAhzBuffer((NativeBlockBaseB*)block);
	}

	/// <summary>
	/// Each SharedCountImpl overload reinterprets its counter as sp_counted_base and defers to the
	/// base release. This relies on the counter type beginning with that base.
	/// </summary>
	internal static unsafe void ReleaseSharedCount(SharedCountImpl1* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl2* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl3* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl4* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl5* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl6* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl7* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	/// <summary>
	/// Uses the same flag rule as DestroyMsSpectrumParameterIterator: the base destructor always
	/// runs, and the delete happens only when bit 0 is set.
	/// </summary>
	internal static unsafe void* DestroyAijBuffer(NativeBlockC* block, uint flags)
	{
		DestroyAiqBuffer((NativeBlockBaseC*)block);
		if ((flags & 1) != 0)
		{
			delete(block);
		}
		return block;
	}

	internal static unsafe void ReleaseAjpBuffer(NativeBlockD* block)
	{
		ReleaseAjuBuffer((NativeBlockBaseD*)block);
	}

	internal static unsafe void ReleaseAjnBuffer(NativeBlockE* block)
	{
		ReleaseAjvBuffer((NativeBlockBaseE*)block);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeMrmChromatogramHandle(MrmChromatogramHandle* handle)
	{
		// The slot is zeroed after Free so a released handle value does not stay in the native
		// struct. Call this once for each Alloc on the same handle.
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	internal static unsafe Shimadzu.LabSolutions.DataReader.MRMChromatogram GetMrmChromatogram(MrmChromatogramHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Shimadzu.LabSolutions.DataReader.MRMChromatogram)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe MassDataReaderHandle* AllocMassDataReaderHandle(MassDataReaderHandle* handle)
	{
		// The handle starts with a null target, so the slot is valid right away and a later Set
		// only replaces the target instead of allocating again.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)value.ToPointer();
		return handle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeMassDataReaderHandle(MassDataReaderHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe MassDataReaderHandle* SetMassDataReader(MassDataReaderHandle* handle, Shimadzu.LabSolutions.DataReader.MassDataReader target)
	{
		// Set does not allocate; the slot must already hold a handle from
		// AllocMassDataReaderHandle, or the cast back to GCHandle has nothing valid to use.
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe Shimadzu.LabSolutions.DataReader.MassDataReader GetMassDataReader(MassDataReaderHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Shimadzu.LabSolutions.DataReader.MassDataReader)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe MrmTransitionHandle* SetMrmTransition(MrmTransitionHandle* handle, Shimadzu.LabSolutions.DataReader.MrmTransition target)
	{
		// Set and Get for MrmTransitionHandle follow the same slot protocol as the mass data
		// reader handle above.
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe Shimadzu.LabSolutions.DataReader.MrmTransition GetMrmTransition(MrmTransitionHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Shimadzu.LabSolutions.DataReader.MrmTransition)gcHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeMrmTransitionHandle(MrmTransitionHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe MrmTransitionHandle* AllocMrmTransitionHandle(MrmTransitionHandle* handle)
	{
		// Paired with FreeMrmTransitionHandle; until SetMrmTransition runs, GetMrmTransition
		// returns null.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)value.ToPointer();
		return handle;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsUnknownDllMainReason()
	{
		// uint.MaxValue stands for a reason that was never recorded, so it counts as unknown.
		// Otherwise only 0 and 1 are known; for example 1 gives false and 2 gives true.
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
	{
		// Both exceptions are kept: the one that stopped loading, and the one raised while
		// cleaning up after it.
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterUninitializeHandler(EventHandler handler)
	{
		// Handlers added here are called when the module uninitializes; RegisterUnloadEvents adds
		// OnProcessExit this way.
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool IsStartupPending()
	{
		// True when the per-process part exists but is not initialized, or when the native part
		// exists, is not initialized and its startup state is still uninitialized. For example,
		// HasPerProcess true with initializedPerProcess false gives true whatever the native
		// state.
		return (HasPerProcess() && !initializedPerProcess) || (HasNative() && !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetInitializedFlag()
	{
		return isInitialized;
	}

	internal static void ResetExitCounter()
	{
		// Each reset helper puts one static back to its starting value without locking, so it is
		// meant for single-threaded startup or teardown.
		exitCounter = 0;
	}

	internal static void ResetExitGuard()
	{
		exitGuard = 0;
	}

	internal static void ClearLoadedFlag()
	{
		isLoaded = false;
	}

	internal static void ResetLoadProgress()
	{
		loadProgress = Progress.State.Uninitialized;
	}

	internal static void ResetUnloadProgress()
	{
		unloadProgress = Progress.State.Uninitialized;
	}

	internal static void ResetRegistrationProgress()
	{
		registrationProgress = Progress.State.Uninitialized;
	}

	internal static void ResetInitProgress()
	{
		initProgress = Progress.State.Uninitialized;
	}

	[SecurityCritical]
	internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* languageSupport)
	{
		// The message is stored before the step, so if InitializeDefaultDomain throws,
		// LoadNativeModule reports this stage through GetLoadErrorMessage.
		SetLoadErrorMessage((LoadErrorHandle*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void RegisterUnloadEvents(LanguageSupport* languageSupport)
	{
		// Updates the stage message before subscribing OnProcessExit, so a failure here is
		// reported as an unload-event registration failure.
		SetLoadErrorMessage((LoadErrorHandle*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUninitializeHandler(OnProcessExit);
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static unsafe int RunExitCleanup(void* cookie)
	{
		// The exit callback runs first. The per-process flag is then cleared, and the native CRT
		// is shut down only if it was initialized. Resetting __native_startup_state and the flags
		// lets IsStartupPending report pending again afterwards. Returns 0.
		_exit_callback();
		initializedPerProcess = false;
		if (nativeCrtInitialized)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			nativeCrtInitialized = false;
		}
		initializedNative = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[PrePrepareMethod]
	internal static void OnProcessExit(object source, EventArgs arguments)
	{
		// Runs only when exitCounter is nonzero and this call is the first to swap exitGuard from
		// 0 to 1, so a repeated exit event does nothing. The call that brings domainCount to zero
		// also uninitializes the default domain. For example, a count of 2 goes to 1 and only the
		// callbacks run; a count of 1 goes to 0 and the default domain is torn down as well.
		if (exitCounter != 0 && Interlocked.Exchange(ref exitGuard, 1) == 0)
		{
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallback();
			if (lastDomain)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FinalizeOnFailure(LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			// Undoes the domain count taken by LoadNativeModule, without the exitGuard check that
			// OnProcessExit uses, because this runs only on the failed-load path.
			bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallback();
			if (lastDomain)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception nestedException)
		{
			// An exception raised during cleanup replaces the load error; the original stays as
			// the inner exception.
			ThrowNestedLoadException(innerException, nestedException);
		}
		catch
		{
			// A thrown object that is not an Exception still produces a nested load exception,
			// with null as the nested part.
			ThrowNestedLoadException(innerException, null);
		}
	}

	[SecurityCritical]
	internal static unsafe LanguageSupport* AllocateLanguageSupportHandle(LanguageSupport* languageSupport)
	{
		// LanguageSupport is treated as starting with a load-error slot, so its handle is the same
		// GCHandle that SetLoadErrorMessage and GetLoadErrorMessage use.
		AllocLoadErrorHandle((LoadErrorHandle*)languageSupport);
		return languageSupport;
	}

	[SecurityCritical]
	internal static unsafe void FreeLanguageSupportHandle(LanguageSupport* languageSupport)
	{
		FreeLoadErrorHandle((LoadErrorHandle*)languageSupport);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void LoadNativeModule(LanguageSupport* languageSupport)
	{
		// Records whether domainCount was raised, so the failure path undoes the count only if it
		// was actually taken.
		bool incremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetLoadErrorMessage((LoadErrorHandle*)languageSupport, "The C++ module failed to load.\n");
			// The increment and the flag are set inside a finally after an empty try, so a thread
			// abort cannot fall between raising domainCount and setting incremented.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref domainCount);
				incremented = true;
			}
			// Any exception from here on sends control to the catch blocks below. There the count
			// is undone, and the last stage message becomes the ModuleLoadException text.
			InitializeLanguageSupport(languageSupport);
		}
		catch (Exception innerException)
		{
			if (incremented)
			{
				FinalizeOnFailure(languageSupport, innerException);
			}
			// The message read here is whichever stage message was set last, so it names the step
			// that failed.
			ThrowModuleLoadException(GetLoadErrorMessage((LoadErrorHandle*)languageSupport), innerException);
		}
		catch
		{
			if (incremented)
			{
				FinalizeOnFailure(languageSupport, null);
			}
			ThrowModuleLoadException(GetLoadErrorMessage((LoadErrorHandle*)languageSupport), null);
		}
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe LoadErrorHandle* AllocLoadErrorHandle(LoadErrorHandle* handle)
	{
		// Creates the message slot with a null target; SetLoadErrorMessage then stores each stage
		// string in it.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)value.ToPointer();
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeLoadErrorHandle(LoadErrorHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe LoadErrorHandle* SetLoadErrorMessage(LoadErrorHandle* handle, string target)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		// Replacing the target frees nothing, so the earlier message string can simply be
		// collected.
		gcHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe string GetLoadErrorMessage(LoadErrorHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (string)gcHandle.Target;
	}

	internal static unsafe void TidyFacetRegistry(_Fac_tidy_reg_t* registry)
	{
		// The list is singly linked, and each node's first field points to the next node. The head
		// moves forward before the current node is destroyed and deleted, so it never points at
		// freed memory. An empty list does nothing.
		if (facetRegistryHead != null)
		{
			_Fac_node* node;
			do
			{
				node = facetRegistryHead;
				facetRegistryHead = *(_Fac_node**)facetRegistryHead;
				DestroyFacetNode(node);
				delete(node);
			}
			while (facetRegistryHead != null);
		}
	}

	internal static unsafe void RegisterAtExitCallback()
	{
		// Queues TidyFacetRegistryAtExit with the managed at-exit list, so facet nodes are freed
		// when the module exits.
		_atexit_m(&TidyFacetRegistryAtExit);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetStoredValue()
	{
		// Returns null while no lock handle is stored; otherwise it rebuilds the GCHandle from
		// lockHandle and returns it boxed.
		if (lockHandle != null)
		{
			IntPtr handlePointer = new IntPtr(lockHandle);
			return (ValueType)GCHandle.FromIntPtr(handlePointer);
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void SetStoredValue(object value)
	{
		lockHandle = null;
		AllocLockHandle(value);
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool HasLockObject()
	{
		return GetLockObject() != null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AcquireLockCount()
	{
		// The lock object is created lazily on the first acquire, with the count starting from
		// zero. Two acquires leave lockCount at 2.
		if (!HasLockObject())
		{
			SetStoredValue(new object());
			lockCount = 0;
		}
		lockCount++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLockCount()
	{
		// Acquires and releases must pair up: the release that brings lockCount to 0 frees the
		// lock object, and a later acquire creates a new one.
		lockCount--;
		if (lockCount == 0)
		{
			FreeLockObject();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		// Enters the monitor only if the lock object exists and reports whether it did, so
		// TryExitLock should be called only after a true result.
		bool result = false;
		if (HasLockObject())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (HasLockObject())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static bool AcquireLockAndCheck()
	{
		// Takes a count first, then reports whether the lock object exists; the at-exit
		// initializers go ahead only when this returns true.
		AcquireLockCount();
		return HasLockObject();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLock()
	{
		ReleaseLockCount();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (AcquireLockAndCheck() == expected)
		{
			// 256 bytes hold 32 eight-byte entries, which matches exitListSize. Begin equal to end
			// marks an empty list, and the begin pointer is stored encoded, so readers must decode
			// it.
			IntPtr buffer = Marshal.AllocHGlobal(256);
			onExitBegin = (delegate*<void>*)EncodePointer(buffer.ToPointer());
			onExitEnd = onExitBegin;
			exitListSize = 32uL;
			// Returns 1 once the list is set up and 0 when there is no lock object.
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		bool expected = true;
		if (AcquireLockAndCheck() == expected)
		{
			// Sets up the per-app-domain list with the same 256-byte, 32-entry layout and encoded
			// begin pointer as _initatexit_m.
			IntPtr buffer = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(buffer.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// Resolves through the module that contains ThisModule, so tokens given to
		// ResolveMethodPointer must come from that module's metadata.
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// The pointer value is read as a metadata method token, cut to 32 bits, resolved in this
		// module and turned into its native entry point.
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	internal static Agilent.MassSpectrometry.DataAnalysis.IBDASpecFilter CreateSpecFilter(int scanId, [MarshalAs(UnmanagedType.U1)] bool preferProfileData)
	{
		// Builds a filter for exactly one scan: ScanIds holds only scanId. The spectrum type is
		// fixed, and only the storage type depends on preferProfileData.
		Agilent.MassSpectrometry.DataAnalysis.IBDASpecFilter filter = new Agilent.MassSpectrometry.DataAnalysis.BDASpecFilter();
		int[] scanIds = new int[1];
		scanIds[0] = scanId;
		filter.ScanIds = scanIds;
		filter.SpectrumType = (Agilent.MassSpectrometry.DataAnalysis.SpecType)2;
		if (preferProfileData)
		{
			filter.DesiredMSStorageType = (Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType)2;
		}
		else
		{
			filter.DesiredMSStorageType = (Agilent.MassSpectrometry.DataAnalysis.DesiredMSStorageType)3;
		}
		return filter;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsMassHunterDataOpen(pwiz.vendor_api.Agilent.MassHunterDataImpl* data)
	{
		return false;
	}

	internal static unsafe int GetMassHunterDataCount(pwiz.vendor_api.Agilent.MassHunterDataImpl* data)
	{
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsScanRecordValid(pwiz.vendor_api.Agilent.ScanRecordImpl* record)
	{
		return false;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ScanFileInfoHandle* SetScanFileInformation(ScanFileInfoHandle* handle, Agilent.MassSpectrometry.DataAnalysis.IBDAMSScanFileInformation target)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe Agilent.MassSpectrometry.DataAnalysis.IBDAMSScanFileInformation GetScanFileInformation(ScanFileInfoHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Agilent.MassSpectrometry.DataAnalysis.IBDAMSScanFileInformation)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe MsdrReaderHandle* AllocMsdrReaderHandle(MsdrReaderHandle* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)value.ToPointer();
		return handle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeMsdrReaderHandle(MsdrReaderHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe MsdrReaderHandle* SetMsdrDataReader(MsdrReaderHandle* handle, Agilent.MassSpectrometry.DataAnalysis.IMsdrDataReader target)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe Agilent.MassSpectrometry.DataAnalysis.IMsdrDataReader GetMsdrDataReader(MsdrReaderHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Agilent.MassSpectrometry.DataAnalysis.IMsdrDataReader)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ChromDataHandle* AllocChromDataHandle(ChromDataHandle* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)value.ToPointer();
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeChromDataHandle(ChromDataHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ChromDataHandle* SetChromDataArray(ChromDataHandle* handle, Agilent.MassSpectrometry.DataAnalysis.IBDAChromData[] target)
	{
		// The whole array object is stored as the target, so GetChromDataArray returns the same
		// array that was passed in, not a copy of it.
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe Agilent.MassSpectrometry.DataAnalysis.IBDAChromData[] GetChromDataArray(ChromDataHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Agilent.MassSpectrometry.DataAnalysis.IBDAChromData[])gcHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeScanRecordHandle(ScanRecordHandle* handle)
	{
		// Zeroes the slot after freeing, as the other Free helpers do, so the struct no longer
		// holds the released handle value.
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	internal static unsafe Agilent.MassSpectrometry.DataAnalysis.IMSScanRecord GetScanRecord(ScanRecordHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Agilent.MassSpectrometry.DataAnalysis.IMSScanRecord)gcHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeSpecDataHandle(SpecDataHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	internal static unsafe Agilent.MassSpectrometry.DataAnalysis.IBDASpecData GetSpecData(SpecDataHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Agilent.MassSpectrometry.DataAnalysis.IBDASpecData)gcHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeChromDataItemHandle(ChromDataItemHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	internal static unsafe Agilent.MassSpectrometry.DataAnalysis.IBDAChromData GetChromDataItem(ChromDataItemHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (Agilent.MassSpectrometry.DataAnalysis.IBDAChromData)gcHandle.Target;
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl8* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl9* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl10* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl11* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl12* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}

	internal static unsafe void ReleaseAkrBuffer(NativeBlockF* block)
	{
		ReleaseAkuBuffer((NativeBlockBaseF*)block);
	}

	/// <summary>
	/// A query is reinterpreted as its statement base, so releasing a query is the same as
	/// releasing that statement.
	/// </summary>
	internal static unsafe void ReleaseQuery(query* statementQuery)
	{
		ReleaseStatement((statement*)statementQuery);
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe UimfReaderHandle* AllocUimfReaderHandle(UimfReaderHandle* handle)
	{
		// Reader handles follow the same protocol: Alloc with null, then SetUimfDataReader, then
		// FreeUimfReaderHandle exactly once.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)value.ToPointer();
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeUimfReaderHandle(UimfReaderHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Free();
		*(long*)handle = 0L;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe UimfReaderHandle* SetUimfDataReader(UimfReaderHandle* handle, UIMFLibrary.DataReader target)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		gcHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe UIMFLibrary.DataReader GetUimfDataReader(UimfReaderHandle* handle)
	{
		IntPtr value = new IntPtr(*(long*)handle);
		GCHandle gcHandle = (GCHandle)value;
		return (UIMFLibrary.DataReader)gcHandle.Target;
	}

	internal static unsafe void ReleaseAkvBuffer(NativeBlock16_21* block)
	{
		// Akv and Akw blocks both use the NativeBlockBaseG layout and share ReleaseAkxBuffer.
		ReleaseAkxBuffer((NativeBlockBaseG*)block);
	}

	internal static unsafe void ReleaseAkwBuffer(NativeBlock16_02* block)
	{
		ReleaseAkxBuffer((NativeBlockBaseG*)block);
	}

	internal static unsafe void ReleaseSharedCount(SharedCountImpl13* counter)
	{
		ReleaseSharedCount((sp_counted_base*)counter);
	}
}
