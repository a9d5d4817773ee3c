/*
 * Thin managed wrappers over native routines, plus argument checks and managed-object handles used
 * at the managed/native boundary. Most unsafe methods rebuild a default tag or reinterpret a
 * pointer, then forward the pointer range, buffer or object to a native helper and return its
 * result unchanged. The ValidateCopyTo* methods check a caller's array, start index and element
 * count before a copy into a managed array. The Allocate/Set/Get/Free handle methods keep a
 * GCHandle value in the first eight bytes of a native handle struct. They must be used in that
 * order: allocate, set or read the target, then free exactly once.
 */
using dordalio = pwiz;
internal unsafe partial class Module1
{
	/// <summary>
	/// Declared extern with MethodImplOptions.Unmanaged and no body, so the runtime binds it to
	/// native code; PreserveSig keeps the signature as written, and SuppressUnmanagedCodeSecurity
	/// skips the per-call security stack walk.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity()]
	internal static extern void DestroyVectorStorage(NativeLayouts.NativeVectorStorage* p0);
	/// <summary>
	/// Base-storage counterpart of the extern above; DestroyStringStorage reaches native code
	/// through this one, DestroyStringStorageHandle through the other.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.Unmanaged), System.Security.SuppressUnmanagedCodeSecurity()]
	internal static extern void DestroyVectorStorageBase(NativeLayouts.NativeVectorStorageBase* p0);
	
