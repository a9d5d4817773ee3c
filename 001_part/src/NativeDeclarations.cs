/*
 * Gives managed code typed pointers and declared native entry points. The layouts in
 * NativeLayouts, boost, pwiz, sqlite3pp and the global list are empty structs that C# names only
 * as pointer targets and hands to Module1's extern routines, whose distinct parameter types stop
 * one layout being passed where another is declared. The pwiz.CLI classes are reference types
 * beside same-named pwiz structs, so the managed and native forms of a record are separate types.
 * Each handle struct holds one eight-byte field, and Program.cs reaches one only by pointer:
 * allocate, set, read back, free.
 */
using System.Runtime.CompilerServices;
using System.Security;

// The module's own declarations: the native layouts that Module1 handles only by pointer, the
// managed wrapper classes that appear as array element types, the handle blocks (each holds a
// GCHandle in its first eight bytes) and the native routines that Module1 calls. The native half
// (the C++ standard library, boost, sqlite3pp and the module's C++ core) is not part of this build.
namespace NativeLayouts {
	/// <summary>
	/// An empty C# struct still has a size of one byte, so sizeof and pointer arithmetic on any of
	/// these layouts step by one byte, not by the native object's real size; for example p + 1 on a
	/// BufferBlock* moves one byte. Offsets into the native memory therefore have to be worked out
	/// on byte pointers, and a pointer to one of these layouts is only ever passed on, never
	/// indexed or read for data.
	/// </summary>
	internal struct BufferBlock { }
	internal struct CacheKeyBlock { }
	internal struct ChemistryEntryAllocator { }
	internal struct ChromatogramEntryAllocator { }
	internal struct ConfigurationAllocator { }
	internal struct FeatureEntryAllocator { }
	internal struct HandleBlock { }
	internal struct InterpretationAllocator { }
	/// <summary>
	/// Each ...Allocator layout appears here as the fourth parameter of one range routine, paired
	/// with the element type of that routine's other pointers: MassAbundanceAllocator with
	/// pwiz.chemistry.MassAbundance in gxg, TransitionAllocator with pwiz.tradata.Transition in
	/// hmn, SharedPointerHolderAllocator with boost.SharedPointerHolder in hqs.
	/// </summary>
	internal struct MassAbundanceAllocator { }
	internal struct MassEntryAllocator { }
	internal struct ModificationAllocator { }
	internal struct NativeBlock16_02 { }
	internal struct NativeBlock16_05 { }
	internal struct NativeBlock16_14 { }
	internal struct NativeBlock16_16 { }
	internal struct NativeBlock16_18 { }
	internal struct NativeBlock16_21 { }
	internal struct NativeBlock72_45 { }
	internal struct NativeStringIterator { }
	internal struct NativeBlock8_32 { }
	internal struct NativeBlock96_46 { }
	internal struct NativeBlockB { }
	/// <summary>
	/// The seven NativeBlockBase layouts map one to one onto the seven buffer routines: A to
	/// ReleaseAivBuffer, B to ReleaseAhzBuffer, C to DestroyAiqBuffer, D to ReleaseAjuBuffer, E to
	/// ReleaseAjvBuffer, F to ReleaseAkuBuffer and G to ReleaseAkxBuffer.
	/// </summary>
	internal struct NativeBlockBaseA { }
	internal struct NativeBlockBaseB { }
	internal struct NativeBlockBaseC { }
	internal struct NativeBlockBaseD { }
	internal struct NativeBlockBaseE { }
	internal struct NativeBlockBaseF { }
	internal struct NativeBlockBaseG { }
	internal struct NativeBlockC { }
	internal struct NativeBlockD { }
	internal struct NativeBlockE { }
	internal struct NativeBlockF { }
	internal struct NativeStringStorage { }
	internal struct NativeStringStorageHandle { }
	internal struct NativeVectorStorage { }
	internal struct NativeVectorStorageBase { }
	internal struct ProteinBuffer { }
	internal struct ProteomeEntryAllocator { }
	internal struct PublicationAllocator { }
	internal struct RecordBlock { }
	internal struct ResultBlock { }
	internal struct RetentionTimeAllocator { }
	internal struct ScanEntryAllocator { }
	internal struct SharedPointerHolderAllocator { }
	internal struct SoftwareBuffer { }
	internal struct SpectrumEntryAllocator { }
	internal struct TargetAllocator { }
	internal struct TraModificationAllocator { }
	internal struct TransitionAllocator { }
	internal struct ValidationAllocator { }
	internal struct _Ignore { }
	/// <summary>
	/// Passed by value as the last argument of every range routine; being empty it carries no data,
	/// and only its type sits in the signature. The declared parameter list still has to stay as it
	/// is so that the native routine receives each argument where it expects it.
	/// </summary>
	internal struct _Nonscalar_ptr_iterator_tag { }
	/// <summary>
	/// aq, bf and bi are each the sole parameter of one routine: fba, fbp and fbt in that order.
	/// </summary>
	internal struct aq { }
	/// <summary>
	/// fbi takes this vector layout and fsk takes NativeDoubleVector, each as its only parameter.
	/// </summary>
	internal struct NativeStringVector { }
	internal struct bf { }
	internal struct bi { }
	/// <summary>
	/// ezd, fap, faq, fau and fie all take NativeString pointers, and fie takes three and returns
	/// one; since the struct is empty, no C# code can read a string's characters through these
	/// pointers, only pass them on.
	/// </summary>
	internal struct NativeString { }
	internal struct cp { }
	internal struct cq { }
	internal struct cu { }
	/// <summary>
	/// cx, dc, df, di and dl fill the fourth, allocator-like slot of fie, fig, fii, fik and fim in
	/// that order, where the ...Allocator layouts fill it for the other range routines.
	/// </summary>
	internal struct cx { }
	internal struct db { }
	internal struct dc { }
	internal struct df { }
	internal struct di { }
	internal struct dl { }
	/// <summary>
	/// hu, ib, iz, jc, jf, kb and kg are each the sole parameter of one routine: frf, frn, frz,
	/// fsp, fst, ftc and ftf in that order.
	/// </summary>
	internal struct hu { }
	internal struct ib { }
	internal struct iz { }
	internal struct jc { }
	internal struct jf { }
	internal struct NativeDoubleVector { }
	internal struct kb { }
	internal struct kg { }
	internal struct lc { }
}
namespace boost {
	/// <summary>
	/// These boost layouts serve as element types of range routines: ChemistryEntry in hlp,
	/// ChromatogramEntry in hmh, FeatureEntry in hml, MassEntry in hmf, ProteomeEntry in gxl,
	/// ScanEntry in hmj, SharedPointerHolder in hqs, SpectrumEntry in hmb and bb in fig.
	/// </summary>
	internal struct ChemistryEntry { }
	internal struct ChromatogramEntry { }
	internal struct FeatureEntry { }
	internal struct MassEntry { }
	internal struct ProteomeEntry { }
	internal struct ScanEntry { }
	internal struct SharedPointerHolder { }
	internal struct SharedPointerOwner { }
	internal struct SpectrumEntry { }
	internal struct bb { }
	namespace detail {
		internal struct DisposerBase { }
		internal struct SharedCountBase { }
		internal struct SharedCountDerived { }
		internal struct SharedCountImpl1 { }
		internal struct SharedCountImpl10 { }
		internal struct SharedCountImpl11 { }
		internal struct SharedCountImpl12 { }
		internal struct SharedCountImpl13 { }
		internal struct SharedCountImpl2 { }
		internal struct SharedCountImpl3 { }
		internal struct SharedCountImpl4 { }
		internal struct SharedCountImpl5 { }
		internal struct SharedCountImpl6 { }
		internal struct SharedCountImpl7 { }
		internal struct SharedCountImpl8 { }
		internal struct SharedCountImpl9 { }
		internal struct WeakCountBase { }
		internal struct ed { }
		internal struct ee { }
		internal struct gr { }
		internal struct shared_count { }
		/// <summary>
		/// ReleaseSharedCount takes a pointer to this base layout. C# structs have no inheritance,
		/// so the compiler sees no link between it and SharedCountBase, SharedCountDerived or the
		/// SharedCountImpl layouts, and a pointer to any of those needs an explicit cast before it
		/// can be passed.
		/// </summary>
		internal struct sp_counted_base { }
	}
}
namespace pwiz {
	namespace CLI {
		namespace chemistry {
			/// <summary>
			/// C# forbids pointers to class types, so these managed classes can appear as array
			/// element types but never in the pointer signatures below.
			/// pwiz.CLI.chemistry.MassAbundance is a class and pwiz.chemistry.MassAbundance a
			/// struct of the same simple name; with using directives for both namespaces an
			/// unqualified MassAbundance would not compile, so references spell out the namespace,
			/// as every Module1 signature here does.
			/// </summary>
			internal class MassAbundance { }
		}
		namespace cv {
			internal class CV { }
			internal class CVID { }
		}
		namespace data {
			internal class CVParam { }
			internal class ParamGroup { }
			internal class UserParam { }
			namespace unimod {
				internal class Modification {
					/// <summary>
					/// Nested in Modification, so code names it
					/// pwiz.CLI.data.unimod.Modification.Specificity; it is a type of its own, not
					/// a field of each Modification.
					/// </summary>
					internal class Specificity { }
				}
			}
		}
		namespace msdata {
			internal class BinaryDataArray { }
			internal class Chromatogram { }
			internal class Component { }
			internal class Contact { }
			internal class InstrumentConfiguration { }
			internal class MZIntensityPair { }
			internal class Precursor { }
			internal class ProcessingMethod { }
			internal class Product { }
			internal class Sample { }
			internal class Scan { }
			internal class ScanWindow { }
			internal class SelectedIon { }
			internal class SourceFile { }
			internal class Spectrum { }
			internal class Target { }
			internal class TimeIntensityPair { }
		}
		namespace tradata {
			internal class Compound { }
			internal class Configuration { }
			/// <summary>
			/// pwiz.CLI.msdata and pwiz.CLI.tradata each declare a Contact class, and pwiz.msdata
			/// and pwiz.tradata each declare a Contact struct; hou takes only the pwiz.tradata
			/// struct, so a pwiz.msdata.Contact pointer does not type-check there.
			/// </summary>
			internal class Contact { }
			internal class Instrument { }
			internal class Interpretation { }
			internal class Modification { }
			internal class Peptide { }
			internal class Protein { }
			internal class Publication { }
			internal class RetentionTime { }
			internal class Software { }
			internal class Target { }
			internal class TraData { }
			internal class Transition { }
			internal class Validation { }
		}
	}
	namespace chemistry {
		internal struct MassAbundance { }
	}
	namespace cv {
		internal struct CV { }
		internal struct CVID { }
	}
	namespace data {
		internal struct CVParam { }
		/// <summary>
		/// eyx and fld both take two ParamContainer pointers and return nothing; the types alone do
		/// not say which pointer each routine reads or writes, so arguments have to go in the order
		/// the native routine takes them.
		/// </summary>
		internal struct ParamContainer { }
		internal struct ParamGroup { }
		internal struct UserParam { }
		namespace unimod {
			internal struct Modification { }
		}
	}
	namespace msdata {
		internal struct ComponentList { }
		internal struct Contact { }
		internal struct IsolationWindow { }
		internal struct ScanWindow { }
		internal struct SelectedIon { }
		internal struct Target { }
	}
	namespace proteome {
		internal struct IndexList { }
		/// <summary>
		/// Three distinct Modification structs exist: pwiz.proteome.Modification is gxj's element
		/// type, pwiz.tradata.Modification is hln's, and pwiz.data.unimod.Modification takes no
		/// part in these signatures.
		/// </summary>
		internal struct Modification { }
		internal struct ProteomeDataFile { }
	}
	namespace tradata {
		internal struct Compound { }
		internal struct Configuration { }
		internal struct Contact { }
		internal struct Instrument { }
		internal struct Interpretation { }
		internal struct Modification { }
		internal struct Peptide { }
		internal struct Protein { }
		internal struct Publication { }
		internal struct RetentionTime { }
		internal struct Software { }
		internal struct Target { }
		internal struct TraData { }
		internal struct TraDataFile { }
		internal struct Transition { }
		internal struct Validation { }
	}
	namespace util {
		internal struct IterationListener {
			/// <summary>
			/// Status declares no members, yet as an enum it still has int as its underlying type,
			/// so default(Status) is 0 and any int can be cast to it.
			/// </summary>
			internal enum Status { }
			internal struct UpdateMessage { }
		}
	}
	namespace vendor_api {
		namespace Agilent {
			internal struct MassHunterDataImpl { }
			internal struct ScanRecordImpl { }
		}
		namespace Bruker {
			internal struct MSSpectrumParameterIterator {
				/// <summary>
				/// DestroyIteratorImpl takes a pointer to this nested layout, named through its
				/// enclosing MSSpectrumParameterIterator struct.
				/// </summary>
				internal struct Impl { }
			}
		}
	}
}
namespace sqlite3pp {
	internal struct query { }
	/// <summary>
	/// ReleaseStatement takes a pointer to statement; query does not appear in these signatures.
	/// </summary>
	internal struct statement { }
}
/// <summary>
/// The sixteen handle structs share one shape: a single private long, so each is exactly eight
/// bytes and code outside reaches the field only through a pointer, as Program.cs passes
/// &amp;handle to Module1's Alloc, Set, Get and Free calls. A handle held as a local, as there, is
/// a fixed variable, so &amp;handle needs no fixed statement; one stored as a field of a class
/// would have to be pinned first.
/// </summary>
internal struct AnalystHandle { private long handle; }
internal struct BatchHandle { private long handle; }
internal struct ChromDataHandle { private long handle; }
internal struct ChromDataItemHandle { private long handle; }
internal struct LoadErrorHandle { private long handle; }
internal struct MassDataReaderHandle { private long handle; }
internal struct MassSpectrometerSampleHandle { private long handle; }
internal struct MrmChromatogramHandle { private long handle; }
internal struct MrmTransitionHandle { private long handle; }
internal struct MsdrReaderHandle { private long handle; }
internal struct SampleHandle { private long handle; }
internal struct ScanFileInfoHandle { private long handle; }
internal struct ScanRecordHandle { private long handle; }
internal struct SpecDataHandle { private long handle; }
internal struct SpectrumSourceHandle { private long handle; }
internal struct UimfReaderHandle { private long handle; }
internal struct type_info { }
internal struct _Fac_tidy_reg_t { }
/// <summary>
/// DestroyFacetNode takes a pointer to this layout.
/// </summary>
internal struct _Fac_node { }

