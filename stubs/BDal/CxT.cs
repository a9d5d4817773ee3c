// Stand-in for Bruker's BDal.CxT SDK, which reads instrument files and is not served here. Only
// the type that 001_part holds in its handles.
namespace BDal.CxT.Lc
{
    public interface ISpectrumSourceDeclaration { }
}