	/// <summary>
	/// Forwards the element range from _First to _Last, the destination start and the allocator to
	/// gxj, and returns gxj's pointer as is; no bounds or null checks happen here, so the caller
	/// must supply a valid range and enough destination room.
	/// </summary>
	internal static unsafe dordalio.proteome.Modification* CopyModifications(dordalio.proteome.Modification* _First, dordalio.proteome.Modification* _Last, dordalio.proteome.Modification* _Dest, NativeLayouts.ModificationAllocator* _Al)
	{
		// A fresh default tag value is built on every call and handed through untouched; only
		// gxj's use of it matters.
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return gxj(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Same forwarding pattern as CopyModifications, for ProteomeEntry ranges, routed to gxl.
	/// </summary>
	internal static unsafe boost.ProteomeEntry* CopyProteomeEntries(boost.ProteomeEntry* _First, boost.ProteomeEntry* _Last, boost.ProteomeEntry* _Dest, NativeLayouts.ProteomeEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return gxl(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Same forwarding pattern for MassAbundance ranges, routed to gxg.
	/// </summary>
	internal static unsafe dordalio.chemistry.MassAbundance* CopyMassAbundances(dordalio.chemistry.MassAbundance* _First, dordalio.chemistry.MassAbundance* _Last, dordalio.chemistry.MassAbundance* _Dest, NativeLayouts.MassAbundanceAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return gxg(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the identical gxj call with the same arguments as CopyModifications, so callers get
	/// the same result from either name.
	/// </summary>
	internal static unsafe dordalio.proteome.Modification* CopyModificationsUnchecked(dordalio.proteome.Modification* _First, dordalio.proteome.Modification* _Last, dordalio.proteome.Modification* _Dest, NativeLayouts.ModificationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return gxj(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Identical call to CopyProteomeEntries; both routes reach gxl with the same arguments.
	/// </summary>
	internal static unsafe boost.ProteomeEntry* CopyProteomeEntriesUnchecked(boost.ProteomeEntry* _First, boost.ProteomeEntry* _Last, boost.ProteomeEntry* _Dest, NativeLayouts.ProteomeEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return gxl(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Reinterprets the index list pointer as a ResultBlock pointer without conversion and passes
	/// it to fsz; the address is unchanged and nothing is checked for null here.
	/// </summary>
	internal static unsafe void ReleaseIndexList(dordalio.proteome.IndexList* list)
	{
		fsz((NativeLayouts.ResultBlock*)(list));
	}
	
	internal static unsafe void* CastNullSharedCountBase(boost.detail.SharedCountBase* count, type_info* type)
	{
		return null;
	}
	
	internal static unsafe void* GetNullSharedCountBase(boost.detail.SharedCountBase* count)
	{
		return null;
	}
	
	internal static unsafe void FreeRawBlock(void* s)
	{
	}
	
	/// <summary>
	/// Passes the address of gyq to _atexit_m; each call passes the same address again, and nothing
	/// here guards against repeat calls.
	/// </summary>
	internal static unsafe void RegisterExitHandler()
	{
		_atexit_m(&gyq);
	}
	
	internal static unsafe void ResetProteomeDataFileSharedPointers(boost.SharedPointerOwner* ppx, dordalio.proteome.ProteomeDataFile* p)
	{
	}
	
	internal static unsafe void* CastNullSharedCountDerived(boost.detail.SharedCountDerived* count, type_info* type)
	{
		return null;
	}
	
	internal static unsafe void* GetNullSharedCountDerived(boost.detail.SharedCountDerived* count)
	{
		return null;
	}
	
	internal static unsafe void* CastNullWeakCountBase(boost.detail.WeakCountBase* count, type_info* type)
	{
		return null;
	}
	
	internal static unsafe void* GetNullWeakCountBase(boost.detail.WeakCountBase* count)
	{
		return null;
	}
	
	/// <summary>
	/// Reinterprets both Validation pointers as ParamContainer pointers at the same addresses and
	/// lets fld act on them. It returns target so the call can be used as an expression.
	/// </summary>
	internal static unsafe dordalio.tradata.Validation* CombineValidationParams(dordalio.tradata.Validation* target, dordalio.tradata.Validation* source)
	{
		fld((dordalio.data.ParamContainer*)(target), (dordalio.data.ParamContainer*)(source));
		// Returning the destination, not the source, lets callers chain further merges onto the
		// same object.
		return target;
	}
	
	/// <summary>
	/// Same pattern as CombineValidationParams for Interpretation objects, sharing the same fld
	/// call.
	/// </summary>
	internal static unsafe dordalio.tradata.Interpretation* CombineInterpretationParams(dordalio.tradata.Interpretation* target, dordalio.tradata.Interpretation* source)
	{
		fld((dordalio.data.ParamContainer*)(target), (dordalio.data.ParamContainer*)(source));
		return target;
	}
	
	internal static unsafe void DisposeTraData(dordalio.tradata.TraData* p)
	{
	}
	
	/// <summary>
	/// Hands the buffer straight to hes with no null check; each Destroy*Buffer method pairs one
	/// buffer layout type with its own helper, so they are not interchangeable.
	/// </summary>
	internal static unsafe void DestroyContactBuffer(NativeLayouts.RecordBlock* buffer)
	{
		hes(buffer);
	}
	
	/// <summary>
	/// Same pattern, pairing the CacheKeyBlock layout with hew.
	/// </summary>
	internal static unsafe void DestroyPublicationBuffer(NativeLayouts.CacheKeyBlock* buffer)
	{
		hew(buffer);
	}
	
	/// <summary>
	/// Same pattern, pairing SoftwareBuffer with hez.
	/// </summary>
	internal static unsafe void DestroySoftwareBuffer(NativeLayouts.SoftwareBuffer* buffer)
	{
		hez(buffer);
	}
	
	/// <summary>
	/// Same pattern, pairing BufferBlock with hfd.
	/// </summary>
	internal static unsafe void DestroyInstrumentBuffer(NativeLayouts.BufferBlock* buffer)
	{
		hfd(buffer);
	}
	
	/// <summary>
	/// Same pattern, pairing ProteinBuffer with hfh.
	/// </summary>
	internal static unsafe void DestroyProteinBuffer(NativeLayouts.ProteinBuffer* buffer)
	{
		hfh(buffer);
	}
	
	/// <summary>
	/// Same pattern, pairing HandleBlock with hfp.
	/// </summary>
	internal static unsafe void DestroyPeptideBuffer(NativeLayouts.HandleBlock* buffer)
	{
		hfp(buffer);
	}
	
	/// <summary>
	/// Checks that elementCount items fit into array starting at arrayIndex and throws on the first
	/// failed check. On success it returns without changing anything.
	/// </summary>
	internal static void ValidateCopyToContacts(dordalio.CLI.tradata.Contact[] array, int arrayIndex, ulong elementCount)
	{
		// A null array is rejected first, so the Rank and Length reads below never see null.
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		// A negative start index is rejected before the space check, which would otherwise accept
		// a negative index as extra room.
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		// The >= int.MaxValue test short-circuits before the cast, because casting a larger ulong
		// to int keeps only its low 32 bits: 4,294,967,297 would become 1 and pass. Worked case:
		// Length 10, arrayIndex 4 gives room 6, so count 6 passes and count 7 throws. An index
		// past the end fails even for count 0: Length 5, index 6 gives room -1, and -1 < 0 throws.
		// Index 5 with count 0 passes.
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same sequence of checks as ValidateCopyToContacts, for Publication arrays; count
	/// int.MaxValue itself is refused because the test is &gt;=.
	/// </summary>
	internal static void ValidateCopyToPublications(dordalio.CLI.tradata.Publication[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Software arrays; the order matters because the space test relies on the
	/// earlier null and negative-index rejections.
	/// </summary>
	internal static void ValidateCopyToSoftware(dordalio.CLI.tradata.Software[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for RetentionTime arrays; arrayIndex equal to Length with elementCount 0 passes,
	/// since room 0 is not below 0.
	/// </summary>
	internal static void ValidateCopyToRetentionTimes(dordalio.CLI.tradata.RetentionTime[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Validation arrays; each failure throws a distinct exception type or message
	/// so callers can tell the cases apart.
	/// </summary>
	internal static void ValidateCopyToValidations(dordalio.CLI.tradata.Validation[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Instrument arrays.
	/// </summary>
	internal static void ValidateCopyToInstruments(dordalio.CLI.tradata.Instrument[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Configuration arrays.
	/// </summary>
	internal static void ValidateCopyToConfigurations(dordalio.CLI.tradata.Configuration[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Interpretation arrays.
	/// </summary>
	internal static void ValidateCopyToInterpretations(dordalio.CLI.tradata.Interpretation[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Protein arrays.
	/// </summary>
	internal static void ValidateCopyToProteins(dordalio.CLI.tradata.Protein[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Modification arrays from the tradata namespace, not the proteome
	/// Modification used by CopyModifications.
	/// </summary>
	internal static void ValidateCopyToModifications(dordalio.CLI.tradata.Modification[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Peptide arrays.
	/// </summary>
	internal static void ValidateCopyToPeptides(dordalio.CLI.tradata.Peptide[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Compound arrays.
	/// </summary>
	internal static void ValidateCopyToCompounds(dordalio.CLI.tradata.Compound[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Transition arrays.
	/// </summary>
	internal static void ValidateCopyToTransitions(dordalio.CLI.tradata.Transition[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Same checks for Target arrays.
	/// </summary>
	internal static void ValidateCopyToTargets(dordalio.CLI.tradata.Target[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	internal static unsafe void ResetTraDataSharedPointers(boost.SharedPointerHolder* ppx, dordalio.tradata.TraData* p)
	{
	}
	
	/// <summary>
	/// Forwards a Validation range, destination and allocator to hll and returns its pointer; it
	/// uses the same pattern as the proteome copy wrappers above.
	/// </summary>
	internal static unsafe dordalio.tradata.Validation* CopyValidations(dordalio.tradata.Validation* _First, dordalio.tradata.Validation* _Last, dordalio.tradata.Validation* _Dest, NativeLayouts.ValidationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hll(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a tradata Modification range to hln; its allocator type is
	/// TraModificationAllocator, separate from the proteome ModificationAllocator.
	/// </summary>
	internal static unsafe dordalio.tradata.Modification* CopyTraModifications(dordalio.tradata.Modification* _First, dordalio.tradata.Modification* _Last, dordalio.tradata.Modification* _Dest, NativeLayouts.TraModificationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hln(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a ChemistryEntry range to hlp.
	/// </summary>
	internal static unsafe boost.ChemistryEntry* CopyChemistryEntries(boost.ChemistryEntry* _First, boost.ChemistryEntry* _Last, boost.ChemistryEntry* _Dest, NativeLayouts.ChemistryEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlp(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a RetentionTime range to hlr.
	/// </summary>
	internal static unsafe dordalio.tradata.RetentionTime* CopyRetentionTimes(dordalio.tradata.RetentionTime* _First, dordalio.tradata.RetentionTime* _Last, dordalio.tradata.RetentionTime* _Dest, NativeLayouts.RetentionTimeAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlr(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards an Interpretation range to hlu.
	/// </summary>
	internal static unsafe dordalio.tradata.Interpretation* CopyInterpretations(dordalio.tradata.Interpretation* _First, dordalio.tradata.Interpretation* _Last, dordalio.tradata.Interpretation* _Dest, NativeLayouts.InterpretationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlu(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a Configuration range to hlx.
	/// </summary>
	internal static unsafe dordalio.tradata.Configuration* CopyConfigurations(dordalio.tradata.Configuration* _First, dordalio.tradata.Configuration* _Last, dordalio.tradata.Configuration* _Dest, NativeLayouts.ConfigurationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlx(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a Target range to hlz.
	/// </summary>
	internal static unsafe dordalio.tradata.Target* CopyTargets(dordalio.tradata.Target* _First, dordalio.tradata.Target* _Last, dordalio.tradata.Target* _Dest, NativeLayouts.TargetAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlz(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a SpectrumEntry range to hmb.
	/// </summary>
	internal static unsafe boost.SpectrumEntry* CopySpectrumEntries(boost.SpectrumEntry* _First, boost.SpectrumEntry* _Last, boost.SpectrumEntry* _Dest, NativeLayouts.SpectrumEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmb(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a Publication range to hmd.
	/// </summary>
	internal static unsafe dordalio.tradata.Publication* CopyPublications(dordalio.tradata.Publication* _First, dordalio.tradata.Publication* _Last, dordalio.tradata.Publication* _Dest, NativeLayouts.PublicationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmd(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a MassEntry range to hmf.
	/// </summary>
	internal static unsafe boost.MassEntry* CopyMassEntries(boost.MassEntry* _First, boost.MassEntry* _Last, boost.MassEntry* _Dest, NativeLayouts.MassEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmf(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a ChromatogramEntry range to hmh.
	/// </summary>
	internal static unsafe boost.ChromatogramEntry* CopyChromatogramEntries(boost.ChromatogramEntry* _First, boost.ChromatogramEntry* _Last, boost.ChromatogramEntry* _Dest, NativeLayouts.ChromatogramEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmh(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a ScanEntry range to hmj.
	/// </summary>
	internal static unsafe boost.ScanEntry* CopyScanEntries(boost.ScanEntry* _First, boost.ScanEntry* _Last, boost.ScanEntry* _Dest, NativeLayouts.ScanEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmj(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a FeatureEntry range to hml.
	/// </summary>
	internal static unsafe boost.FeatureEntry* CopyFeatureEntries(boost.FeatureEntry* _First, boost.FeatureEntry* _Last, boost.FeatureEntry* _Dest, NativeLayouts.FeatureEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hml(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Forwards a Transition range to hmn.
	/// </summary>
	internal static unsafe dordalio.tradata.Transition* CopyTransitions(dordalio.tradata.Transition* _First, dordalio.tradata.Transition* _Last, dordalio.tradata.Transition* _Dest, NativeLayouts.TransitionAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmn(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hll call as CopyValidations with the same arguments.
	/// </summary>
	internal static unsafe dordalio.tradata.Validation* CopyValidationsUnchecked(dordalio.tradata.Validation* _First, dordalio.tradata.Validation* _Last, dordalio.tradata.Validation* _Dest, NativeLayouts.ValidationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hll(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hln call as CopyTraModifications.
	/// </summary>
	internal static unsafe dordalio.tradata.Modification* CopyTraModificationsUnchecked(dordalio.tradata.Modification* _First, dordalio.tradata.Modification* _Last, dordalio.tradata.Modification* _Dest, NativeLayouts.TraModificationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hln(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hlp call as CopyChemistryEntries.
	/// </summary>
	internal static unsafe boost.ChemistryEntry* CopyChemistryEntriesUnchecked(boost.ChemistryEntry* _First, boost.ChemistryEntry* _Last, boost.ChemistryEntry* _Dest, NativeLayouts.ChemistryEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlp(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hlr call as CopyRetentionTimes.
	/// </summary>
	internal static unsafe dordalio.tradata.RetentionTime* CopyRetentionTimesUnchecked(dordalio.tradata.RetentionTime* _First, dordalio.tradata.RetentionTime* _Last, dordalio.tradata.RetentionTime* _Dest, NativeLayouts.RetentionTimeAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlr(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hlu call as CopyInterpretations.
	/// </summary>
	internal static unsafe dordalio.tradata.Interpretation* CopyInterpretationsUnchecked(dordalio.tradata.Interpretation* _First, dordalio.tradata.Interpretation* _Last, dordalio.tradata.Interpretation* _Dest, NativeLayouts.InterpretationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlu(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hlx call as CopyConfigurations.
	/// </summary>
	internal static unsafe dordalio.tradata.Configuration* CopyConfigurationsUnchecked(dordalio.tradata.Configuration* _First, dordalio.tradata.Configuration* _Last, dordalio.tradata.Configuration* _Dest, NativeLayouts.ConfigurationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlx(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hlz call as CopyTargets.
	/// </summary>
	internal static unsafe dordalio.tradata.Target* CopyTargetsUnchecked(dordalio.tradata.Target* _First, dordalio.tradata.Target* _Last, dordalio.tradata.Target* _Dest, NativeLayouts.TargetAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hlz(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hmb call as CopySpectrumEntries.
	/// </summary>
	internal static unsafe boost.SpectrumEntry* CopySpectrumEntriesUnchecked(boost.SpectrumEntry* _First, boost.SpectrumEntry* _Last, boost.SpectrumEntry* _Dest, NativeLayouts.SpectrumEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmb(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hmd call as CopyPublications.
	/// </summary>
	internal static unsafe dordalio.tradata.Publication* CopyPublicationsUnchecked(dordalio.tradata.Publication* _First, dordalio.tradata.Publication* _Last, dordalio.tradata.Publication* _Dest, NativeLayouts.PublicationAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmd(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hmf call as CopyMassEntries.
	/// </summary>
	internal static unsafe boost.MassEntry* CopyMassEntriesUnchecked(boost.MassEntry* _First, boost.MassEntry* _Last, boost.MassEntry* _Dest, NativeLayouts.MassEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmf(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hmh call as CopyChromatogramEntries.
	/// </summary>
	internal static unsafe boost.ChromatogramEntry* CopyChromatogramEntriesUnchecked(boost.ChromatogramEntry* _First, boost.ChromatogramEntry* _Last, boost.ChromatogramEntry* _Dest, NativeLayouts.ChromatogramEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmh(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hmj call as CopyScanEntries.
	/// </summary>
	internal static unsafe boost.ScanEntry* CopyScanEntriesUnchecked(boost.ScanEntry* _First, boost.ScanEntry* _Last, boost.ScanEntry* _Dest, NativeLayouts.ScanEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmj(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hml call as CopyFeatureEntries.
	/// </summary>
	internal static unsafe boost.FeatureEntry* CopyFeatureEntriesUnchecked(boost.FeatureEntry* _First, boost.FeatureEntry* _Last, boost.FeatureEntry* _Dest, NativeLayouts.FeatureEntryAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hml(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hmn call as CopyTransitions.
	/// </summary>
	internal static unsafe dordalio.tradata.Transition* CopyTransitionsUnchecked(dordalio.tradata.Transition* _First, dordalio.tradata.Transition* _Last, dordalio.tradata.Transition* _Dest, NativeLayouts.TransitionAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hmn(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// For a non-null pointer, runs hou on the object and then passes it to delete. A null pointer
	/// is a no-op, so callers may pass null without checking.
	/// </summary>
	internal static unsafe void DeleteContact(dordalio.tradata.Contact* x)
	{
		if (x!=null)
		{
			// hou must run before delete, because after delete the pointer must not be touched
			// again.
			hou(x);
			delete(x);
		}
	}
	
	/// <summary>
	/// Same null-guarded two-step pattern as DeleteContact, with hov as the first step.
	/// </summary>
	internal static unsafe void DeleteSoftware(dordalio.tradata.Software* x)
	{
		if (x!=null)
		{
			hov(x);
			delete(x);
		}
	}
	
	/// <summary>
	/// Same pattern with how as the first step.
	/// </summary>
	internal static unsafe void DeleteInstrument(dordalio.tradata.Instrument* x)
	{
		if (x!=null)
		{
			how(x);
			delete(x);
		}
	}
	
	/// <summary>
	/// Same pattern with hox as the first step.
	/// </summary>
	internal static unsafe void DeleteProtein(dordalio.tradata.Protein* x)
	{
		if (x!=null)
		{
			hox(x);
			delete(x);
		}
	}
	
	/// <summary>
	/// Same pattern with hoy as the first step.
	/// </summary>
	internal static unsafe void DeletePeptide(dordalio.tradata.Peptide* x)
	{
		if (x!=null)
		{
			hoy(x);
			delete(x);
		}
	}
	
	/// <summary>
	/// Same pattern with hoz as the first step.
	/// </summary>
	internal static unsafe void DeleteCompound(dordalio.tradata.Compound* x)
	{
		if (x!=null)
		{
			hoz(x);
			delete(x);
		}
	}
	
	internal static unsafe void FreeVoidBlock(void* s)
	{
	}
	
	/// <summary>
	/// Passes the address of hpd to _atexit_m, the same mechanism RegisterExitHandler uses with
	/// gyq.
	/// </summary>
	internal static unsafe void RegisterCleanupHandler()
	{
		_atexit_m(&hpd);
	}
	
	internal static unsafe void ResetTraDataFileSharedPointers(boost.SharedPointerHolder* ppx, dordalio.tradata.TraDataFile* p)
	{
	}
	
	internal static unsafe void* CastNullDisposerBase(boost.detail.DisposerBase* disposer, type_info* type)
	{
		return null;
	}
	
	internal static unsafe void* GetNullDisposerBase(boost.detail.DisposerBase* disposer)
	{
		return null;
	}
	
	/// <summary>
	/// Same argument checks as the other ValidateCopyTo methods, for TraData arrays; with Length 3
	/// and arrayIndex 1, a count of 2 fits and a count of 3 throws "Insufficient space".
	/// </summary>
	internal static void ValidateCopyToTraDatas(dordalio.CLI.tradata.TraData[] array, int arrayIndex, ulong elementCount)
	{
		if (array==null)
		{
			throw new System.ArgumentNullException("array");
		}
		if (array.Rank != 1)
		{
			throw new System.ArgumentException("Array must be of rank 1");
		}
		if (array.GetLowerBound(0) != 0)
		{
			throw new System.ArgumentException("Array must have lower bound 0");
		}
		if (arrayIndex < 0)
		{
			throw new System.ArgumentOutOfRangeException("arrayIndex");
		}
		if (elementCount >= int.MaxValue || (array.Length - arrayIndex) < (int)elementCount)
		{
			throw new System.ArgumentException("Insufficient space");
		}
	}
	
	/// <summary>
	/// Forwards a SharedPointerHolder range, destination and allocator to hqs and returns its
	/// pointer.
	/// </summary>
	internal static unsafe boost.SharedPointerHolder* CopySharedPointerHolders(boost.SharedPointerHolder* _First, boost.SharedPointerHolder* _Last, boost.SharedPointerHolder* _Dest, NativeLayouts.SharedPointerHolderAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hqs(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Makes the same hqs call as CopySharedPointerHolders.
	/// </summary>
	internal static unsafe boost.SharedPointerHolder* CopySharedPointerHoldersUnchecked(boost.SharedPointerHolder* _First, boost.SharedPointerHolder* _Last, boost.SharedPointerHolder* _Dest, NativeLayouts.SharedPointerHolderAllocator* _Al)
	{
		NativeLayouts._Nonscalar_ptr_iterator_tag _Unchk = default(NativeLayouts._Nonscalar_ptr_iterator_tag);
		return hqs(_First, _Last, _Dest, _Al, _Unchk);
	}
	
	/// <summary>
	/// Reinterprets the string storage as vector storage base at the same address and hands it to
	/// the native base destroyer.
	/// </summary>
	internal static unsafe void DestroyStringStorage(NativeLayouts.NativeStringStorage* storage)
	{
		DestroyVectorStorageBase(((NativeLayouts.NativeVectorStorageBase*)(storage)));
	}
	
	/// <summary>
	/// Handle counterpart of DestroyStringStorage; it routes to DestroyVectorStorage instead of the
	/// base variant, so the two methods are not interchangeable.
	/// </summary>
	internal static unsafe void DestroyStringStorageHandle(NativeLayouts.NativeStringStorageHandle* storage)
	{
		DestroyVectorStorage(((NativeLayouts.NativeVectorStorage*)(storage)));
	}
	
	/// <summary>
	/// Creates a GCHandle with no target and writes its 64-bit value into the first eight bytes of
	/// the handle struct, overwriting whatever was there. It returns the same pointer so the call
	/// can be chained.
	/// </summary>
	[System.Security.SecuritySafeCritical(), System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe AnalystHandle* AllocateAnalystHandle(AnalystHandle* handle)
	{
		// GCHandle.Alloc with one argument makes a Normal handle; once a target is set, that
		// object stays alive until the handle is freed.
		System.IntPtr t = (System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(null));
		*((long*)(handle)) = t.ToInt64();
		// Nothing is recorded except those eight bytes; if they are overwritten before
		// FreeAnalystHandle runs, the earlier GCHandle can no longer be freed through this struct.
		return handle;
	}
	
	/// <summary>
	/// Releases the GCHandle stored in the struct and zeroes the slot so the struct no longer
	/// refers to it.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
	internal static unsafe void FreeAnalystHandle(AnalystHandle* handle)
	{
		// Rebuilds the GCHandle from the stored 64-bit value; a zero value, for example after an
		// earlier free, makes the GCHandle conversion throw InvalidOperationException.
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		// Free acts on the runtime handle, not on this local copy, so the stored value must be
		// zeroed next or it would still look valid.
		tt.Free();
		*((long*)(handle)) = 0;
	}
	
	/// <summary>
	/// Stores t as the target of the existing GCHandle without allocating a new one.
	/// AllocateAnalystHandle must have run first, and a null t clears the target.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
	internal static unsafe AnalystHandle* SetAnalystHandleTarget(AnalystHandle* handle, Clearcore2.Data.AnalystDataProvider.AnalystWiffDataProvider t)
	{
		System.IntPtr r = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)r;
		// The handle itself is unchanged, so the same eight bytes in the struct keep referring to
		// it.
		tt.Target = t;
		return handle;
	}
	
	/// <summary>
	/// Reads the stored GCHandle and casts its target. This returns null if no target was set, and
	/// throws if the target is another type or the slot was zeroed by a free.
	/// </summary>
	[System.Security.SecuritySafeCritical()]
	internal static unsafe Clearcore2.Data.AnalystDataProvider.AnalystWiffDataProvider GetAnalystHandleTarget(AnalystHandle* handle)
	{
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		return ((Clearcore2.Data.AnalystDataProvider.AnalystWiffDataProvider)(tt.Target));
	}
	
	/// <summary>
	/// Same steps as GetAnalystHandleTarget, giving the same result for the same handle.
	/// </summary>
	[System.Security.SecuritySafeCritical()]
	internal static unsafe Clearcore2.Data.AnalystDataProvider.AnalystWiffDataProvider ReadAnalystHandleTarget(AnalystHandle* handle)
	{
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		return ((Clearcore2.Data.AnalystDataProvider.AnalystWiffDataProvider)(tt.Target));
	}
	
	/// <summary>
	/// Same allocation as AllocateAnalystHandle, for a struct meant to carry a Batch.
	/// </summary>
	[System.Security.SecuritySafeCritical(), System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe BatchHandle* AllocateBatchHandle(BatchHandle* handle)
	{
		System.IntPtr t = (System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(null));
		*((long*)(handle)) = t.ToInt64();
		return handle;
	}
	
	/// <summary>
	/// Frees the Batch handle's GCHandle and zeroes its slot; a second call reads zero and throws.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
	internal static unsafe void FreeBatchHandle(BatchHandle* handle)
	{
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		tt.Free();
		*((long*)(handle)) = 0;
	}
	
	/// <summary>
	/// Sets the Batch as target of the already allocated GCHandle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
	internal static unsafe BatchHandle* SetBatchHandleTarget(BatchHandle* handle, Clearcore2.Data.DataAccess.SampleData.Batch t)
	{
		System.IntPtr r = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)r;
		tt.Target = t;
		return handle;
	}
	
	/// <summary>
	/// Returns the stored Batch, or null if none was set; a target of any other type fails the
	/// cast.
	/// </summary>
	[System.Security.SecuritySafeCritical()]
	internal static unsafe Clearcore2.Data.DataAccess.SampleData.Batch GetBatchHandleTarget(BatchHandle* handle)
	{
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		return ((Clearcore2.Data.DataAccess.SampleData.Batch)(tt.Target));
	}
	
	/// <summary>
	/// Same allocation pattern, for a struct meant to carry a Sample.
	/// </summary>
	[System.Security.SecuritySafeCritical(), System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe SampleHandle* AllocateSampleHandle(SampleHandle* handle)
	{
		System.IntPtr t = (System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(null));
		*((long*)(handle)) = t.ToInt64();
		return handle;
	}
	
	/// <summary>
	/// Frees the Sample handle's GCHandle and zeroes the slot, as the other Free methods do.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
	internal static unsafe void FreeSampleHandle(SampleHandle* handle)
	{
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		tt.Free();
		*((long*)(handle)) = 0;
	}
	
	/// <summary>
	/// Sets the Sample as target; it requires AllocateSampleHandle to have filled the slot first.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
	internal static unsafe SampleHandle* SetSampleHandleTarget(SampleHandle* handle, Clearcore2.Data.DataAccess.SampleData.Sample t)
	{
		System.IntPtr r = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)r;
		tt.Target = t;
		return handle;
	}
	
	/// <summary>
	/// Returns the stored Sample, or null if no target was set.
	/// </summary>
	[System.Security.SecuritySafeCritical()]
	internal static unsafe Clearcore2.Data.DataAccess.SampleData.Sample GetSampleHandleTarget(SampleHandle* handle)
	{
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		return ((Clearcore2.Data.DataAccess.SampleData.Sample)(tt.Target));
	}
	
	/// <summary>
	/// Same allocation pattern, for a struct meant to carry a MassSpectrometerSample.
	/// </summary>
	[System.Security.SecuritySafeCritical(), System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe MassSpectrometerSampleHandle* AllocateMassSpectrometerSampleHandle(MassSpectrometerSampleHandle* handle)
	{
		System.IntPtr t = (System.IntPtr)(System.Runtime.InteropServices.GCHandle.Alloc(null));
		*((long*)(handle)) = t.ToInt64();
		return handle;
	}
	
	/// <summary>
	/// Frees the MassSpectrometerSample handle's GCHandle and zeroes the slot.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough(), System.Security.SecurityCritical()]
	internal static unsafe void FreeMassSpectrometerSampleHandle(MassSpectrometerSampleHandle* handle)
	{
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		tt.Free();
		*((long*)(handle)) = 0;
	}
	
	/// <summary>
	/// Sets the MassSpectrometerSample as target of the existing GCHandle.
	/// </summary>
	[System.Security.SecurityCritical(), System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe MassSpectrometerSampleHandle* SetMassSpectrometerSampleHandleTarget(MassSpectrometerSampleHandle* handle, Clearcore2.Data.DataAccess.SampleData.MassSpectrometerSample t)
	{
		System.IntPtr r = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)r;
		tt.Target = t;
		return handle;
	}
	
	/// <summary>
	/// Returns the stored MassSpectrometerSample, with the same null, cast and zeroed-slot
	/// behaviour as the other Get methods.
	/// </summary>
	[System.Security.SecuritySafeCritical()]
	internal static unsafe Clearcore2.Data.DataAccess.SampleData.MassSpectrometerSample GetMassSpectrometerSampleHandleTarget(MassSpectrometerSampleHandle* handle)
	{
		System.IntPtr t = new System.IntPtr(*((long*)(handle)));
		System.Runtime.InteropServices.GCHandle tt = (System.Runtime.InteropServices.GCHandle)t;
		return ((Clearcore2.Data.DataAccess.SampleData.MassSpectrometerSample)(tt.Target));
	}
}
