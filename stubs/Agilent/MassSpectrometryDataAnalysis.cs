// Stand-in for Agilent's MassHunter data access SDK (Agilent.MassSpectrometry.DataAnalysis), which
// reads instrument files and is not served here. Only the members that 001_part uses.
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public enum SpecType { }

    public enum DesiredMSStorageType { }

    public interface IBDASpecFilter
    {
        int[] ScanIds { get; set; }
        SpecType SpectrumType { get; set; }
        DesiredMSStorageType DesiredMSStorageType { get; set; }
    }

    public class BDASpecFilter : IBDASpecFilter
    {
        public int[] ScanIds { get; set; }
        public SpecType SpectrumType { get; set; }
        public DesiredMSStorageType DesiredMSStorageType { get; set; }
    }

    public interface IBDAMSScanFileInformation { }

    public interface IMsdrDataReader { }

    public interface IBDAChromData { }

    public interface IMSScanRecord { }

    public interface IBDASpecData { }
}
