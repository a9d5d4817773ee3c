// Stand-in for Sciex's Clearcore2 data access SDK, which reads WIFF files and is not served here.
// Only the types that 001_part holds in its handles.
namespace Clearcore2.Data.AnalystDataProvider
{
    public class AnalystWiffDataProvider { }
}

namespace Clearcore2.Data.DataAccess.SampleData
{
    public class Batch { }

    public class Sample { }

    public class MassSpectrometerSample { }
}
