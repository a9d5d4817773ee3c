/*
 * Builds the list of ProteinScans for one pair of identification and raw files during
 * construction. The constructor stores the file names, the target flag and the q-value cutoff.
 * Init then picks the tab-separated top-down reader or the mzIdentML bottom-up reader. Both
 * readers load the run once and share it among every ProteinScan they create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.Data.Spectrometry;
using InformedProteomics.Backend.MassSpecData;
using InformedProteomics.Backend.Results;
using TopDownTrainer.SequenceReader;
using PSI_Interface.IdentData;

namespace TopDownTrainer
{
    public class ProteinScanGenerator
    {
        public string Filenameid { get; private set; }
        public string Filenameraw { get; private set; }
        public bool AreTargets { get; private set; }
        public double QValue { get; private set; }
        /// <summary>
        /// Set only by Init during construction.
        /// </summary>
        public List<ProteinScan> ProteinScans { get; private set; }

        public ProteinScan Creates_ProteinScans {
            get
            {
                throw new NotImplementedException();
            }
            set { }
        }

        public FileLoader Loads_files_to_read_proteins {
            get
            {
                throw new NotImplementedException();
            }
            set { }
        }

        public MsgfPlusSequenceReader Uses_MsgfPlusSequenceReader_to_read_bottom_up_files {
            get
            {
                throw new NotImplementedException();
            }
            set { }
        }

        //This gets a list of ProteinScans associated with a file pair.
        public ProteinScanGenerator(string filenameid, string filenameraw, bool bottomUp, bool areTargets=true, double qvalue=0.01)
        {
            Filenameid = filenameid;
            Filenameraw = filenameraw;
            AreTargets = areTargets;
            QValue = qvalue;
            // Must come after the assignments above, because both readers use Filenameid,
            // Filenameraw, AreTargets and QValue.
            Init(bottomUp);
        }

        private void Init(bool bottomUp)
        {
            ProteinScans = bottomUp ? ReadBottomUp() : ReadTopDown();
        }

        private List<ProteinScan> ReadTopDown()
        {
            var results = new List<ProteinScan>();
            // One run is loaded here and handed to every ProteinScan, so they all share it.
            var run = PbfLcMsRun.GetLcMsRun(MassSpecDataReaderFactory.NormalizeDatasetPath(Filenameraw));
            //Used to read in the FloatRunner file.
            var loader = new FileLoader(Filenameid);
            try
            {
                // The first line is the header, searched for the column named QValue.
                var line = loader.sr.ReadLine();
                string[] splitted = line.Split('\t');
                int qindex = -1;
                for(int i=0; i<splitted.Length; i++)
                    if (splitted[i].Equals("QValue"))
                    {
                        qindex = i;
                        break;
                    }
                while ((line = loader.sr.ReadLine()) != null)
                {
                    string[] items = line.Split('\t');
                    // Files whose name contains Decoy, or that lack a QValue column, get -1, which
                    // passes any cutoff of -1 or more.
                    var qval = Filenameid.Contains("Decoy") || qindex==-1 ? -1 : Convert.ToDouble(items[qindex]);
                    // Reading stops at the first row above the cutoff instead of skipping that
                    // row; the negated test also stops on a NaN q-value.
                    if (!(qval <= QValue)) break;
                    int scan = Convert.ToInt32(items[0]);
                    string cleavageStr = items[2];
                    string sequenceStr = items[4];
                    int charge = Convert.ToInt32(items[11]);
                    var decoy = Convert.ToInt32(items[14]);
                    // Rows whose column 14 reads 0 are skipped.
                    if (decoy.Equals(0)) continue;
                    var score = Convert.ToDouble(items[15]);
                    var protein = Sequence.CreateSequence(cleavageStr, sequenceStr, AminoAcidSet.GetStandardAminoAcidSet());
                    var protScan = new ProteinScan(protein, charge, scan, run, score, AreTargets);
                    results.Add(protScan);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The file coud not be read: ");
                Console.WriteLine(e.Message);
                // The caught exception's message is printed, then a new plain Exception is thrown,
                // so the caller does not get the first exception's type.
                throw new Exception();
            }
            finally
            {
                // Runs on every path, so the file is closed even when the catch rethrows.
                loader.sr.Close();
            }
            return results;
        }

        private List<ProteinScan> ReadBottomUp()
        {
            var results = new List<ProteinScan>();
            var run = PbfLcMsRun.GetLcMsRun(MassSpecDataReaderFactory.NormalizeDatasetPath(Filenameraw));
            var reader = new SimpleMZIdentMLReader();
            var readData = reader.Read(Filenameid);
            foreach (var item in readData.Identifications)
            {
                // Unlike the top-down reader, rows above the cutoff are skipped and reading
                // continues, so no row order is assumed.
                if (item.QValue > QValue) continue;
                // SpecEv becomes the score.
                var protScan = new ProteinScan(item.Peptide.GetIpSequence(), item.Charge, item.ScanNum, run, item.SpecEv, AreTargets);
                results.Add(protScan);
            }
            return results;
        }
    }
}
