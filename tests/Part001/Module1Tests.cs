/*
 * Exercises Module1's static helpers through pointers to stack values: argument checks for copying
 * into arrays, number conversions, strides over native vectors and iterators, handle slots that
 * hold managed objects, and the module's load, exit and lock state. The later tests share static
 * counters, flags, progress states and the exit list, so each calls Reset before and after. Two of
 * them first force a startup state or plant an exit-list entry, then read what Module1 leaves
 * behind on the failure path.
 */
using System;
using CrtImplementationDetails;
using Xunit;

namespace Tests.Part001
{
	// Module1's load and exit state is static, so these run one at a time.
	[Collection("Module1")]
	public unsafe class Module1Tests
	{
		/// <summary>
		/// The checks come in a fixed order. A null array fails first, even with a negative index,
		/// then a negative index, then an index past the end, then a count larger than the room
		/// left. With ten slots, index 4 takes six items but seven give "Insufficient space". Index
		/// 10 with count 0 passes but 11 fails, and counts of int.MaxValue or ulong.MaxValue must
		/// be refused.
		/// </summary>
		[Fact]
		public void CopyChecksTakeTheRulesInOrder() {
			Module1.ValidateCopyToCVIDs(new pwiz.CLI.cv.CVID[10], 4, 6UL);
			Module1.ValidateCopyToContacts(new pwiz.CLI.tradata.Contact[10], 10, 0UL);
			Assert.Throws<ArgumentNullException>(() => Module1.ValidateCopyToDoubles(null, -1, 0UL));
			Assert.Throws<ArgumentOutOfRangeException>(() => Module1.ValidateCopyToInts(new int[3], -1, 0UL));
			Assert.Equal("Insufficient space", Assert.Throws<ArgumentException>(() => Module1.ValidateCopyToCVIDs(new pwiz.CLI.cv.CVID[10], 4, 7UL)).Message);
			Assert.Throws<ArgumentException>(() => Module1.ValidateCopyToCVIDs(new pwiz.CLI.cv.CVID[10], 11, 0UL));
			Assert.Throws<ArgumentException>(() => Module1.ValidateCopyToTargets(new pwiz.CLI.tradata.Target[10], 0, int.MaxValue));
			Assert.Throws<ArgumentException>(() => Module1.ValidateCopyToDoubles(new double[10], 0, ulong.MaxValue));
		}

		[Fact]
		public void ZeroCountAllocatesNothing() {
			// A count of zero gives back a null pointer.
			Assert.True(Module1.Allocate72ByteNodes(0UL, null) == null);
			Assert.True(Module1.Allocate96ByteNodes(0UL, null) == null);
		}

		[Fact]
		public void NumbersConvertAndModeBitsMap() {
			// -5 is sign-extended to 64 bits, giving 0xFFFFFFFFFFFFFFFB, and int.MinValue likewise
			// keeps its high bits set.
			int value = -5;
			ulong wide;
			Assert.True(Module1.ConvertIntToUInt64(&value, &wide));
			Assert.Equal(0xFFFFFFFFFFFFFFFBUL, wide);
			value = int.MinValue;
			Module1.ConvertIntToUInt64(&value, &wide);
			Assert.Equal(unchecked((ulong)(long)int.MinValue), wide);
			// 16777217 is 2^24 + 1, one more than a float's 24-bit significand holds, so the float
			// conversion rounds to 16777216 while the double keeps it exactly.
			value = 16777217;
			float single;
			Module1.ConvertIntToFloat(&value, &single);
			Assert.Equal(16777216f, single);
			double real;
			Module1.ConvertIntToDouble(&value, &real);
			Assert.Equal(16777217.0, real);
			int copy;
			Module1.ConvertIntToInt(&value, &copy);
			Assert.Equal(value, copy);
			Assert.Equal(new[] { 6, 2, 0, 30 }, new[] { Module1.MapOpenModeFlags(null, 0), Module1.MapOpenModeFlags(null, 1), Module1.MapOpenModeFlags(null, 3), Module1.MapOpenModeFlags(null, 12) });
		}

