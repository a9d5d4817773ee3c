/*
 * Holds one identified spectrum: its sequence, charge, scan number, score, run and target flag. It
 * is built either from values already in hand or by searching an identification file for one scan.
 * Top-down results come from a tab-separated table, and bottom-up results from an mzIdentML file
 * read by SimpleMZIdentMLReader. Instances sort by sequence mass through CompareTo.
 */
using System;
using InformedProteomics.Backend.Utils;
using InformedProteomics.Backend.MassSpecData;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.Results;
using PSI_Interface.IdentData;

namespace TopDownTrainer
{
    public class ProteinScan : IComparable<ProteinScan>
    {
        public Sequence Sequence { get; private set; }
        public int Charge { get; private set; }
        public int Scan { get; private set; }
        public LcMsRun Lcmsrun { get; private set; }
        public double Score { get; private set; }
        public bool IsTarget { get; private set; }
        public ProteinScan(Sequence sequence, int charge, int scan, LcMsRun lcmsrun, double score, bool isTarget=true)
        {
            Sequence = sequence;
            Charge = charge;
            Scan = scan;
            Lcmsrun = lcmsrun;
            Score = score;
            IsTarget = isTarget;
        }


        /// <summary>
        /// Looks up the scan in the identification file.
        /// </summary>
        public ProteinScan(string filenametsv, string filenameraw, int scan, bool bottomUp=false, bool isTarget=true)
        {
            // The identification is looked up before the run is opened, so a missing scan throws
            // before any run is loaded.
            var properties = GetProperties(filenametsv, filenameraw, scan, bottomUp);
            var sequence = properties.Item1;
            var charge = properties.Item2;
            Sequence = sequence;
            Charge = charge;
            Score = properties.Item3;
            Scan = scan;

            // Each instance built this way loads its own run from the raw path, whereas the first
            // constructor shares a run passed in.
            var normrun = MassSpecDataReaderFactory.NormalizeDatasetPath(filenameraw);
            Lcmsrun = PbfLcMsRun.GetLcMsRun(normrun);
            IsTarget = isTarget;
        }

        private Tuple<Sequence, int, double> GetProperties(string filenameid, string filenameraw, int scan, bool bottomUp)
        {
            // Top-down is the default; bottomUp selects the mzIdentML reader.
            return !bottomUp ? GetTopDown(filenameid, scan) : GetBottomUp(filenameid, filenameraw, scan);
        }
        private Tuple<Sequence, int, double> GetTopDown(string filename, int scan)
        {
            Sequence sequence = null;
            var charge = 0;
            var score = -1.0;
            var loader = new FileLoader(filename);
            try
            {
                //read the first line away
                loader.sr.ReadLine();
                String line;
                while ((line = loader.sr.ReadLine()) != null)
                {
                    String[] items = line.Split('\t');
                    // Columns are fixed by position: scan in 0, cleavage text in 2, sequence in 4,
                    // charge in 11, score in 15; only the first row whose scan matches is used.
                    if (!Convert.ToInt32(items[0]).Equals(scan)) continue;
                    string cleavageStr = items[2];
                    string sequenceStr = items[4];
                    charge = Convert.ToInt32(items[11]);
                    score = Convert.ToDouble(items[15]);
                    sequence = Sequence.CreateSequence(cleavageStr, sequenceStr, AminoAcidSet.GetStandardAminoAcidSet());
                    break;
                }
            }
            catch (Exception e)
            {
                // Read and parse errors are printed and not rethrown; the null check below turns
                // them into an exception.
                Console.WriteLine("The file coud not be read: ");
                Console.WriteLine(e.Message);
            }
            finally
            {
                // Closes the reader that FileLoader opened, on every path, including a parse
                // failure.
                loader.sr.Close();
            }
            // A scan that is not found, or a row that fails to parse, leaves sequence null and
            // ends in a plain Exception.
            if (sequence == null)
                throw new Exception();
            return Tuple.Create(sequence, charge, score);
        }

        private Tuple<Sequence, int, double> GetBottomUp(string filenameid, string filenameraw, int scan)
        {
            var run = PbfLcMsRun.GetLcMsRun(MassSpecDataReaderFactory.NormalizeDatasetPath(filenameraw));
            var reader = new SimpleMZIdentMLReader();
            var readData = reader.Read(filenameid);
            foreach (var item in readData.Identifications)
            {
                // Takes the first identification for the scan whose QValue is at most 0.01; this
                // cutoff is fixed here, unlike ProteinScanGenerator's adjustable one.
                if (item.QValue > 0.01 || item.ScanNum != scan) continue;
                // SpecEv is returned as the score.
                return Tuple.Create(item.Peptide.GetIpSequence(), item.Charge, item.SpecEv);
            }
            throw new ArgumentException();
        }

        /// <summary>
        /// A list sorted with this comparison runs from the lightest sequence to the heaviest.
        /// </summary>
        public int CompareTo(ProteinScan scan)
        {
            // Orders by mass.
            return Sequence.Mass.CompareTo(scan.Sequence.Mass);
        }
    }
}
