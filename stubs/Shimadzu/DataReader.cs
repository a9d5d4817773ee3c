// Stand-in for Shimadzu's LabSolutions data reader SDK, which reads instrument files and is not
// served here. Only the types that 001_part holds in its handles.
namespace Shimadzu.LabSolutions.DataReader
{
    public class MassDataReader { }

    public class MRMChromatogram { }

    public class MrmTransition { }
}
