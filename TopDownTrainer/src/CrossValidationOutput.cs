/*
 * Bundles the results of cross-validating one mass range. These are the range bounds, the ion set,
 * the precursor peaks and the threshold. They also include the analysis metrics, the chosen
 * regularization constant with its error, and the trained model.
 */
using System.Collections.Concurrent;
using InformedProteomics.Backend.Data.Spectrometry;
using Accord.Math;

namespace TopDownTrainer
{
    public class CrossValidationOutput
    {
        public double MinMass { get; private set; }
        public double MaxMass { get; private set; }
        public IonSet IonSetOutput { get; private set; }
        public double Threshold { get; private set; }
        public PrecursorPeaks PrecursorPeaksOutput { get; private set; }
        public AnalysisMetrics AnalysisMetricsOutput { get; private set; }
        public double BestRegularizationConstant { get; private set; }
        public double BestRegularizationError { get; private set; }
        public LearningModel Model { get; private set; }


        /// <summary>
        /// Stores each argument in its matching property, which has a private setter, and checks
        /// none of them.
        /// </summary>
        public CrossValidationOutput(double min, double max, IonSet ionSet, double threshold, PrecursorPeaks prePeaks, 
            AnalysisMetrics metrics, double regConstant, double regError, LearningModel model)
        {
            MinMass = min; MaxMass = max;
            IonSetOutput = ionSet; Threshold = threshold; PrecursorPeaksOutput = prePeaks;
            AnalysisMetricsOutput = metrics;
            BestRegularizationConstant = regConstant;
            BestRegularizationError = regError;
            Model = model;
        }
    }
}
