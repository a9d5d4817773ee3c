/*
 * Fits a regularized logistic regression with Accord's LogisticRegressionAnalysis and scores it,
 * and separately learns which m/z bins around a precursor tend to hold strong peaks.
 * LogisticRegressionModel binarizes the outputs, creates the analysis with the penalty, fits it
 * and reads back coefficients, probabilities, training error and validation fold results.
 * PrecursorPeaks bins each spectrum's peaks by charge offset and by position in an m/z window
 * around the expected precursor m/z, and keeps a running mean of normalized bin intensities in
 * Bins. CheckThreshold reuses that binning and the learned Bins to drop peaks from bins whose mean
 * exceeds Threshold.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Security;
using Accord.Statistics.Analysis;
using Accord.Statistics.Kernels;
using Accord.Statistics.Models.Regression;
using Accord.Statistics.Models.Regression.Fitting;

namespace TopDownTrainer
{
    /// <summary>
    /// P(y=1|x) = 1 / (1 + e^-(x^T * w)) = Sigmoid(x^T * w)
    /// where x^T * w = w0 + w1*x1 + ... + wn*xn
    /// </summary>
    public class LogisticRegressionModel : LearningModel
    {
        /// <summary>
        /// Analyzes regression coefficients' significance.
        /// </summary>
        public LogisticRegressionAnalysis Lra { get; private set; }

        #region ILearningModelSignitureFix
        public LogisticRegressionModel(double[][] input, double[] output, double lambda = 0.0000000001)
            : base(input, output, lambda) { }

        public LogisticRegressionModel(double[] weights)
            : base(weights) { }

        /// <summary>
        /// Any positive label becomes 1 and anything else 0, so -1 and 0 both turn into 0.
        /// </summary>
        protected override void CorrectOutput()
        {
            for (int i = 0; i < Output.Length; i++) { Output[i] = Output[i] > 0 ? 1 : 0; }
        }

        protected override void SetType()
        {
            Type = "Logit";
        }

        /// <summary>
        /// Lra is created here and Run, SetWeights and every probability call use it, so this must
        /// run first. The penalty goes both to the analysis and to the base class's Regularizer.
        /// </summary>
        protected override void Initialize(double lambda)
        {
            Lra = new LogisticRegressionAnalysis(Input, Output);
            Lra.Regularization = lambda;
            Regularizer = lambda;
        }

        protected override void Run()
        {
            Lra.Compute();
        }

        protected override void SetWeights()
        {
            Weights = Lra.CoefficientValues;
        }

        public override AnalysisMetrics GetMetricObject()
        {
            return new ProbabilisticMetrics();
        }
        #endregion
        #region ITrainableTestable
        /// <summary>
        /// Mean squared difference between each binarized label and the fitted value Lra.Result
        /// gives for that training row. For example, labels 1 and 0 fitted as 0.8 and 0.1 give
        /// (0.04 + 0.01) / 2 = 0.025.
        /// </summary>
        public override double GetTrainingError()
        {
            double sum = 0.0;
            double[] outputs = this.Lra.Result;
            for (int i = 0; i < this.Output.Length; i++) { sum += Math.Pow(Output[i] - outputs[i], 2); }
            return sum / Output.Length;
        }

        public static double GetProbability(LogisticRegressionModel model, double[] testPoint)
        {
            // Needs a fitted Lra; the regression is cast to GeneralizedLinearRegression, whose
            // Compute returns the probability for the point.
            return ((GeneralizedLinearRegression)model.Lra.Regression).Compute(testPoint);
        }

        public static double[] GetProbabilities(LogisticRegressionModel model, double[][] testIn)
        {
            return ((GeneralizedLinearRegression)model.Lra.Regression).Compute(testIn);
        }

        public double GetProbability(double[] testPoint)
        {
            return GetProbability(this, testPoint);
        }

        public double[] GetProbabilities(double[][] testIn)
        {
            return GetProbabilities(this, testIn);
        }
        #endregion
        #region ILearnable
        /// <summary>
        /// Returns the binarized Output array itself, not a copy.
        /// </summary>
        public override double[] OutputComparisonValues()
        {
            return this.Output;
        }
        
        /// <summary>
        /// Builds a new model of this type from other data and a penalty.
        /// </summary>
        public override LearningModel Create(double[][] input, double[] output, double lambda = 0.0000000001)
        {
            return new LogisticRegressionModel(input, output, lambda);
        }

        /// <summary>
        /// Gets the error on the validation data set, data sets varied in complexity,
        /// too complex of a model will give low training error, but high validation error
        /// </summary>
        /// <param name="valIns"></param>
        /// <param name="expectedOuts"></param>
        /// <returns>a fold result holding the squared error measure</returns>
        public override ValidationFoldResult GetError(double[][] valIns, double[] expectedOuts)
        {
            // Empty inputs or unequal counts stop here, before any division by the number of rows.
            if (valIns.Length == 0 || valIns.Length != expectedOuts.Length) {
                throw new Exception("Unequal lengths in GetError");
            }
            double[] outputs = this.GetProbabilities(valIns);
            // Expected outputs of exactly 1.0 count as targets and any other value as decoys.
            var scoreData = new ScoreData(outputs, expectedOuts);
            
            double sum = 0.0;
            for (int i = 0; i < outputs.Length; i++) {
                sum += Math.Pow(outputs[i] - expectedOuts[i], 2);
            }
            // For expected 1 and 0 scored 0.9 and 0.2, the error is (0.01 + 0.04) / 2 = 0.025.
            double err = sum / expectedOuts.Length;

            ReceiverOperatingCharacteristic roc = null;
            // A NaN error means at least one probability was NaN. In that case no ROC is built and
            // the fold result gets null.
            if (!double.IsNaN(err)) {
                roc = new ReceiverOperatingCharacteristic(expectedOuts, outputs);
                // The ROC curve is computed with 100 points.
                roc.Compute(100);
            }
            var foldData = new ProbabilisticFoldResult(err, roc, scoreData.TargetScores, scoreData.DecoyScores);
            return foldData;
        }
        #endregion
    }

    /// <summary>
    /// Acts as input for building the precursor filters
    /// </summary>
    public class PrecursorPeaks : AbstractProteinManipulator
    {
        public double Daltons { get; private set; }
        public double DaltonIncrement { get; private set; }
        public int NumBins { get; private set; }
        public int MaxChargeOffset { get; private set; }
        public double[,] Bins { get; private set; }
        public double Threshold { get; private set; }
        public int NumSpectra { get; private set; }

        /// <summary>
        /// With the defaults, NumBins = (int)(2 * 30 / 1) + 1 = 61, and Bins has one row for each
        /// charge offset from 0 to 4, giving 5 x 61.
        /// </summary>
        public PrecursorPeaks(double daltons = 30, double daltonIncrement = 1, int maxChargeOffset = 4, double threshold = 0.15)
        {
            Daltons = daltons;
            DaltonIncrement = daltonIncrement;
            NumBins = (int)(2 * Daltons / DaltonIncrement) + 1;
            MaxChargeOffset = maxChargeOffset;
            Bins = new double[MaxChargeOffset + 1,NumBins];
            Threshold = threshold;
            NumSpectra = 0;
        }

        /// <summary>
        /// Uses an existing bin table as it is, for example one learned earlier, so CheckThreshold
        /// can run without calling AddSequence. NumSpectra is left at its default of 0.
        /// </summary>
        public PrecursorPeaks(double[,] normalizedIntensityTable, double threshold = 0.15, double daltons = 30, double daltonIncrement = 1, int maxChargeOffset = 4)
        {
            Bins = normalizedIntensityTable;
            Threshold = threshold;
            Daltons = daltons;
            DaltonIncrement = daltonIncrement;
            NumBins = (int)(2 * Daltons / DaltonIncrement) + 1;
            MaxChargeOffset = maxChargeOffset;
        }

        private BinElement[][] GetBinElements(InformedProteomics.Backend.Data.Spectrometry.Spectrum spectrum, double precursorChargelessMass, int maxCharge)
        {
            // The charge offsets used never exceed MaxChargeOffset and never go below charge 1.
            // With maxCharge 3, offsets 0 to 2 cover charges 3, 2 and 1. With maxCharge 10,
            // offsets 0 to 4 cover charges 10 to 6.
            int maxChargeOffset = maxCharge > MaxChargeOffset ? MaxChargeOffset : maxCharge - 1;
            var elements = new BinElement[maxChargeOffset + 1][];
            for (int chargeOffset = 0; chargeOffset <= maxChargeOffset; chargeOffset++) {
                //Determine the charge state that is being considered
                double charge = maxCharge - chargeOffset;
                //Determine monoisotpmic m/z using the charge state
                double expectedMz = (precursorChargelessMass + (charge * 1.00727649)) / charge;
                //Calculate a lower bound for Daltons mass
                double monoLower = Daltons / charge;
                //Determine the lower and upper bounds for which to get peaks around
                double lower = expectedMz - monoLower;
                // The window spans Daltons of mass on each side, so in m/z it narrows as charge
                // rises. With the default 30, charge 2 gives expectedMz plus or minus 15.
                double upper = expectedMz + monoLower;
                var peaks = spectrum.GetPeakListWithin(lower, upper);
                var peakElements = new BinElement[peaks.Count];
                // NumBins equal slices of the window. For a charge 2 window 30 m/z wide, each
                // slice is 30 / 61, about 0.49.
                var iso_range_width = (2*monoLower / NumBins);
                for (int peakIndex = 0; peakIndex < peaks.Count; peakIndex++) {
                    var peak = peaks[peakIndex];
                    int bucket = (int)((peak.Mz - lower) / iso_range_width);
                    // A peak sitting exactly on upper would compute bucket NumBins, which is one
                    // past the last bin, so it is moved into the last bin.
                    if (peak.Mz >= upper) { bucket--; }
                    var be = new BinElement(chargeOffset, bucket, peak);
                    peakElements[peakIndex] = be;
                }
                elements[chargeOffset] = peakElements;
            }
            return elements;
        }

        public override void AddSequence(InformedProteomics.Backend.Data.Spectrometry.Spectrum spectrum, InformedProteomics.Backend.Data.Sequence.Sequence seq, int maxCharge)
        {
            spectrum.FilterNosieByIntensityHistogram();
            // Adding the mass of H2O to the sequence mass gives the chargeless precursor mass that
            // GetBinElements expects. CheckThreshold takes that mass straight from the caller
            // instead.
            var peptideMass = seq.Mass + InformedProteomics.Backend.Data.Composition.Composition.H2O.Mass;
            var peaks = GetBinElements(spectrum, peptideMass, maxCharge);
            
            // get max intensity
            var maxIntensity = spectrum.Peaks.Max(p => p.Intensity);
            
            for (int i = 0; i < peaks.GetLength(0); i++) {
                var intensities = new double[NumBins];
                for (int j = 0; j < peaks[i].Length; j++) {
                    var peakList = peaks[i][j];
                    var bucket = peakList.Bucket;
                    var peakElement = peakList.PeakElement;

                    //Get the maximum intensity based on the different offset 
                    if (intensities[bucket] < peakElement.Intensity) { intensities[bucket] = peakElement.Intensity; }
                }
                //Update the bins of the maximum intensities
                UpdateBins(i, intensities, maxIntensity);
            }
            // Incremented only after every charge row is updated, because UpdateBins weights the
            // old mean by the count of earlier spectra.
            NumSpectra++;
        }

        /// <summary>
        /// Running mean per bin, new = (old * n + x) / (n + 1), where x is the bin's intensity
        /// divided by maxIntensity. For example, old 0.5, n 1 and x 0.1 give 0.3.
        /// </summary>
        private void UpdateBins(int chargeOffset, double[] intensities, double maxIntensity)
        {
            for (int i = 0; i < NumBins; i++)
            {
                //Seperate the current value and divide out by the total number of spectra so far
                var t = Bins[chargeOffset,i] * NumSpectra + intensities[i] / maxIntensity;
                Bins[chargeOffset, i] = (t) / (NumSpectra + 1);
            }
        }

        public double[,] GetBinPercentages()
        {
            // With no spectra added, an empty table is returned; otherwise Bins already holds the mean
            // over the spectra added.
            if (NumSpectra == 0) { return new double[0,0]; }
            // Returns a copy, so a caller changing the returned array does not change Bins.
            var percentages = new double[Bins.GetLength(0),Bins.GetLength(1)];
            for (int i = 0; i < Bins.GetLength(0); i++)//charge offset
            {
                for (int j = 0; j < Bins.GetLength(1); j++)
                {//bin
                    percentages[i, j] = Bins[i, j];
                }
            }
            return percentages;
        }

        /// <summary>
        /// Returns a modified spectrum based upon a spectrum, sequence, charge, and the PrecursorPeaks object
        /// with a threshold value which determines whether or not to filter a given peak.
        /// </summary>
        /// <param name="spectrum"></param>
        /// <param name="precursorChargelessMass"></param>
        /// <param name="maxCharge"></param>
        /// <returns></returns>
        public InformedProteomics.Backend.Data.Spectrometry.Spectrum CheckThreshold(InformedProteomics.Backend.Data.Spectrometry.Spectrum spectrum, double precursorChargelessMass, int maxCharge)
        {
            spectrum.FilterNosieByIntensityHistogram();
            var peaks = GetBinElements(spectrum, precursorChargelessMass, maxCharge);

            var filteredPeaks = new System.Collections.Generic.List<InformedProteomics.Backend.Data.Spectrometry.Peak>(peaks.Length);
            for (int i = 0; i < peaks.GetLength(0); i++) {
                for (int j = 0; j < peaks[i].Length; j++) {
                    var peakList = peaks[i][j];
                    var chargeOffset = peakList.ChargeOffset;
                    var bucket = peakList.Bucket;
                    var peakElement = peakList.PeakElement;
                    var bufferAmt = Bins[chargeOffset, bucket];
                    // A peak is marked for removal when the learned mean for its charge offset and
                    // bin is strictly above Threshold. A peak inside windows of several charges
                    // can be marked more than once.
                    if (bufferAmt > Threshold) { filteredPeaks.Add(peakElement); }
                }
            }

            //Removes peaks to be filtered from the given spectrum
            return new InformedProteomics.Backend.Data.Spectrometry.Spectrum(spectrum.Peaks.Except(filteredPeaks).ToList(), spectrum.ScanNum);
        }
    }
}
