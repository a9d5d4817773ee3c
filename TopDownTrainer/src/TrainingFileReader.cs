using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InformedProteomics.Backend.Data.Spectrometry;

namespace TopDownTrainer
{
    /// <summary>
    /// Reads the training output that Program writes: the precursor peak tables, and per mass bin the
    /// trained model with its ion types.
    /// </summary>
    public class TrainingFileReader
    {
        /// <summary>
        ///     The minimum mass of each bin, ascending.
        /// </summary>
        public List<double> MassBins { get; private set; }
        public List<LearningModel> Models { get; private set; }
        public List<List<IonType>> IonTypes { get; private set; }
        public List<PrecursorPeaks> PrePeaks { get; private set; }

        private TrainingFileReader()
        {
            MassBins = new List<double>();
            Models = new List<LearningModel>();
            IonTypes = new List<List<IonType>>();
            PrePeaks = new List<PrecursorPeaks>();
        }

        /// <summary>
        ///     Reads TrainingFiles/[activation]_[TopDown|BottomUp].csv beside the program, a copy of the
        ///     Training_Output_File.csv that Program writes.
        /// </summary>
        public static TrainingFileReader Create(ActivationMethod activationMethod, bool isTopDown)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrainingFiles",
                activationMethod + "_" + (isTopDown ? "TopDown" : "BottomUp") + ".csv");
            if (!File.Exists(path)) throw new FileNotFoundException("No training file at " + path, path);
            var reader = new TrainingFileReader();
            using (var sr = new StreamReader(path))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line == "") continue;
                    // Each bin: "min,max", the ion table, the precursor peak table, then the weights.
                    reader.MassBins.Add(Convert.ToDouble(line.Split(',')[0]));
                    sr.ReadLine();
                    var ionSet = OutputIonSetReader.ReadIonSet(sr);
                    reader.PrePeaks.Add(ReadIntensity_Static(sr));
                    var type = ReadNonEmptyLine(sr);
                    var headers = sr.ReadLine().Split(',');
                    var weights = sr.ReadLine().Split(',').Select(Convert.ToDouble).ToArray();
                    reader.Models.Add(type.StartsWith("SVM") ? (LearningModel) new SVMModel(weights) : new LogisticRegressionModel(weights));
                    // The ion types are named in the header, one group of features each; the bin's
                    // ion table maps the names.
                    const string intensityHeader = "Normalized Intensity For ";
                    reader.IonTypes.Add(headers.Where(h => h.StartsWith(intensityHeader))
                        .Select(h => ionSet.FoundDict.Keys.First(ionType => ionType.Name == h.Substring(intensityHeader.Length)))
                        .ToList());
                }
            }
            return reader;
        }

        /// <summary>
        ///     Reads, from where the reader stands, the precursor peak table that GetPrecursorPeaksOutput
        ///     writes: the header row of mass offsets, one row per charge offset, the filtered threshold
        ///     line and the offset pairs under it, up to a blank line or the end.
        /// </summary>
        public static PrecursorPeaks ReadIntensity_Static(StreamReader sr)
        {
            var header = ReadNonEmptyLine(sr).Split(',');
            var daltons = -Convert.ToDouble(header[1]);
            var rows = new List<double[]>();
            var threshold = 0.0;
            string line;
            while ((line = sr.ReadLine()) != null && line != "")
            {
                if (line.StartsWith("Filtered"))
                {
                    var value = line.Split(',')[0];
                    threshold = Convert.ToDouble(value.Substring(value.LastIndexOf(' ') + 1));
                    while ((line = sr.ReadLine()) != null && line != "") { }
                    break;
                }
                rows.Add(line.Split(',').Skip(1).Select(Convert.ToDouble).ToArray());
            }
            var table = new double[rows.Count, rows[0].Length];
            for (var i = 0; i < rows.Count; i++)
                for (var j = 0; j < rows[i].Length; j++) table[i, j] = rows[i][j];
            var daltonIncrement = rows[0].Length > 1 ? 2 * daltons / (rows[0].Length - 1) : 1;
            return new PrecursorPeaks(table, threshold, daltons, daltonIncrement, rows.Count - 1);
        }

        private static string ReadNonEmptyLine(StreamReader sr)
        {
            string line;
            while ((line = sr.ReadLine()) == "") { }
            return line;
        }
    }
}
