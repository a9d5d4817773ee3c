/*
 * Trains a per-mass-bin classifier that separates target protein identifications from decoys,
 * using ion-type features taken from their spectra. Arguments are parsed into InputOptions, and
 * Train splits the sorted target scans into mass bins and assigns decoy scans to them by the same
 * ordering. For each bin, TrainOnScans either reads spectra to build ion proportions, precursor
 * peaks and a feature matrix, or reloads them when a Feature_Array.csv from an earlier run is
 * already in the bin folder. It then standardizes the matrix and tries 50 regularization constants
 * for a logistic regression model, keeping the one with the lowest average validation error. The
 * per-bin results are gathered and written as combined CSV files and PNG plots. All plotting
 * methods share the static MyModel, and each one replaces it before exporting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Accord.Statistics.Analysis;
using InformedProteomics.Backend.Data.Composition;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.Data.Spectrometry;
using InformedProteomics.Backend.Utils;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using Accord.Statistics;
using InformedProteomics.Backend.MassSpecData;
using PngExporter = OxyPlot.Wpf.PngExporter;

namespace TopDownTrainer
{
    /// <summary>
    /// Static entry point and helpers; plots are built and exported one at a time because they all
    /// go through the single MyModel property.
    /// </summary>
    public class Program
    {
        /// <summary>
        ///     The model used by the matched plotter.
        /// </summary>
        public static PlotModel MyModel { get; private set; }

        /// <summary>
        /// Takes in a csv file of spectra and outputs a csv containing the ion proportions for each mass
        /// </summary>
        /// <param name="args">The input directory and output directory paths.</param>
        [STAThread]
        public static void Main(string[] args)
        {
            // ParseArgs throws on any malformed input, so Train only runs with a complete option
            // set. Main carries the STA thread attribute because the WPF PNG exporter used for
            // every plot needs an STA thread.
            var inputArgs = ParseArgs(args);

            var directoryPath = inputArgs.DirectoryPath;
            var outputPath = inputArgs.OutputPath;
            // No command-line flag sets the base ions; ParseArgs passes none to the InputOptions
            // constructor, so this value comes from InputOptions itself.
            var ionTypes = inputArgs.BaseIons;
            var NeuLosses = inputArgs.NeutralLosses;
            var tol = inputArgs.Tol;
            var minScore = inputArgs.MinScore;
            var thold = inputArgs.FoundThreshold;
            var numMut = inputArgs.NumberMutations;

            Train(directoryPath, outputPath, ionTypes, NeuLosses, tol, minScore, thold, numMut);
        }

        private static InputOptions ParseArgs(string[] args)
        {
            // At least one flag and its value are needed; a lone argument is rejected before any
            // parsing.
            if (args.Length <= 1) throw new Exception("Follow directions!");
            var directoryPath = "";
            var filePath = "";
            var neutralLosses = new List<string>();
            // Defaults used when a flag is absent. A negative found threshold is later replaced by
            // one derived from the number of ion types found.
            var tol = 10;
            var minCorrelation = 0.7;
            var foundThreshold = -1.0;
            var numMut = 5;

            // Flags and values alternate, so the loop steps by two. The -nl branch moves i forward
            // once for each extra loss it reads, so the next step lands on the following flag.
            for (var i = 0; i < args.Length; i += 2)
            {
                // Flag matching ignores case. A flag given twice simply overwrites the earlier
                // value.
                if (args[i].ToLower().Equals("-dir"))
                {
                    try
                    {
                        // A flag in last position has no value, so indexing past the end throws
                        // and is rethrown with a clearer message.
                        directoryPath = args[i + 1];
                    }
                    catch (Exception e)
                    {
                        throw new Exception("You never specified the directory path.");
                    }
                }
                else if (args[i].ToLower().Equals("-out"))
                {
                    try
                    {
                        filePath = args[i + 1];
                    }
                    catch (Exception e)
                    {
                        throw new Exception("You never specified the file path.");
                    }
                }
                else if (args[i].ToLower().Equals("-nl"))
                {
                    try
                    {
                        // Neutral losses are read until the next argument containing a dash or
                        // the last argument; -nl without a value throws and is reported as a
                        // missing loss.
                        for (var j = i+1; !args[j].Contains("-"); j++)
                        {
                            neutralLosses.Add(args[j]);
                            // Trace for "-nl h2o nh3 -tol 5": i is 0. At j=1 h2o is added and i
                            // stays 0. At j=2 nh3 is added and i becomes 1. At j=3 "-tol" contains
                            // a dash and the loop stops. i += 2 then gives 3, which is the -tol
                            // flag.
                            if (j > i + 1) i++;
                            // Stops on the last argument so the loop condition never reads past
                            // the array.
                            if (j == args.Length - 1) break;
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception("You never specified the neutral loss.");
                    }
                } else if (args[i].ToLower().Equals("-tol"))
                {
                    try
                    {
                        // A value that is not an integer also throws a format error, and it is
                        // reported with the same missing-value message.
                        tol = Convert.ToInt32(args[i + 1]);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("You never specified the tolerance level.");
                    }
                } else if (args[i].ToLower().Equals("-mscore"))
                {
                    try
                    {
                        minCorrelation = Convert.ToDouble(args[i + 1]);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("You never specified the minimum correlation score.");
                    }
                } else if (args[i].ToLower().Equals("-thold"))
                {
                    try
                    {
                        foundThreshold = Convert.ToDouble(args[i + 1]);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("You never specified the found threshold.");
                    }
                } else if (args[i].ToLower().Equals("-mut"))
                {
                    try
                    {
                        numMut = Convert.ToInt32(args[i + 1]);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("You never specified the number of mutations.");
                    }

                }
                else
                {
                    // Any unknown flag, or a value left in a flag position, stops parsing.
                    throw new Exception("Spell check?");
                }
            }

            directoryPath = Path.GetFullPath(directoryPath);
            filePath = Path.GetFullPath(filePath);

            if (directoryPath.Equals("") || filePath.Equals("")) throw new Exception("I need a directory path and a file path.");

            // The loss names collected from -nl are turned into NeutralLoss values here.
            var neutralLossList = GetNeutralLosses(neutralLosses);

            return new InputOptions(directoryPath, filePath, neutralLossList, tol, minCorrelation, foundThreshold, numMut);
        }

        /// <summary>
        /// Name matching ignores case, and unrecognized names are dropped without error. When no
        /// name is recognized, or -nl was not given, the common neutral loss list is returned
        /// instead.
        /// </summary>
        private static List<NeutralLoss> GetNeutralLosses(List<string> neutralLossStrings)
        {
            var neutralLosses = new List<NeutralLoss>(neutralLossStrings.Count);
            foreach (var nl in neutralLossStrings)
            {
                if (nl.ToLower().Equals("h2o"))
                {
                    neutralLosses.Add(NeutralLoss.H2O);
                }
                else if (nl.ToLower().Equals("nh3"))
                {
                    neutralLosses.Add(NeutralLoss.NH3);
                }
                else if (nl.ToLower().Equals("no_loss"))
                {
                    neutralLosses.Add(NeutralLoss.NoLoss);
                }
            }

            if (neutralLosses.Count == 0) return NeutralLoss.CommonNeutralLosses;
            return neutralLosses;
        }

        private static List<List<ProteinScan>> GetScanMassBins(string directoryPath)
        {
            var targetScans = DirectoryReader.ReadTarget(directoryPath);
            // Sorting uses ProteinScan's own ordering. Every bin is a run of consecutive scans in
            // that order, so a bin's first and last scans are its bounds.
            targetScans.Sort();
            // Integer division sets the group size. For example, 105 targets give binSize 10,
            // which forms eleven groups: ten of 10 scans and one of 5.
            var binSize = targetScans.Count / 10;
            var massBins  = targetScans.Select((x, i) => new {Index = i, Value = x})
                .GroupBy(x => x.Index / binSize)
                .Select(x => x.Select(v => v.Value).ToList())
                .ToList();
            // The two lowest groups are always merged. In the 105-target example this leaves ten
            // groups, the first holding 20 scans. At least two groups are needed here.
            massBins[0].AddRange(massBins[1]);
            massBins.Remove(massBins[1]);
            // A trailing group smaller than binSize is folded into the one before it. In the
            // example, the 5 leftovers join the previous group, giving nine bins, the last holding
            // 15 scans.
            if (massBins.Last().Count < binSize)
            {
                massBins[massBins.Count - 2].AddRange(massBins.Last());
                massBins.Remove(massBins.Last());
            }
            return massBins;
        }
        

        /// <summary>
        /// Decoys are compared with the same CompareTo used to sort the targets, so each decoy
        /// lands in exactly one bin and the decoy list does not need to be sorted.
        /// </summary>
        private static List<List<ProteinScan>> GetDecoyMassBins(string directoryPath, List<List<ProteinScan>> scanBins)
        {
            var decoy = DirectoryReader.ReadDecoy(directoryPath);
            var decoyBins = new List<List<ProteinScan>>(scanBins.Count);
            foreach (var scans in scanBins)
            {
                var currDecoy = new List<ProteinScan>(scans.Count);
                // IndexOf finds this bin's position. This works because each bin is a distinct
                // list object.
                var next = scanBins.IndexOf(scans) + 1;
                foreach (var d in decoy)
                {
                    // A decoy joins the bin from its first target up to the next bin's first
                    // target; decoys below the first bin or above the last join those bins.
                    if ((next == 1 || scans.First().CompareTo(d) <= 0) && (next == scanBins.Count || scanBins[next].First().CompareTo(d) > 0)) currDecoy.Add(d);
                }

                // A bin can end up with no decoys. GenerateFeatureMatrix then makes synthetic
                // decoys for it.
                decoyBins.Add(currDecoy);
            }

            return decoyBins;
        }

        private static void Train(string directoryPath, string outputPath, List<BaseIonType> baseIons,
            List<NeutralLoss> neutralLosses, int tol, double minScore, double threshold, int numMut)
        {
            // The title used on every plot is the last backslash-separated part of the full input
            // path.
            var title = directoryPath.Split('\\').Last();
            var tolerance = new Tolerance(tol);
            //Get spectra that are in target and decoy directories
            Console.WriteLine("Reading Input Files . . .\r\n");
            var targetScanBins = GetScanMassBins(directoryPath);
            // Decoy bins are built in the same order as the target bins, so index i pairs them
            // below.
            var decoyScanBins = GetDecoyMassBins(directoryPath, targetScanBins);

            var cvos = new List<CrossValidationOutput>();
            for (var i = 0; i < targetScanBins.Count; i++)
            {
                var targetScans = targetScanBins[i];
                var decoyScans = decoyScanBins[i];

                // The folder name uses truncated bounding masses. For example, first and last
                // masses of 10234.7 and 15012.2 give Bin_10234_to_15012.
                var outDir = outputPath + "\\Bin_" + (int) targetScans.First().Sequence.Mass + "_to_" +
                             (int) targetScans.Last().Sequence.Mass;
                Directory.CreateDirectory(outDir);

                //Plot probability histograms for target and decoy.
                var targetHistogram = new ScoreHistogram("Target", 20,
                    from p in targetScans select p.Score);
                var decoyHistogram = new ScoreHistogram("Decoy", 20,
                    from p in decoyScans select p.Score);
                CreateAnalysisPlots(targetHistogram, decoyHistogram, title, outDir);


                Console.WriteLine("Reading Mass Bin " + (i + 1) + " . . .");
                // Each bin is trained on its own. Its result is kept because the final files span
                // all bins.
                var cvo = TrainOnScans(outDir, title, targetScans, decoyScans, baseIons, neutralLosses, tolerance, minScore, threshold, numMut);
                cvos.Add(cvo);
            }
            Console.WriteLine("Outputting Final Training Files . . .");
            // These combined outputs run only after every bin has been trained.
            PrintTotalRegularization(cvos, outputPath);
            PrintAllProportions(cvos, outputPath);
            PrintTotalOutput(cvos, outputPath);
            PrintTrainingOutputFile(cvos, outputPath);
        }

        /// <summary>
        /// Builds or reloads the bin's features, fits one model per regularization constant, writes
        /// the bin's files and plots, and returns the best model with its metrics and inputs.
        /// </summary>
        public static CrossValidationOutput TrainOnScans(string outputPath, string title, List<ProteinScan> targetScans, List<ProteinScan> decoyScans, List<BaseIonType> baseIons, 
            List<NeutralLoss> neutralLosses, Tolerance tolerance, double minScore, double threshold, int numMut)
        {
            IonSet ionSet;
            List<IonType> ionTypesAboveThreshold;
            PrecursorPeaks prePeaks;
            double[][] trainingMatrix;
            string outputString;
            // Any file ending in Feature_Array.csv switches to the reload path. That path also
            // expects the Proportions.csv written by an earlier run in the same folder.
            if (Directory.GetFiles(outputPath, "*Feature_Array.csv").Count() == 0)
            {
                Console.WriteLine("Reading Spectra . . .\r\n");
                ionSet = new IonSet(baseIons, neutralLosses, tolerance, //find all ion inferences above minScore
                    minScore);
                // A negative threshold becomes one over the number of ion types found. For
                // example, 40 ion types give 0.025.
                threshold = threshold >= 0 ? threshold : 1.0 / ionSet.FoundDict.Count;
                prePeaks = new PrecursorPeaks(30, 1, 4, 0.15);

                foreach (var scan in targetScans)
                {
                    // The spectrum is noise-filtered, then deconvoluted for the ion set. Precursor
                    // peaks receive the filtered spectrum object, not the deconvoluted one.
                    var spectrum = scan.Lcmsrun.GetSpectrum(scan.Scan, true);
                    spectrum.FilterNosieByIntensityHistogram();
                    var deconSpectrum = Deconvoluter.GetCombinedDeconvolutedSpectrum(spectrum, 1, scan.Charge, 2,
                        tolerance, minScore);
                    var seq = scan.Sequence;
                    var charge = scan.Charge;
                    // Counts build up over every target in the bin. Decoys do not add to the ion
                    // set or precursor peaks.
                    ionSet.AddSequence(deconSpectrum, seq, charge);
                    prePeaks.AddSequence(spectrum, seq, charge);
                }

                Console.WriteLine("Generating Proportions . . .");
                //Create the files used in mascot-like graphs
                outputString = GenerateIonProportions(ionSet);
                // Proportions.csv holds the ion table, a blank gap, then the precursor peak table.
                // The reload path reads both sections from one reader in that order.
                outputString = outputString + "\r\n\r\n" + GetPrecursorPeaksOutput(prePeaks);
                File.WriteAllText(outputPath + "\\Proportions.csv", outputString);
                // Trailing blank lines keep the weight block, added later, separate from the
                // tables.
                outputString += "\r\n\r\n";
                var filePath = outputPath + "\\Proportions.csv";
                ComparisonPlots.CompareIonTypes(outputPath, new List<string> {filePath}, threshold, targetScans.First().Sequence.Mass, targetScans.Last().Sequence.Mass);


                // These ion types define the feature columns and, later, the weight headers, so
                // both branches must produce the same set.
                ionTypesAboveThreshold = ionSet.GetIonTypesAboveThreshold(threshold);
                var dataMatrix = GenerateFeatureMatrix(prePeaks, targetScans, decoyScans, ionTypesAboveThreshold,
                    tolerance, numMut);
                // The file is a header line followed by one row per scan. GetFeatureArray skips
                // the header when reloading.
                File.WriteAllText(outputPath + "\\Feature_Array.csv", dataMatrix.Header + "\r\n" + dataMatrix.Csv);
                trainingMatrix = dataMatrix.Matrix;
            }
            else
                {
                    Console.WriteLine("-- Skipped Reading Spectra Because Feature_Array.csv Found --");
                    // One reader is shared on purpose: ReadIonSet consumes the ion table, and
                    // ReadIntensity_Static continues from where it stopped.
                    var proportionsReader = new StreamReader(outputPath + "\\Proportions.csv");
                    ionSet = OutputIonSetReader.ReadIonSet(proportionsReader);
                    threshold = threshold >= 0 ? threshold : 1.0 / ionSet.FoundDict.Count;
                    prePeaks = TrainingFileReader.ReadIntensity_Static(proportionsReader);
                    proportionsReader.Close();
                    // The reload path keeps ion types whose found proportion is strictly above the
                    // threshold.
                    ionTypesAboveThreshold = ionSet.FoundDict.Where(
                        pair => (double) pair.Value / ionSet.TotalFound >
                                threshold).Select(pair => pair.Key).ToList();
                    trainingMatrix = GetFeatureArray(outputPath + "\\Feature_Array.csv");
                    outputString = File.ReadAllText(outputPath + "\\Proportions.csv") + "\r\n\r\n";

                }
            
            // Each column is centered and scaled in place, so the fitted weights refer to
            // standardized features.
            StandardizeData(ref trainingMatrix);
            var outputLabels = new double[trainingMatrix.GetLength(0)];
            // Rows are targets first, then decoys. When decoys were synthesized, decoyScans here
            // is still empty, so those rows keep the array's default label of 0.
            for (var i = 0; i < targetScans.Count; i++) outputLabels[i] = 1;
            for (var i = 0; i < decoyScans.Count; i++) outputLabels[targetScans.Count + i] = 0;
            // Starting at 1.0 means a model is kept only if its validation error is below 100
            // percent.
            var bestError = 1.0;
            LearningModel bestModel = null;
            AnalysisMetrics bestMetrics = null;
            var bestRegConst = 1e-10;
            // The constants are 1e-10 times 5^x for x from 0 to 49: 1e-10, 5e-10, 2.5e-9, and so
            // on, up to about 1.8e24.
            var regularizationConstants = Enumerable.Range(0, 50).Select(x => 1e-10 * Math.Pow(5, x)).ToList();
            var crossError = new double[regularizationConstants.Count];
            Console.WriteLine("Starting Cross Validations . . .");
            for (var reg = 0; reg < regularizationConstants.Count; reg++)
            {
                var regConst = regularizationConstants[reg];
                // Each constant gets a fresh model fitted on the same standardized matrix and
                // labels.
                LearningModel model = new LogisticRegressionModel(trainingMatrix, outputLabels, regConst);
                try
                {
                    // A constant whose fit throws is skipped; its crossError entry is NaN, which
                    // leaves a gap in the regularization plot.
                    model.Compute();
                }
                catch (Exception e)
                {
                    crossError[reg] = double.NaN;
                    continue;
                }

                var metrics = model.Analyze(4);
                // The error is stored as a percentage for the regularization plot, while bestError
                // stays a fraction.
                crossError[reg] = metrics.AverageValidationError * 100;
                // The strict less-than means ties keep the earlier, smaller constant, and a NaN
                // error never replaces the best.
                if (!(metrics.AverageValidationError < bestError)) continue;
                bestModel = model;
                bestMetrics = metrics;
                bestRegConst = regularizationConstants[reg];
                bestError = metrics.AverageValidationError;
            }

            Console.WriteLine("Outputting Files For This Mass Bin . . . \r\n");
            // Weight headers come from the same ion types that built the feature columns.
            outputString += GetWeightString(ionTypesAboveThreshold, bestModel);

            // Output file names carry the model type, so runs with different model types do not
            // overwrite each other.
            File.WriteAllText(outputPath + "\\Training_Output_" + bestModel.Type + ".csv", outputString);
            var analysisOutput = bestMetrics.GetHeaders() + "\r\n" + bestMetrics;
            File.WriteAllText(outputPath + "\\Cross_Validation_Analysis_" + bestModel.Type + ".csv", analysisOutput);
            // Replaces MyModel with the cross-validation score histograms of the best model.
            CreateAnalysisPlots(bestMetrics.TargetHistogram, bestMetrics.DecoyHistogram, title, outputPath, bestModel);
            ShowCurves(bestMetrics, title, outputPath);
            // Plots the validation error of every constant tried, including the NaN gaps.
            RegularizationPlot(title, regularizationConstants, crossError, outputPath, bestModel);

            // The bin's mass range is taken from its first and last target scans.
            return new CrossValidationOutput(targetScans.First().Sequence.Mass, targetScans.Last().Sequence.Mass, ionSet, threshold, prePeaks,
                bestMetrics, bestRegConst, bestError, bestModel);
        }

        /// <summary>
        /// The header matches the five values of each row from GenerateIonProportions, and the
        /// found total is written into the column name.
        /// </summary>
        private static string GenerateProportionHeader(IonSet ionSet) {
            return "IonType,Offset_Mass," + "Proportion_Of_Found(Total_Found=" + ionSet.TotalFound + ")," + "Found_Over_Looked_For,Avg_Norm_Intensity,";
        }

        /// <summary>
        /// After the two name columns, each ion set adds an empty column and three value columns.
        /// This matches the leading comma GenerateAllIonProportions writes before each set's
        /// values.
        /// </summary>
        private static string GenerateProportionHeader(IEnumerable<IonSet> ionSets) {
            var s = "IonType,Offset_Mass,";
            foreach (var ionSet in ionSets) s += ",Proportion_Of_Found(Total_Found=" + ionSet.TotalFound + ")," + "Found_Over_Looked_For,Avg_Norm_Intensity,";
            return s;
        }

        /// <summary>
        ///     Given an IonSet from an input spectrum file, creates detailed statistics output as a string
        /// </summary>
        /// <param name="ionSet">the IonSet that contains the spectrum data to analyze</param>
        /// <returns>A string containing header and table with relevant information about the spectrum file provided</returns>
        private static string GenerateIonProportions(IonSet ionSet) {
            var totalDict = ionSet.TotalProps;
            var foundDict = ionSet.FoundDict;
            var intensityDict = ionSet.IntensityDict;
            // Each row holds the ion name, offset mass, share of the found total, the TotalProps
            // value and the average intensity. Rows are joined with \n while the header ends with
            // \r\n. Aggregate without a seed throws if FoundDict is empty.
            return GenerateProportionHeader(ionSet) + "\r\n" +
                foundDict.Select(d => d.Key.Name + "," + d.Key.OffsetComposition.Mass + "," + (double) d.Value / ionSet.TotalFound + "," + totalDict[d.Key] + "," + intensityDict[d.Key]).Aggregate((a, b) => a + "\n" + b);
        }

        /// <summary>
        ///     Given a list of IonSets, creates detailed statistics output as a string
        /// </summary>
        /// <param name="ionSets">the List of ionSets that contain the spectrum data to analyze</param>
        /// <returns>A string containing header and table with relevant information about the spectrum files provided</returns>
        private static string GenerateAllIonProportions(List<IonSet> ionSets) {
            var outputString = GenerateProportionHeader(ionSets) + "\r\n";
            // Keys come from the first ion set and are looked up in every other set, so all sets
            // must hold the same ion types.
            foreach (var key in ionSets[0].FoundDict.Keys) {
                outputString += key.Name + "," + key.OffsetComposition.Mass + ",";
                foreach (var ionSet in ionSets) {
                    var totalDict = ionSet.TotalProps;
                    var foundDict = ionSet.FoundDict;
                    var intensityDict = ionSet.IntensityDict;
                    // The cast avoids integer division. For example, 30 found out of 120 gives
                    // 0.25 rather than 0.
                    outputString +=
                        "," + (double) foundDict[key] / ionSet.TotalFound + "," +
                        totalDict[key] + "," + intensityDict[key] + ",";
                }
                outputString += "\r\n";
            }
            // Drops the final line break.
            return outputString.Substring(0, outputString.Length - 2);
        }

        /// <summary>
        ///     Given the precursor peak bins, creates a table of their values and the offsets above the threshold as a string
        /// </summary>
        /// <param name="prePeaks">the precursor peaks containing the bins to output</param>
        /// <returns>A string representation of the bin table followed by the charge and mass offsets above the threshold</returns>
        private static string GetPrecursorPeaksOutput(PrecursorPeaks prePeaks) {
            var bins = prePeaks.Bins;
            var passedThreshold = new List<int[]>();
            var outputString = ",";
            // The header row lists mass offsets from -Daltons to +Daltons in steps of one. For
            // example, Daltons 4 gives -4 through 4.
            for (double i = -prePeaks.Daltons; i <= prePeaks.Daltons; i++)
                outputString += i + ",";
            outputString = outputString.Substring(0, outputString.Length - 1) + "\r\n";
            for (var i = 0; i < bins.GetLength(0); i++) {
                // Row labels are the negated row index, so rows read as charge offsets 0, -1, -2,
                // and so on.
                outputString += -i + ",";
                for (var j = 0; j < bins.GetLength(1); j++) {
                    outputString += bins[i, j];
                    if (j != bins.GetLength(1) - 1) outputString += ",";
                    // Cells strictly above the threshold are recorded as charge and mass offset
                    // pairs and listed after the table.
                    if (bins[i, j] > prePeaks.Threshold) {
                        var chargeOffset = -i;
                        // The column index is shifted so the centre column is mass offset 0. For
                        // example, Daltons 4, increment 1 and column 6 give offset 2.
                        var massOffset = j - (int) (prePeaks.Daltons / prePeaks.DaltonIncrement);
                        var pair = new[] {chargeOffset, massOffset};
                        passedThreshold.Add(pair);
                    }
                }
                outputString += "\r\n";
            }
            outputString += "Filtered Charge Offset at Threshold Value " + prePeaks.Threshold +
                            ",Filtered Mass Offset at Threshold Value " + prePeaks.Threshold + "\r\n";
            foreach (var pair in passedThreshold) outputString += pair[0] + "," + pair[1] + "\r\n";
            // Drops the final line break.
            return outputString.Substring(0, outputString.Length - 2);
        }

        /// <summary>
        ///     Reads a file at a given path containing mass and ion type feature values.
        /// </summary>
        /// <param name="path">the path of the csv file to read</param>
        /// <returns>A two-dimensional double array with each column as a feature and each row as a data point.</returns>
        private static double[][] GetFeatureArray(string path)
        {
            // Each data row starts with the sequence and ends with the target label, so only the
            // columns between them are parsed. For example, "PEPTIDE,0.1,0.3,1" gives [0.1, 0.3].
            var list = new List<double[]>();
            var reader = new StreamReader(path);
            // The first line is the header and is skipped.
            var line = reader.ReadLine();
            while ((line = reader.ReadLine()) != null) {
                var vals = line.Split(',');
                var arr = new double[vals.Length - 2];
                for (var i = 1; i <= arr.Length; i++) arr[i - 1] = Convert.ToDouble(vals[i]);
                list.Add(arr);
            }
            reader.Close();
            return list.ToArray();
        }

        /// <summary>
        /// Builds a decoy by shuffling the target's residue string and then applying Mutate with
        /// numMut. It keeps the target's charge, scan, run and score and marks the result as not a
        /// target.
        /// </summary>
        private static ProteinScan GetDecoy(ProteinScan scan, int numMut) {
            var decoyComp = string.Join("", scan.Sequence.Select(aa => aa.Residue));
            decoyComp = SimpleStringProcessing.Shuffle(decoyComp);
            decoyComp = SimpleStringProcessing.Mutate(decoyComp, numMut);
            return new ProteinScan(new Sequence(decoyComp, AminoAcidSet.GetStandardAminoAcidSet()), scan.Charge,
                scan.Scan, scan.Lcmsrun, scan.Score, false);
        }

        /// <summary>
        /// Returns the CSV row (sequence, features, label) and the flat feature array for one scan.
        /// The precursor mass is the residue mass plus water and is passed to
        /// prePeaks.CheckThreshold with the charge.
        /// </summary>
        private static DataVector GetProteinFeatureVector(Spectrum spectrum, Sequence seq, int charge,
            List<IonType> ionTypes, PrecursorPeaks prePeaks, Tolerance tol, bool isTarget, int row)
        {
            var csv = string.Join("", seq.Select(aa => aa.Residue)) + ",";
            var features = new double[ionTypes.Count * FeatureVector.NumFeatures()];
            var mass = seq.Mass + Composition.H2O.Mass;
            var filteredSpectrum = prePeaks.CheckThreshold(spectrum, mass, charge);
            for (var j = 0; j < ionTypes.Count; j++) {
                var ionType = ionTypes[j];
                var feature = new FeatureVector(filteredSpectrum, seq, charge, ionType, isTarget,
                    tol);
                csv += feature.GetFeaturesString() + ",";
                var featureVector = feature.GetFeatures();
                for (var k = 0; k < featureVector.Length; k++) {
                    var val = featureVector[k];
                    // Features are laid out in blocks of NumFeatures per ion type. For example,
                    // with 3 features, ion type 2 and feature 1 go to index 7.
                    features[FeatureVector.NumFeatures() * j + k] = val;
                }
            }
            csv = csv + (isTarget ? 1 : 0);
            return new DataVector(csv, features);
        }

        private static DataMatrix GenerateFeatureMatrix(PrecursorPeaks prePeaks, List<ProteinScan> scans,
            List<ProteinScan> decoyScans, List<IonType> ionTypes, Tolerance tol, int numMut)
        {
            // A bin without decoys from the search (an mzid holds none) gets one per target,
            // shuffled and mutated from its sequence and scored against its spectrum.
            if (decoyScans.Count == 0) decoyScans = scans.Select(scan => GetDecoy(scan, numMut)).ToList();
            // Targets fill the first rows and decoys the rest, matching the label order
            // TrainOnScans assumes.
            var dataMatrix = new DataVector[scans.Count + decoyScans.Count];
            int row;
            for (row = 0; row < scans.Count; row++)
            {
                var scan = scans[row];
                var currRow = GetProteinFeatureVector(scan.Lcmsrun.GetSpectrum(scan.Scan, true), scan.Sequence,
                    scan.Charge, ionTypes, prePeaks, tol, scan.IsTarget, row);
                dataMatrix[row] = currRow;
            }
            for (var decoyRow = 0; decoyRow < decoyScans.Count; decoyRow++) {
                var scan = decoyScans[decoyRow];
                var currRow = GetProteinFeatureVector(scan.Lcmsrun.GetSpectrum(scan.Scan, true), scan.Sequence,
                    scan.Charge, ionTypes, prePeaks, tol, scan.IsTarget, row + decoyRow);
                dataMatrix[row + decoyRow] = currRow;
            }
            // The leading comma leaves a header cell for the sequence column, and the label column
            // is named Target.
            var headers = "," + FeatureVector.GetFeatureHeaders(ionTypes) + "Target";
            return new DataMatrix(dataMatrix, headers);
        }

        /// <summary>
        /// Both Accord calls work in place, so the caller's jagged array holds the standardized
        /// values afterwards.
        /// </summary>
        private static void StandardizeData(ref double[][] data) {
            Tools.Center(data, true);
            Tools.Standardize(data, true);
        }

        private static string GetWeightString(List<IonType> ionsAboveThreshold, LearningModel learningModel) {
            var weights = learningModel.Weights;
            // The header starts with Intercept, so the first weight is written under it and the
            // rest follow the feature column order.
            return learningModel.Type + " Weights\r\n" + "Intercept," +
                FeatureVector.GetFeatureHeaders(ionsAboveThreshold) + "\r\n" +
                weights.Select(weight => weight.ToString()).Aggregate((a, b) => a + "," + b);
        }

        private static void ShowCurves(AnalysisMetrics metrics, string title, string outPath) {
            // Only probabilistic metrics carry ROC curves. For any other metrics, no ROC file is
            // written.
            if (!(metrics is ProbabilisticMetrics)) return;
            var rocs = ((ProbabilisticMetrics) metrics).Rocs;
            MyModel = new PlotModel {
                Title = "Cross Validation ROC Curves for " + title,
                LegendPlacement = LegendPlacement.Outside,
                LegendPosition = LegendPosition.RightMiddle,
                LegendOrientation = LegendOrientation.Horizontal,
                IsLegendVisible = true
            };
            var xAxis = new LinearAxis {
                Title = "1 - Specificity (False Positive Rate)",
                Position = AxisPosition.Bottom
            };
            var yAxis = new LinearAxis {
                Title = "Sensitivity (True Positive Rate)",
                Position = AxisPosition.Left
            };
            MyModel.Axes.Add(xAxis);
            MyModel.Axes.Add(yAxis);
            // The diagonal from (0,0) to (1,1) is the chance-level reference line.
            var guessLine = new LineSeries {
                ItemsSource = new[] {new DataPoint(0, 0), new DataPoint(1, 1)}
            };
            MyModel.Series.Add(guessLine);
            foreach (var roc in rocs) {
                var curve = AddCurve(roc);
                MyModel.Series.Add(curve);
            }
            OxyPlot.Wpf.ExporterExtensions.ExportToFile(
                new PngExporter {Width = 600, Height = 400, Background = OxyColors.White}, MyModel,
                outPath + "\\ROC_Curves.png");
        }

        /// <summary>
        /// Copies each ROC point's x and y pair into an OxyPlot DataPoint, keeping the ROC's point
        /// order.
        /// </summary>
        public static LineSeries AddCurve(ReceiverOperatingCharacteristic roc) {
            var curve = new LineSeries();
            var pointsData = roc.Points.GetXYValues();
            var points = new DataPoint[pointsData.Length];
            for (var j = 0; j < roc.Points.GetXYValues().Length; j++) {
                var pair = pointsData[j];
                var point = new DataPoint(pair[0], pair[1]);
                points[j] = point;
            }
            curve.ItemsSource = points;
            return curve;
        }

        private static void CreateAnalysisPlots(ScoreHistogram targetHist, ScoreHistogram decoyHist, string title,
            string outPath, LearningModel model = null) {
            // Without a model, these are the pre-training score histograms. With one, they are
            // cross-validation histograms, and the model type is added to the file name.
            var plotName = model == null ? "Probability_Histogram" : "Cross_Validation_Histogram";
            MyModel = new PlotModel {
                Title = plotName.Replace('_', ' ') + " for " + title,
                LegendPlacement = LegendPlacement.Outside,
                LegendPosition = LegendPosition.RightMiddle,
                LegendOrientation = LegendOrientation.Horizontal,
                IsLegendVisible = true
            };
            var xAxis = new CategoryAxis {
                Title = "Score",
                Position = AxisPosition.Bottom,
                LabelFormatter = model == null || model is LogisticRegressionModel
                    ? (Func<double, string>) (d => "" + (d + 1) / targetHist.NumBuckets)
                    : d => "" + (Math.Min(targetHist.Min, decoyHist.Min) +
                                 Math.Min(targetHist.BucketSize, decoyHist.BucketSize) * d)
            };

            var yAxis = new LinearAxis {
                Title = "Proportion",
                Position = AxisPosition.Left
            };
            MyModel.Axes.Add(xAxis);
            MyModel.Axes.Add(yAxis);
            // Both series share one category axis, so target and decoy columns sit side by side
            // per bucket.
            MyModel.Series.Add(GetHistogram(targetHist));
            MyModel.Series.Add(GetHistogram(decoyHist));
            OxyPlot.Wpf.ExporterExtensions.ExportToFile(
                new PngExporter {Width = 600, Height = 400, Background = OxyColors.White}, MyModel,
                outPath + "\\" + plotName + (model == null ? "" : "_" + model.Type) + ".png");
        }

        /// <summary>
        /// Column heights are fractions of the histogram's points, so target and decoy sets of
        /// different sizes stay comparable.
        /// </summary>
        private static ColumnSeries GetHistogram(ScoreHistogram hist) {
            var series = new ColumnSeries {
                Title = hist.Title,
                StrokeThickness = 1,
                ItemsSource = hist.BucketCounts.Select(count =>
                    new ColumnItem((double) count / hist.NumPoints))
            };
            return series;
        }

        /// <summary>
        /// Draws a 2-D array as a heat map with the Hot palette and exports it as
        /// Regularization_Heat_Map.png.
        /// </summary>
        private static void GetHeatMap(string title, double[,] data, string outPath) {
            MyModel = new PlotModel {
                Title = "Heat Map of Regularization Lambdas for " + title,
                LegendPlacement = LegendPlacement.Outside,
                LegendPosition = LegendPosition.RightMiddle,
                LegendOrientation = LegendOrientation.Horizontal,
                IsLegendVisible = true
            };
            var xAxis = new LinearAxis {
                Title = "Lambda",
                Position = AxisPosition.Bottom
            };
            var yAxis = new LinearAxis {
                Title = "Average Area Under ROC Curve",
                Position = AxisPosition.Left
            };
            var colorAxis = new LinearColorAxis {Palette = OxyPalettes.Hot(200)};
            MyModel.Axes.Add(xAxis);
            MyModel.Axes.Add(yAxis);
            MyModel.Axes.Add(colorAxis);
            var heat = new HeatMapSeries {
                LabelFontSize = 0.2,
                Data = data
            };
            MyModel.Series.Add(heat);
            OxyPlot.Wpf.ExporterExtensions.ExportToFile(new PngExporter {Width = 600, Height = 400}, MyModel,
                outPath + "\\Regularization_Heat_Map.png");
        }

        private static void RegularizationPlot(string title, List<double> regConstants, double[] data, string outPath,
            LearningModel model) {
            // If the constants and errors differ in length, no plot is drawn.
            if (regConstants.Count != data.Length) return;
            MyModel = new PlotModel {
                Title = "Error Vs. Regularization Constant for " + title,
                LegendPlacement = LegendPlacement.Outside,
                LegendPosition = LegendPosition.RightMiddle,
                LegendOrientation = LegendOrientation.Horizontal,
                IsLegendVisible = true
            };
            // A log axis spreads out constants that grow by a factor of five per step.
            var xAxis = new LogarithmicAxis {
                Title = "Regularization Value",
                Position = AxisPosition.Bottom
            };
            var yAxis = new LinearAxis {
                Title = "Cross Validation Error (%)",
                Position = AxisPosition.Left
            };
            MyModel.Axes.Add(xAxis);
            MyModel.Axes.Add(yAxis);
            var line = new LineSeries();
            var points = new DataPoint[data.Length];
            for (var i = 0; i < data.Length; i++) {
                var point = new DataPoint(regConstants[i], data[i]);
                points[i] = point;
            }
            line.ItemsSource = points;
            MyModel.Series.Add(line);
            OxyPlot.Wpf.ExporterExtensions.ExportToFile(
                new PngExporter {Width = 600, Height = 400, Background = OxyColors.White}, MyModel,
                outPath + "\\Regularization_Error_" + model.Type + ".png");
        }

        private static void PrintTotalRegularization(List<CrossValidationOutput> cvos, string outputPath) {
            MyModel = new PlotModel {
                Title = "Error Vs. Mass Bin",
                LegendPlacement = LegendPlacement.Outside,
                LegendPosition = LegendPosition.RightMiddle,
                LegendOrientation = LegendOrientation.Horizontal,
                IsLegendVisible = true
            };
            var xAxis = new LinearAxis {
                Title = "Mass Bin Midpoint",
                Position = AxisPosition.Bottom
            };
            var yAxis = new LinearAxis {
                Title = "Cross Validation Error (%)",
                Position = AxisPosition.Left
            };
            MyModel.Axes.Add(xAxis);
            MyModel.Axes.Add(yAxis);
            var line = new LineSeries();
            var points = new DataPoint[cvos.Count];
            for (var i = 0; i < cvos.Count; i++) {
                // Each point sits at the bin's mass midpoint. For example, 10000 and 15000 give
                // 12500. The annotation shows the constant chosen for that bin.
                var point = new DataPoint((cvos[i].MaxMass + cvos[i].MinMass) / 2, cvos[i].BestRegularizationError);
                points[i] = point;
                var reg = new TextAnnotation {
                    TextPosition = new DataPoint((cvos[i].MaxMass + cvos[i].MinMass) / 2,
                        cvos[i].BestRegularizationError),
                    Text = "" + cvos[i].BestRegularizationConstant,
                    TextHorizontalAlignment = HorizontalAlignment.Left
                };
                MyModel.Annotations.Add(reg);
            }
            line.ItemsSource = points;
            MyModel.Series.Add(line);
            OxyPlot.Wpf.ExporterExtensions.ExportToFile(
                new PngExporter {Width = 600, Height = 400, Background = OxyColors.White}, MyModel,
                outputPath + "\\Binned_Regularization_Error.png");
        }

        private static void PrintAllProportions(List<CrossValidationOutput> cvos, string outputPath) {
            // Writes one column group per bin, in bin order.
            var allProps = GenerateAllIonProportions(cvos.Select(cvo => cvo.IonSetOutput).ToList());
            File.WriteAllText(outputPath + "\\All_Proportions.csv", allProps);
        }

        private static void PrintTotalOutput(List<CrossValidationOutput> cvos, string outputPath) {
            var totalOutput = "";
            // Each bin becomes one-element lists that are then joined with Union in bin order, so
            // index i of metrics and masses refers to the same bin.
            var agg = cvos.Select(cvo => {
                var ionsets = new List<IonSet>();
                ionsets.Add(cvo.IonSetOutput);
                var metrics = new List<AnalysisMetrics>();
                metrics.Add(cvo.AnalysisMetricsOutput);
                var masses = new List<double[]>();
                masses.Add(new [] {cvo.MinMass, cvo.MaxMass});
                return new {ionsets, metrics , masses};
            }).Aggregate((a, b) => new {ionsets = a.ionsets.Union(b.ionsets).ToList(),
                metrics = a.metrics.Union(b.metrics).ToList(),
                masses = a.masses.Union(b.masses).ToList()});
            // The metrics header is taken from the first bin, and every bin is assumed to share
            // its layout.
            totalOutput += GenerateAllIonProportions(agg.ionsets) + "\r\n\r\n" + agg.metrics[0].GetHeaders();
            for (var i = 0; i < agg.metrics.Count; i++) {
                var metrics = agg.metrics[i];
                var massRange = agg.masses[i];
                // Each metrics row gets its bin's minimum and maximum mass appended.
                totalOutput += "\r\n" + metrics + "," + massRange[0] + "," + massRange[1];
            }
            File.WriteAllText(outputPath + "\\Total_Output.csv", totalOutput);
        }

        /// <summary>
        /// Writes one block per bin: the mass range, ion proportions, precursor peaks and weights,
        /// separated by blank lines.
        /// </summary>
        private static void PrintTrainingOutputFile(List<CrossValidationOutput> cvos, string outputPath) {
            var outputString = "";
            for (var i = 0; i < cvos.Count; i++) {
                var cvo = cvos[i];
                var ionSet = cvo.IonSetOutput;
                // Ion types are recomputed from the bin's stored threshold so the weight headers
                // match the columns the model was trained on.
                var ionsAboveThreshold = ionSet.GetIonTypesAboveThreshold(cvo.Threshold);
                outputString += cvo.MinMass + "," + cvo.MaxMass + "\r\n\r\n" +
                                GenerateIonProportions(ionSet) + "\r\n\r\n" +
                                GetPrecursorPeaksOutput(cvo.PrecursorPeaksOutput) + "\r\n\r\n" +
                                GetWeightString(ionsAboveThreshold, cvo.Model) +
                                "\r\n\r\n";
            }
            // Removes only the last character of the trailing blank lines.
            outputString = outputString.Substring(0, outputString.Length - 1);
            File.WriteAllText(outputPath + "\\Training_Output_File.csv", outputString);
        }
    }
}