static internal partial class Module1 {
	/// <summary>
	/// MethodImplOptions.Unmanaged with extern and no DllImport naming a library marks each routine
	/// below as implemented in native code; PreserveSig keeps the return value exactly as declared,
	/// with no HRESULT translation; and SuppressUnmanagedCodeSecurity drops the per-call security
	/// stack walk on .NET Framework.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void DestroyAiqBuffer(NativeLayouts.NativeBlockBaseC* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void DestroyFacetNode(_Fac_node* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void DestroyIteratorImpl(pwiz.vendor_api.Bruker.MSSpectrumParameterIterator.Impl* p0);
	/// <summary>
	/// Each Release...Buffer routine takes its own NativeBlockBase layout, so the compiler rejects
	/// handing a block to the wrong routine unless a cast is written, and such a cast removes that
	/// check.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ReleaseAhzBuffer(NativeLayouts.NativeBlockBaseB* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ReleaseAivBuffer(NativeLayouts.NativeBlockBaseA* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ReleaseAjuBuffer(NativeLayouts.NativeBlockBaseD* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ReleaseAjvBuffer(NativeLayouts.NativeBlockBaseE* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ReleaseAkuBuffer(NativeLayouts.NativeBlockBaseF* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ReleaseAkxBuffer(NativeLayouts.NativeBlockBaseG* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ReleaseSharedCount(boost.detail.sp_counted_base* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ReleaseStatement(sqlite3pp.statement* p0);
	/// <summary>
	/// sbyte* is C#'s form of a C char pointer. A managed byte or sbyte array passed here has to
	/// stay pinned with fixed for the whole call, and the routine receives only the address, not
	/// the array's length.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void exx(sbyte* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void eyx(pwiz.data.ParamContainer* p0, pwiz.data.ParamContainer* p1);
	/// <summary>
	/// ezd is the only routine here with a scalar result, an int; every other one returns void or a
	/// pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe int ezd(NativeLayouts.NativeString* p0, sbyte* p1);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fap(NativeLayouts.NativeString* p0, NativeLayouts.NativeString* p1);
	/// <summary>
	/// faq's two trailing ulongs are 64-bit unsigned, so an int argument needs an explicit
	/// conversion, and a negative one converted unchecked wraps: -1 becomes 18446744073709551615.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void faq(NativeLayouts.NativeString* p0, NativeLayouts.NativeString* p1, ulong p2, ulong p3);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fau(NativeLayouts.NativeString* p0, bool p1, ulong p2);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fba(NativeLayouts.aq* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fbi(NativeLayouts.NativeStringVector* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fbp(NativeLayouts.bf* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fbt(NativeLayouts.bi* p0);
	/// <summary>
	/// fie and every routine below with the same shape take three pointers of one element type, a
	/// fourth layout pointer and the iterator tag by value, and return a pointer of the element
	/// type; for gxg that is three pwiz.chemistry.MassAbundance pointers, a MassAbundanceAllocator
	/// pointer and the tag.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe NativeLayouts.NativeString* fie(NativeLayouts.NativeString* p0, NativeLayouts.NativeString* p1, NativeLayouts.NativeString* p2, NativeLayouts.cx* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.bb* fig(boost.bb* p0, boost.bb* p1, boost.bb* p2, NativeLayouts.dc* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.data.CVParam* fii(pwiz.data.CVParam* p0, pwiz.data.CVParam* p1, pwiz.data.CVParam* p2, NativeLayouts.df* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.data.UserParam* fik(pwiz.data.UserParam* p0, pwiz.data.UserParam* p1, pwiz.data.UserParam* p2, NativeLayouts.di* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.cv.CV* fim(pwiz.cv.CV* p0, pwiz.cv.CV* p1, pwiz.cv.CV* p2, NativeLayouts.dl* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void DestroyParamGroup(pwiz.data.ParamGroup* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fld(pwiz.data.ParamContainer* p0, pwiz.data.ParamContainer* p1);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void frf(NativeLayouts.hu* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void frn(NativeLayouts.ib* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void frz(NativeLayouts.iz* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fsk(NativeLayouts.NativeDoubleVector* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fsp(NativeLayouts.jc* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fst(NativeLayouts.jf* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void fsz(NativeLayouts.ResultBlock* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ftc(NativeLayouts.kb* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void ftf(NativeLayouts.kg* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.chemistry.MassAbundance* gxg(pwiz.chemistry.MassAbundance* p0, pwiz.chemistry.MassAbundance* p1, pwiz.chemistry.MassAbundance* p2, NativeLayouts.MassAbundanceAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.proteome.Modification* gxj(pwiz.proteome.Modification* p0, pwiz.proteome.Modification* p1, pwiz.proteome.Modification* p2, NativeLayouts.ModificationAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.ProteomeEntry* gxl(boost.ProteomeEntry* p0, boost.ProteomeEntry* p1, boost.ProteomeEntry* p2, NativeLayouts.ProteomeEntryAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hes(NativeLayouts.RecordBlock* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hew(NativeLayouts.CacheKeyBlock* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hez(NativeLayouts.SoftwareBuffer* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hfd(NativeLayouts.BufferBlock* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hfh(NativeLayouts.ProteinBuffer* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hfp(NativeLayouts.HandleBlock* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.tradata.Validation* hll(pwiz.tradata.Validation* p0, pwiz.tradata.Validation* p1, pwiz.tradata.Validation* p2, NativeLayouts.ValidationAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.tradata.Modification* hln(pwiz.tradata.Modification* p0, pwiz.tradata.Modification* p1, pwiz.tradata.Modification* p2, NativeLayouts.TraModificationAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.ChemistryEntry* hlp(boost.ChemistryEntry* p0, boost.ChemistryEntry* p1, boost.ChemistryEntry* p2, NativeLayouts.ChemistryEntryAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.tradata.RetentionTime* hlr(pwiz.tradata.RetentionTime* p0, pwiz.tradata.RetentionTime* p1, pwiz.tradata.RetentionTime* p2, NativeLayouts.RetentionTimeAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.tradata.Interpretation* hlu(pwiz.tradata.Interpretation* p0, pwiz.tradata.Interpretation* p1, pwiz.tradata.Interpretation* p2, NativeLayouts.InterpretationAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.tradata.Configuration* hlx(pwiz.tradata.Configuration* p0, pwiz.tradata.Configuration* p1, pwiz.tradata.Configuration* p2, NativeLayouts.ConfigurationAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.tradata.Target* hlz(pwiz.tradata.Target* p0, pwiz.tradata.Target* p1, pwiz.tradata.Target* p2, NativeLayouts.TargetAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.SpectrumEntry* hmb(boost.SpectrumEntry* p0, boost.SpectrumEntry* p1, boost.SpectrumEntry* p2, NativeLayouts.SpectrumEntryAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.tradata.Publication* hmd(pwiz.tradata.Publication* p0, pwiz.tradata.Publication* p1, pwiz.tradata.Publication* p2, NativeLayouts.PublicationAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.MassEntry* hmf(boost.MassEntry* p0, boost.MassEntry* p1, boost.MassEntry* p2, NativeLayouts.MassEntryAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.ChromatogramEntry* hmh(boost.ChromatogramEntry* p0, boost.ChromatogramEntry* p1, boost.ChromatogramEntry* p2, NativeLayouts.ChromatogramEntryAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.ScanEntry* hmj(boost.ScanEntry* p0, boost.ScanEntry* p1, boost.ScanEntry* p2, NativeLayouts.ScanEntryAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.FeatureEntry* hml(boost.FeatureEntry* p0, boost.FeatureEntry* p1, boost.FeatureEntry* p2, NativeLayouts.FeatureEntryAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe pwiz.tradata.Transition* hmn(pwiz.tradata.Transition* p0, pwiz.tradata.Transition* p1, pwiz.tradata.Transition* p2, NativeLayouts.TransitionAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	/// <summary>
	/// hou to hoz each take one pwiz.tradata struct pointer and return nothing: Contact, Software,
	/// Instrument, Protein, Peptide and Compound in that order.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hou(pwiz.tradata.Contact* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hov(pwiz.tradata.Software* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void how(pwiz.tradata.Instrument* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hox(pwiz.tradata.Protein* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hoy(pwiz.tradata.Peptide* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hoz(pwiz.tradata.Compound* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe boost.SharedPointerHolder* hqs(boost.SharedPointerHolder* p0, boost.SharedPointerHolder* p1, boost.SharedPointerHolder* p2, NativeLayouts.SharedPointerHolderAllocator* p3, NativeLayouts._Nonscalar_ptr_iterator_tag p4);
	/// <summary>
	/// The @ prefix lets the C# keyword new serve as this routine's name, so callers write
	/// Module1.@new. It takes one ulong and returns an untyped void*, which has to be cast to a
	/// layout pointer before it can be passed to the routines above.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void* @new(ulong p0);
	/// <summary>
	/// gyq and hpd take no arguments and return nothing, so any effect they have lies outside the
	/// call itself.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void gyq();
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	static internal extern unsafe void hpd();
}
