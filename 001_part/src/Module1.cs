/*
 * Static helpers let managed wrappers work on native objects through raw pointers into
 * NativeLayouts structures and pwiz native types. Native memory is reached by pointer arithmetic
 * and released through the imported delete entry point; the typed Delete helpers run the matching
 * destroy routine first, and the node allocators check the byte size for 64-bit overflow before
 * calling @new. String vectors are walked by taking a begin iterator, reading the element it holds
 * and stepping it 32 bytes, with IteratorsEqual comparing positions, while GetStringAt and
 * GetDoubleAt index directly. Many methods are thin forwarders that add a default iterator tag, or
 * cast an object pointer to its ParamContainer part, before calling another routine. The
 * ValidateCopyTo family checks whether a managed array can receive elementCount elements starting
 * at arrayIndex, and throws the standard argument exceptions when it cannot. A few converters
 * widen an int into another numeric type and report success.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

static internal partial class Module1 {
	/// <summary>
	/// DestroyCVParam and DestroyUserParam have no DllImport, so their bodies are bound outside
	/// this class. DeleteCVParam and DeleteUserParam call them on an object before its memory goes
	/// to delete.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void DestroyCVParam(pwiz.data.CVParam* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void DestroyUserParam(pwiz.data.UserParam* p0);
	/// <summary>
	/// Every release in this class ends here: FreeHeldPointer, FreeNode and the Delete helpers all
	/// call it. Cdecl matches the native entry. SetLastError makes the runtime capture the native
	/// last-error value after each call, readable through Marshal.GetLastWin32Error.
	/// SuppressUnmanagedCodeSecurity skips the code access security stack walk on each call.
	/// </summary>
	[DllImport("ag_std_file_.dll", EntryPoint="delete", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void delete(void* p0);
	static internal unsafe void delete(void* block, void* place) {
	}
	static internal unsafe NativeLayouts._Ignore* exy(NativeLayouts._Ignore* a) {
		return a;
	}
	/// <summary>
	/// Reads the first pointer-sized field of the count object and passes it to exx only when it is
	/// non-zero. A count whose first field is zero therefore makes no call at all.
	/// </summary>
	static internal unsafe void DestroySharedCount(boost.detail.shared_count* a) {
		var _Ptr_rep = *(sbyte**)a;
		if ((ulong)_Ptr_rep != 0UL) {
			exx(_Ptr_rep);
		}
	}
	/// <summary>
	/// Move-assigns by running fau on a with (true, 0UL) and then fap with _Right. When both
	/// pointers name the same object, neither helper runs and a comes back unchanged. The result is
	/// a itself, so callers can chain assignments.
	/// </summary>
	static internal unsafe NativeLayouts.NativeString* MoveAssignString(NativeLayouts.NativeString* a, NativeLayouts.NativeString* _Right) {
		if (a != _Right) {
			fau(a, true, 0UL);
			fap(a, _Right);
		}
		return a;
	}
	/// <summary>
	/// Runs only the first step of MoveAssignString's assignment on a.
	/// </summary>
	static internal unsafe void TidyString(NativeLayouts.NativeString* a) {
		fau(a, true, 0UL);
	}
	/// <summary>
	/// Uses the same self-assignment guard as MoveAssignString. Here a single faq call is the whole
	/// assignment, with 0UL and UInt64.MaxValue as its last two arguments, and a is returned.
	/// </summary>
	static internal unsafe NativeLayouts.NativeString* CopyAssignString(NativeLayouts.NativeString* a, NativeLayouts.NativeString* _Right) {
		if (a != _Right) {
			faq(a, _Right, 0UL, UInt64.MaxValue);
		}
		return a;
	}
	static internal unsafe void ezh(NativeLayouts.aq* a) {
		fba(a);
	}
	static internal unsafe void ezn(NativeLayouts.NativeStringVector* a) {
		fbi(a);
	}
	/// <summary>
	/// The vector's first field holds the address of element 0, and elements are 32 bytes apart. So
	/// _Pos 3 yields that address plus 96. _Pos is never compared with the vector's size, so the
	/// caller must keep it in range.
	/// </summary>
	static internal unsafe NativeLayouts.NativeString* GetStringAt(NativeLayouts.NativeStringVector* a, ulong _Pos) {
		return ((NativeLayouts.NativeString*)(((long)_Pos) * 32L + ((byte*)(*(NativeLayouts.NativeString**)a))));
	}
	/// <summary>
	/// Compares only the element pointers stored in the two iterators, not the strings they point
	/// at. Two iterators into different vectors are therefore unequal even when the strings they
	/// reach hold the same text.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool IteratorsEqual(NativeLayouts.NativeStringIterator* a, NativeLayouts.NativeStringIterator* _Right) {
		return *(NativeLayouts.NativeString**)a == *(NativeLayouts.NativeString**)_Right;
	}
	static internal unsafe void ezv(NativeLayouts.bf* a) {
		fbp(a);
	}
	static internal unsafe void faa(NativeLayouts.bi* a) {
		fbt(a);
	}
	/// <summary>
	/// Frees the block whose address sits in the first pointer-sized field of a, not a itself. The
	/// field keeps its old value afterwards, so the same holder must not be passed here a second
	/// time.
	/// </summary>
	static internal unsafe void FreeHeldPointer(NativeLayouts.NativeBlock16_16* a) {
		delete(*(void**)a);
	}
	/// <summary>
	/// Behaves like the NativeBlock16_16 overload; only the holder type differs.
	/// </summary>
	static internal unsafe void FreeHeldPointer(NativeLayouts.NativeBlock16_18* a) {
		delete(*(void**)a);
	}
	static internal unsafe NativeLayouts.cp* fav(NativeLayouts.cp* a) {
		return a;
	}
	/// <summary>
	/// Copies the vector's first pointer field into the caller-supplied iterator b and returns b,
	/// so the iterator starts at element 0. A walk then pairs GetIteratorElement, to read, with
	/// AdvanceIterator, to step. The caller supplies the end position for IteratorsEqual, since
	/// none is built here.
	/// </summary>
	static internal unsafe NativeLayouts.NativeStringIterator* GetStringVectorBegin(NativeLayouts.NativeStringVector* a, NativeLayouts.NativeStringIterator* b) {
		*(NativeLayouts.NativeString**)b = *(NativeLayouts.NativeString**)a;
		return b;
	}
	/// <summary>
	/// Returns the stored pointer itself, so the NativeString is the one in the vector's storage,
	/// reached in place and not copied.
	/// </summary>
	static internal unsafe NativeLayouts.NativeString* GetIteratorElement(NativeLayouts.NativeStringIterator* a) {
		return *(NativeLayouts.NativeString**)a;
	}
	/// <summary>
	/// Advances the iterator by one 32-byte element, the same stride used by GetStringAt.
	/// </summary>
	static internal unsafe NativeLayouts.NativeStringIterator* AdvanceIterator(NativeLayouts.NativeStringIterator* a) {
		*(byte**)a += 32;
		return a;
	}
	/// <summary>
	/// Returns the node's memory to delete. NativeBlock72_45 is also the type that
	/// Allocate72ByteNodes returns.
	/// </summary>
	static internal unsafe void FreeNode(NativeLayouts.cu* a, NativeLayouts.NativeBlock72_45* _Pnode) {
		delete(_Pnode);
	}
	/// <summary>
	/// Does the same for NativeBlock96_46, the type returned by Allocate96ByteNodes.
	/// </summary>
	static internal unsafe void FreeNode(NativeLayouts.db* a, NativeLayouts.NativeBlock96_46* _Pnode) {
		delete(_Pnode);
	}
	/// <summary>
	/// Equal when the first pointer fields match; IteratorsDiffer is the exact negation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool IteratorsEqual(NativeLayouts.NativeBlock8_32* a, NativeLayouts.NativeBlock8_32* _Right) {
		return *(void**)a == *(void**)_Right;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool IteratorsDiffer(NativeLayouts.NativeBlock8_32* a, NativeLayouts.NativeBlock8_32* _Right) {
		return !(*(void**)a == *(void**)_Right);
	}
	/// <summary>
	/// The checks run in a fixed order, so the first rule that fails decides the exception: null
	/// array, rank, lower bound, negative start index, then the two space checks. Nothing is copied
	/// and the array is not modified; the method either throws or returns.
	/// </summary>
	static internal void ValidateCopyToCVIDs(pwiz.CLI.cv.CVID[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   // Every count from 2147483647 upward is rejected here. This also keeps the (int) cast in
	   // the next check exact, because any value that reaches the cast fits in an int.
	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   // Worked example: with Length 10 and arrayIndex 7, 3 slots remain, so elementCount 4 throws
	   // and 3 passes. An arrayIndex past the end, such as 12 in a 10-element array, gives -2 and
	   // fails for every count, including 0. arrayIndex equal to Length with count 0 passes.
	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for string arrays.
	/// </summary>
	static internal void ValidateCopyToStrings(string[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   // Only the array reference and its bounds are examined. Existing contents, including null
	   // slots, do not affect the result.
	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Forwards to fie with a default iterator tag; CopyStringsUnchecked does the same.
	/// </summary>
	static internal unsafe NativeLayouts.NativeString* CopyStrings(NativeLayouts.NativeString* _First, NativeLayouts.NativeString* _Last, NativeLayouts.NativeString* _Dest, NativeLayouts.cx* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fie(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	/// <summary>
	/// The result is true exactly when ezd returns 0 for the string and the native character
	/// pointer. Any non-zero result, of either sign, means unequal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool StringEquals(NativeLayouts.NativeString* _Left, sbyte* _Right) {
		return !(ezd(_Left, _Right) != 0);
	}
	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for CV arrays.
	/// </summary>
	static internal void ValidateCopyToCVs(pwiz.CLI.cv.CV[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   // With elementCount 0, every arrayIndex from 0 up to array.Length passes. An empty source
	   // can therefore name the position just past the last slot.
	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for ParamGroup arrays.
	/// </summary>
	static internal void ValidateCopyToParamGroups(pwiz.CLI.data.ParamGroup[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for CVParam arrays.
	/// </summary>
	static internal void ValidateCopyToCVParams(pwiz.CLI.data.CVParam[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   // A negative arrayIndex is the only case that raises ArgumentOutOfRangeException. A null
	   // array raises ArgumentNullException, and the shape and space failures raise
	   // ArgumentException.
	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for UserParam arrays.
	/// </summary>
	static internal void ValidateCopyToUserParams(pwiz.CLI.data.UserParam[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	static internal unsafe void DestroyCVIDRange(pwiz.cv.CVID* _First, pwiz.cv.CVID* _Last, NativeLayouts.cq* _Al) {
	}
	static internal unsafe NativeLayouts.NativeBlock72_45* Allocate72ByteNodes(ulong _Count, NativeLayouts.NativeBlock72_45* _ResultArg) {
		void* _Ptr = null;
		if (_Count != 0UL) {
			// Rejects a count whose byte size would overflow 64 bits. 256204778801521550 is
			// UInt64.MaxValue / 72 rounded down, so 256204778801521550 * 72 = 18446744073709551600
			// still fits and one more element would wrap. A count of 0 skips allocation and
			// returns null without calling ReportAllocationFailure.
			if (256204778801521550UL < _Count) {
				ReportAllocationFailure();
				return null;
			}
			// The multiply cannot wrap once the bound check has passed. For example, a count of 3
			// asks @new for 216 bytes.
			_Ptr = @new(_Count * 72UL);
			// A failed allocation takes the same path as an oversized count: ReportAllocationFailure is
			// called, then null is returned.
			if (_Ptr == null) {
				ReportAllocationFailure();
				return null;
			}
		}
		return (NativeLayouts.NativeBlock72_45*)_Ptr;
	}
	static internal unsafe NativeLayouts.NativeBlock96_46* Allocate96ByteNodes(ulong _Count, NativeLayouts.NativeBlock96_46* _ResultArg) {
		void* _Ptr = null;
		if (_Count != 0UL) {
			// 192153584101141162 is UInt64.MaxValue / 96 rounded down. Times 96 it gives
			// 18446744073709551552, which still fits, and one more element would wrap. Zero
			// counts, oversized counts and failed allocations take the same paths as in
			// Allocate72ByteNodes.
			if (192153584101141162UL < _Count) {
				ReportAllocationFailure();
				return null;
			}
			// After the bound check, a count of 2 requests 192 bytes.
			_Ptr = @new(_Count * 96UL);
			if (_Ptr == null) {
				ReportAllocationFailure();
				return null;
			}
		}
		return (NativeLayouts.NativeBlock96_46*)_Ptr;
	}
	/// <summary>
	/// The allocators return null right after calling this import. If it returns at all, their
	/// callers receive null instead of a block.
	/// </summary>
	[DllImport("ag_std_file_.dll", EntryPoint="iqm", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern void ReportAllocationFailure();
	/// <summary>
	/// Forwards to fig with a default _Nonscalar_ptr_iterator_tag; fgt repeats the same body.
	/// </summary>
	static internal unsafe boost.bb* ffp(boost.bb* _First, boost.bb* _Last, boost.bb* _Dest, NativeLayouts.dc* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fig(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	/// <summary>
	/// Forwards to fii with a default iterator tag; CopyCVParamsUnchecked does the same.
	/// </summary>
	static internal unsafe pwiz.data.CVParam* CopyCVParams(pwiz.data.CVParam* _First, pwiz.data.CVParam* _Last, pwiz.data.CVParam* _Dest, NativeLayouts.df* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fii(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	/// <summary>
	/// Forwards to fik with a default iterator tag; CopyUserParamsUnchecked does the same.
	/// </summary>
	static internal unsafe pwiz.data.UserParam* CopyUserParams(pwiz.data.UserParam* _First, pwiz.data.UserParam* _Last, pwiz.data.UserParam* _Dest, NativeLayouts.di* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fik(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	/// <summary>
	/// Forwards to fim with a default iterator tag; CopyCVsUnchecked does the same.
	/// </summary>
	static internal unsafe pwiz.cv.CV* CopyCVs(pwiz.cv.CV* _First, pwiz.cv.CV* _Last, pwiz.cv.CV* _Dest, NativeLayouts.dl* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fim(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	static internal unsafe NativeLayouts.NativeString* CopyStringsUnchecked(NativeLayouts.NativeString* _First, NativeLayouts.NativeString* _Last, NativeLayouts.NativeString* _Dest, NativeLayouts.cx* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fie(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	static internal unsafe boost.bb* fgt(boost.bb* _First, boost.bb* _Last, boost.bb* _Dest, NativeLayouts.dc* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fig(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	static internal unsafe pwiz.data.CVParam* CopyCVParamsUnchecked(pwiz.data.CVParam* _First, pwiz.data.CVParam* _Last, pwiz.data.CVParam* _Dest, NativeLayouts.df* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fii(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	static internal unsafe pwiz.data.UserParam* CopyUserParamsUnchecked(pwiz.data.UserParam* _First, pwiz.data.UserParam* _Last, pwiz.data.UserParam* _Dest, NativeLayouts.di* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fik(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	static internal unsafe pwiz.cv.CV* CopyCVsUnchecked(pwiz.cv.CV* _First, pwiz.cv.CV* _Last, pwiz.cv.CV* _Dest, NativeLayouts.dl* _Al) {
		var _UFirst_cat = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return fim(_First, _Last, _Dest, _Al, _UFirst_cat);
	}
	static internal unsafe void* fhh(boost.detail.ed* a, type_info* x) {
		return null;
	}
	static internal unsafe void* fhi(boost.detail.ed* a) {
		return null;
	}
	static internal unsafe void* fhk(boost.detail.ee* a, type_info* x) {
		return null;
	}
	static internal unsafe void* fhl(boost.detail.ee* a) {
		return null;
	}
	/// <summary>
	/// Uses C#'s implicit int-to-float conversion, which rounds magnitudes above 2^24; for example,
	/// 16777217 becomes 16777216. The method reports true for every input.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool ConvertIntToFloat(int* arg, float* result) {
		*result = *arg;
		return true;
	}
	/// <summary>
	/// Every int value is exactly representable as a double, so this conversion keeps the value and
	/// always reports true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool ConvertIntToDouble(int* arg, double* result) {
		*result = *arg;
		return true;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool ConvertIntToInt(int* arg, int* result) {
		*result = *arg;
		return true;
	}
	/// <summary>
	/// Reports true for every input. The two branches differ only in how the bits of the 64-bit
	/// result are produced.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool ConvertIntToUInt64(int* arg, ulong* result) {
		var i = *arg;
		// A negative int is stored as a sign-extended long. For example, -5 becomes -5 as a long,
		// which reads back as 18446744073709551611 through the ulong pointer.
		if (i < 0) {
			*(long*)result = -(long)(uint)(-i);
			return true;
		}
		*result = (uint)(i);
		// A non-negative value goes through uint and is zero-extended, so 7 stays 7.
		return true;
	}
	/// <summary>
	/// Null is skipped. DestroyCVParam runs on the object before delete frees its memory;
	/// reversing the order would hand DestroyCVParam freed memory.
	/// </summary>
	static internal unsafe void DeleteCVParam(pwiz.data.CVParam* x) {
		if (x != null) {
			DestroyCVParam(x);
			delete(x);
		}
	}
	/// <summary>
	/// Null is skipped. DestroyUserParam must run before delete for the same reason as in DeleteCVParam.
	/// </summary>
	static internal unsafe void DeleteUserParam(pwiz.data.UserParam* x) {
		if (x != null) {
			DestroyUserParam(x);
			delete(x);
		}
	}
	/// <summary>
	/// Null is skipped. DestroyParamGroup must run before delete for the same reason as in DeleteCVParam.
	/// </summary>
	static internal unsafe void DeleteParamGroup(pwiz.data.ParamGroup* x) {
		if (x != null) {
			DestroyParamGroup(x);
			delete(x);
		}
	}
	static internal unsafe pwiz.util.IterationListener.Status UpdateIterationListener(pwiz.util.IterationListener* a, pwiz.util.IterationListener.UpdateMessage* updateMessage) {
		return (pwiz.util.IterationListener.Status)0;
	}
	static internal unsafe void* fjv(boost.detail.gr* a, type_info* x) {
		return null;
	}
	static internal unsafe void* fjw(boost.detail.gr* a) {
		return null;
	}
	/// <summary>
	/// Equality rests on the first int of each object alone. Two modifications that agree there but
	/// differ in later fields compare equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	static internal unsafe bool ModificationsEqual(pwiz.data.unimod.Modification* lhs, pwiz.data.unimod.Modification* rhs) {
		return *(int*)lhs == *(int*)rhs;
	}
	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for MassAbundance arrays.
	/// </summary>
	static internal void ValidateCopyToMassAbundances(pwiz.CLI.chemistry.MassAbundance[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Modification arrays.
	/// </summary>
	static internal void ValidateCopyToModifications(pwiz.CLI.data.unimod.Modification[] array, int arrayIndex, ulong elementCount)
	{
	   // When several rules fail at once, only the first check fires. For example, a null array
	   // with arrayIndex -1 reports ArgumentNullException, not the index error.
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Specificity arrays.
	/// </summary>
	static internal void ValidateCopyToSpecificities(pwiz.CLI.data.unimod.Modification.Specificity[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	static internal unsafe void fkk(void* s) {
	}
	/// <summary>
	/// The pointer cast adds no offset, so this relies on the ParamContainer part sitting at the
	/// start of a Contact. fld receives both containers, and a is returned so calls can be chained.
	/// </summary>
	static internal unsafe pwiz.msdata.Contact* CombineContactParams(pwiz.msdata.Contact* a, pwiz.msdata.Contact* source) {
		fld((pwiz.data.ParamContainer*)a, (pwiz.data.ParamContainer*)source);
		return a;
	}
	/// <summary>
	/// Reinterprets the ComponentList pointer as NativeLayouts.ib, with no offset, before handing
	/// it to frn.
	/// </summary>
	static internal unsafe void fli(pwiz.msdata.ComponentList* a) {
		frn((NativeLayouts.ib*)a);
	}
	/// <summary>
	/// Follows the same pattern as CombineContactParams. The zero-offset cast rule applies equally
	/// to Target, ScanWindow, SelectedIon and IsolationWindow in the methods below.
	/// </summary>
	static internal unsafe pwiz.msdata.Target* CombineTargetParams(pwiz.msdata.Target* a, pwiz.msdata.Target* source) {
		fld((pwiz.data.ParamContainer*)a, (pwiz.data.ParamContainer*)source);
		return a;
	}
	static internal unsafe pwiz.msdata.ScanWindow* CombineScanWindowParams(pwiz.msdata.ScanWindow* a, pwiz.msdata.ScanWindow* source) {
		fld((pwiz.data.ParamContainer*)a, (pwiz.data.ParamContainer*)source);
		return a;
	}
	static internal unsafe pwiz.msdata.SelectedIon* CombineSelectedIonParams(pwiz.msdata.SelectedIon* a, pwiz.msdata.SelectedIon* source) {
		fld((pwiz.data.ParamContainer*)a, (pwiz.data.ParamContainer*)source);
		return a;
	}
	/// <summary>
	/// Passes the ParamContainer part to eyx rather than fld, unlike CombineIsolationWindowParams below.
	/// </summary>
	[SpecialName]
	static internal unsafe pwiz.msdata.IsolationWindow* fmd(pwiz.msdata.IsolationWindow* a, pwiz.msdata.IsolationWindow* source) {
		eyx((pwiz.data.ParamContainer*)a, (pwiz.data.ParamContainer*)source);
		return a;
	}
	static internal unsafe pwiz.msdata.IsolationWindow* CombineIsolationWindowParams(pwiz.msdata.IsolationWindow* a, pwiz.msdata.IsolationWindow* source) {
		fld((pwiz.data.ParamContainer*)a, (pwiz.data.ParamContainer*)source);
		return a;
	}
	static internal unsafe void fms(NativeLayouts.hu* a) {
		frf(a);
	}
	static internal unsafe void fns(NativeLayouts.iz* a) {
		frz(a);
	}
	static internal unsafe void foi(NativeLayouts.NativeDoubleVector* a) {
		fsk(a);
	}
	/// <summary>
	/// Indexes the same way as GetStringAt but with an 8-byte stride, so _Pos 5 gives the base
	/// address plus 40. There is no range check, so _Pos must be below the vector's element count.
	/// </summary>
	static internal unsafe double* GetDoubleAt(NativeLayouts.NativeDoubleVector* a, ulong _Pos) {
		return ((double*)(((long)_Pos) * 8L + ((byte*)(*(double**)a))));
	}
	static internal unsafe void fos(NativeLayouts.jc* a) {
		fsp(a);
	}
	static internal unsafe void fox(NativeLayouts.jf* a) {
		fst(a);
	}
	static internal unsafe void fpl(NativeLayouts.kb* a) {
		ftc(a);
	}
	static internal unsafe void fpq(NativeLayouts.kg* a) {
		ftf(a);
	}
	/// <summary>
	/// Rebuilds _Mode as a different bit set. Bit 1 clear starts from 4, otherwise from 0. Bit 2
	/// clear adds 2, bit 8 carries over as 8, and bit 4 becomes 16. Every other bit is dropped.
	/// Traced: _Mode 0 gives 6, _Mode 3 gives 0, _Mode 4 gives 22 and _Mode 9 gives 10.
	/// </summary>
	static internal unsafe int MapOpenModeFlags(NativeLayouts.lc* a, int _Mode) {
		var num = ((_Mode & 1) != 0) ? 0 : 4;
		if ((_Mode & 2) == 0) {
			num = (num | 2);
		}
		// Bit 8 keeps its own position, while bit 4 in the next test moves up to 16. The two tests
		// cannot collide in the result.
		if ((_Mode & 8) != 0) {
			num = (num | 8);
		}
		if ((_Mode & 4) != 0) {
			num = (num | 16);
		}
		return num;
	}
	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for SourceFile arrays.
	/// </summary>
	static internal void ValidateCopyToSourceFiles(pwiz.CLI.msdata.SourceFile[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   // Both space failures share the message "Insufficient space". The message alone does not
	   // tell an oversized count apart from a destination that is too short.
	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Contact arrays.
	/// </summary>
	static internal void ValidateCopyToContacts(pwiz.CLI.msdata.Contact[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Component arrays.
	/// </summary>
	static internal void ValidateCopyToComponents(pwiz.CLI.msdata.Component[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Target arrays.
	/// </summary>
	static internal void ValidateCopyToTargets(pwiz.CLI.msdata.Target[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for ProcessingMethod arrays.
	/// </summary>
	static internal void ValidateCopyToProcessingMethods(pwiz.CLI.msdata.ProcessingMethod[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for ScanWindow arrays.
	/// </summary>
	static internal void ValidateCopyToScanWindows(pwiz.CLI.msdata.ScanWindow[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Scan arrays.
	/// </summary>
	static internal void ValidateCopyToScans(pwiz.CLI.msdata.Scan[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for SelectedIon arrays.
	/// </summary>
	static internal void ValidateCopyToSelectedIons(pwiz.CLI.msdata.SelectedIon[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Precursor arrays.
	/// </summary>
	static internal void ValidateCopyToPrecursors(pwiz.CLI.msdata.Precursor[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Product arrays.
	/// </summary>
	static internal void ValidateCopyToProducts(pwiz.CLI.msdata.Product[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   // Worked example: an empty array with arrayIndex 0 and elementCount 1 reaches this check
	   // with 0 - 0 = 0 slots, and 0 < 1 throws.
	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for double arrays.
	/// </summary>
	static internal void ValidateCopyToDoubles(double[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for BinaryDataArray arrays.
	/// </summary>
	static internal void ValidateCopyToBinaryDataArrays(pwiz.CLI.msdata.BinaryDataArray[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for MZIntensityPair arrays.
	/// </summary>
	static internal void ValidateCopyToMZIntensityPairs(pwiz.CLI.msdata.MZIntensityPair[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for TimeIntensityPair arrays.
	/// </summary>
	static internal void ValidateCopyToTimeIntensityPairs(pwiz.CLI.msdata.TimeIntensityPair[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   // Passing these checks only says the slots exist. Nothing here copies elements or reserves
	   // them.
	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for int arrays.
	/// </summary>
	static internal void ValidateCopyToInts(int[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Spectrum arrays.
	/// </summary>
	static internal void ValidateCopyToSpectra(pwiz.CLI.msdata.Spectrum[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Chromatogram arrays.
	/// </summary>
	static internal void ValidateCopyToChromatograms(pwiz.CLI.msdata.Chromatogram[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for Sample arrays.
	/// </summary>
	static internal void ValidateCopyToSamples(pwiz.CLI.msdata.Sample[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}

	/// <summary>
	/// Same destination checks as ValidateCopyToCVIDs, for InstrumentConfiguration arrays.
	/// </summary>
	static internal void ValidateCopyToInstrumentConfigurations(pwiz.CLI.msdata.InstrumentConfiguration[] array, int arrayIndex, ulong elementCount)
	{
	   if (array == null) {
	      throw new ArgumentNullException("array");
	   }

	   if (array.Rank != 1) {
	      throw new ArgumentException("Array must be of rank 1");
	   }

	   if (array.GetLowerBound(0) != 0) {
	      throw new ArgumentException("Array must have lower bound 0");
	   }

	   if (arrayIndex < 0) {
	      throw new ArgumentOutOfRangeException("arrayIndex");
	   }

	   if (elementCount >= 2147483647UL) {
	      throw new ArgumentException("Insufficient space");
	   }

	   // With Length 4, arrayIndex 1 and elementCount 3, the 3 remaining slots exactly fit and the
	   // method returns normally.
	   if ((array.Length - arrayIndex) < (int)elementCount) {
	      throw new ArgumentException("Insufficient space");
	   }
	}
}