		[Fact]
		public void NativeArraysAreWalkedByStride() {
			// The vector struct is laid over the local pointer variable itself, so its first field
			// holds elements. The 128-byte buffer leaves room for four 32-byte elements.
			var elements = stackalloc byte[128];
			var vector = (NativeLayouts.NativeStringVector*)&elements;
			// Index 3 lands 96 bytes in, so string elements sit 32 bytes apart.
			Assert.True((byte*)Module1.GetStringAt(vector, 3) == elements + 96);
			var doubles = stackalloc double[4];
			doubles[2] = 2.5;
			// The same overlay over a double pointer walks 8 bytes per element, so index 2 reads
			// the 2.5 stored there.
			Assert.Equal(2.5, *Module1.GetDoubleAt((NativeLayouts.NativeDoubleVector*)&doubles, 2));
			NativeLayouts.NativeStringIterator first, second;
			// Two iterators taken from the same vector compare equal. Advancing one moves it a
			// single 32-byte element, so it then differs and points at elements + 32.
			Module1.GetStringVectorBegin(vector, &first);
			Module1.GetStringVectorBegin(vector, &second);
			Assert.True(Module1.IteratorsEqual(&first, &second));
			Module1.AdvanceIterator(&second);
			Assert.False(Module1.IteratorsEqual(&first, &second));
			Assert.True((byte*)Module1.GetIteratorElement(&second) == elements + 32);
			// The NativeBlock8_32 overloads agree with the iterator ones: an iterator equals
			// itself and differs from the advanced one.
			Assert.True(Module1.IteratorsEqual((NativeLayouts.NativeBlock8_32*)&first, (NativeLayouts.NativeBlock8_32*)&first));
			Assert.True(Module1.IteratorsDiffer((NativeLayouts.NativeBlock8_32*)&first, (NativeLayouts.NativeBlock8_32*)&second));
			// Two equal 8-byte values passed as modifications compare equal.
			long left = 7, right = 7;
			Assert.True(Module1.ModificationsEqual((pwiz.data.unimod.Modification*)&left, (pwiz.data.unimod.Modification*)&right));
		}

		[Fact]
		public void HandleSlotKeepsItsObjectUntilFreed() {
			// A fresh handle holds no object. Once set, it gives back the same instance, and
			// freeing it zeroes its eight bytes.
			var provider = new Clearcore2.Data.AnalystDataProvider.AnalystWiffDataProvider();
			AnalystHandle handle;
			Module1.AllocateAnalystHandle(&handle);
			Assert.Null(Module1.GetAnalystHandleTarget(&handle));
			Module1.SetAnalystHandleTarget(&handle, provider);
			Assert.Same(provider, Module1.ReadAnalystHandleTarget(&handle));
			Module1.FreeAnalystHandle(&handle);
			Assert.Equal(0L, *(long*)&handle);

			// The slot keeps the type it was given, so reading a transition through the
			// chromatogram getter throws InvalidCastException.
			MrmTransitionHandle mrm;
			Module1.AllocMrmTransitionHandle(&mrm);
			Module1.SetMrmTransition(&mrm, new Shimadzu.LabSolutions.DataReader.MrmTransition());
			var asChromatogram = (MrmChromatogramHandle*)&mrm;
			Assert.Throws<InvalidCastException>(() => Module1.GetMrmChromatogram(asChromatogram));
			Module1.FreeMrmTransitionHandle(&mrm);
		}

		[Fact]
		public void ModuleLoadsAndExitsOnce() {
			// Loading sets the loaded and initialized flags, clears pending startup and counts one
			// domain. Exit must tolerate a second call, leaving the count at 0 and not -1.
			// Afterwards startup is pending again, unloading is completed and no lock object
			// remains.
			Reset();
			LanguageSupport languageSupport;
			Module1.AllocateLanguageSupportHandle(&languageSupport);
			Module1.LoadNativeModule(&languageSupport);
			Assert.True(Module1.isLoaded && Module1.GetInitializedFlag());
			Assert.False(Module1.IsStartupPending());
			Assert.Equal(1, Module1.domainCount);
			Module1.OnProcessExit(null, EventArgs.Empty);
			Module1.OnProcessExit(null, EventArgs.Empty);
			Assert.Equal(0, Module1.domainCount);
			Assert.True(Module1.IsStartupPending());
			Assert.Equal(Progress.State.Completed, Module1.unloadProgress);
			Assert.False(Module1.HasLockObject());
			Module1.FreeLanguageSupportHandle(&languageSupport);
			Reset();
		}

		[Fact]
		public void FailedLoadNamesTheStageAndUndoesTheCount() {
			Reset();
			LanguageSupport languageSupport;
			Module1.AllocateLanguageSupportHandle(&languageSupport);
			// Marking startup as already initializing makes the load fail. The error names the
			// default-appdomain stage, keeps an InvalidOperationException as its inner exception,
			// and rolls back the domain count and the loaded flag.
			Module1.__native_startup_state = __enative_startup_state.__initializing;
			var pointer = &languageSupport;
			var error = Assert.Throws<ModuleLoadException>(() => Module1.LoadNativeModule(pointer));
			Assert.Equal("The C++ module failed to load while attempting to initialize the default appdomain.\n", error.Message);
			Assert.IsType<InvalidOperationException>(error.InnerException);
			Assert.Equal(0, Module1.domainCount);
			Assert.False(Module1.isLoaded);
			Module1.FreeLanguageSupportHandle(&languageSupport);
			Reset();
		}

		[Fact]
		public void CleanupErrorDuringFailedLoadIsNested() {
			Reset();
			// After the app-domain exit list is set up, a function pointer to Throwing is written
			// into the slot at its end and the end is moved on by one, which registers one entry
			// by hand. FinalizeOnFailure runs that entry while handling the load error, and keeps
			// the cleanup exception as NestedException beside the original inner one.
			Module1._initatexit_app_domain();
			*(void**)Module1.__onexitend_app_domain = (void*)(delegate*<void>)&Throwing;
			Module1.__onexitend_app_domain = (void**)Module1.__onexitend_app_domain + 1;
			Module1.domainCount = 1;
			var error = Assert.Throws<ModuleLoadExceptionHandlerException>(() => Module1.FinalizeOnFailure(null, new Exception("load")));
			Assert.Equal("load", error.InnerException.Message);
			Assert.Equal("cleanup", error.NestedException.Message);
			Module1.__onexitbegin_app_domain = null;
			Reset();
		}

		private static void Throwing() {
			throw new Exception("cleanup");
		}

		[Fact]
		public void ExitListRunsNewestFirstAndGrows() {
			Reset();
			// Registering before the list exists returns -1. Initialization returns 1, and after
			// that entries are accepted.
			Assert.Equal(-1, Module1._atexit_m(&First));
			Assert.Equal(1, Module1._initatexit_m());
			Order = "";
			Module1._atexit_m(&First);
			// Forty-one entries push the list's capacity to 64.
			for (int i = 0; i < 40; i++) {
				Module1._atexit_m(&Second);
			}
			Assert.Equal(64UL, Module1.exitListSize);
			// The exit callback runs entries newest first, so the forty Seconds come before First.
			// Afterwards the list start is null and the lock object is gone.
			Module1._exit_callback();
			Assert.Equal(new string('2', 40) + "1", Order);
			Assert.True(Module1.onExitBegin == null);
			Assert.False(Module1.HasLockObject());

			// With no lock object, TryEnterLock fails. Once AcquireLockAndCheck succeeds, entering
			// and exiting succeed, and ReleaseLock leaves no lock object behind.
			Assert.True(Module1.TryEnterLock() == false);
			Assert.True(Module1.AcquireLockAndCheck());
			Assert.True(Module1.TryEnterLock());
			Assert.True(Module1.TryExitLock());
			Module1.ReleaseLock();
			Assert.False(Module1.HasLockObject());

			// Tidying with a null argument leaves the facet registry's head null.
			Module1.TidyFacetRegistry(null);
			Assert.True(Module1.facetRegistryHead == null);
			Reset();
		}

		private static string Order;

		private static void First() {
			Order += "1";
		}

		private static void Second() {
			Order += "2";
		}

		[Fact]
		public void SpecFilterCoversOneScan() {
			// A filter for one scan lists only that scan id with spectrum type 2. The flag
			// switches the desired storage type between 2 and 3.
			var filter = Module1.CreateSpecFilter(42, true);
			Assert.Equal(new[] { 42 }, filter.ScanIds);
			Assert.Equal(2, (int)filter.SpectrumType);
			Assert.Equal(2, (int)filter.DesiredMSStorageType);
			Assert.Equal(3, (int)Module1.CreateSpecFilter(1, false).DesiredMSStorageType);
		}

		/// <summary>
		/// Puts back the static counters, flags, progress states, startup state and lock that the
		/// load, exit and lock tests change. Held lock counts are released one by one before the
		/// lock object is freed.
		/// </summary>
		private static void Reset() {
			Module1.ResetExitCounter();
			Module1.ResetExitGuard();
			Module1.ClearLoadedFlag();
			Module1.ResetLoadProgress();
			Module1.ResetUnloadProgress();
			Module1.ResetRegistrationProgress();
			Module1.ResetInitProgress();
			Module1.domainCount = 0;
			Module1.isInitialized = false;
			Module1.initializedPerProcess = false;
			Module1.initializedNative = false;
			Module1.nativeCrtInitialized = false;
			Module1.__native_startup_state = __enative_startup_state.__uninitialized;
			while (Module1.lockCount > 0) {
				Module1.ReleaseLockCount();
			}
			Module1.FreeLockObject();
			Module1.lockCount = 0;
		}
	}
}
