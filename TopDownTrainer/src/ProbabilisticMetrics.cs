using System;
using System.Collections.Concurrent;
using System.Linq;
using Accord.Statistics.Analysis;

namespace TopDownTrainer
{
    /// <summary>
    /// Cross-validation metrics for probabilistic models, keeping each fold's ROC and the running
    /// mean area under the ROC curves.
    /// </summary>
    public class ProbabilisticMetrics : AnalysisMetrics
    {
        /// <summary>
        /// Stores roc's from each fold's comparison.
        /// </summary>
        public ConcurrentBag<ReceiverOperatingCharacteristic> Rocs { get; private set; }

        /// <summary>
        /// Mean of the area under each ROC curve.
        /// </summary>
        public double AverageAreaUnder { get; private set; }

        public ProbabilisticMetrics(double avgError, double avgVariance, ConcurrentBag<ReceiverOperatingCharacteristic> rocBag, ScoreHistogram targetHist, ScoreHistogram decoyHist, int folds)
            : base(avgError, avgVariance, targetHist, decoyHist, folds)
        {
            Rocs = rocBag;
            // Dividing by the bag count gives NaN when the bag is empty.
            AverageArea();
        }

        public ProbabilisticMetrics()
        {
            Rocs = new ConcurrentBag<ReceiverOperatingCharacteristic>();
            AverageAreaUnder = 0.0;
        }

        /// <summary>
        /// Computes the average area under each ROC added to this object.
        /// </summary>
        private void AverageArea()
        {
            double sumAreas = 0.0;
            foreach (var roc in Rocs)
            {
                sumAreas += roc.Area;
            }

            AverageAreaUnder = sumAreas / Rocs.Count;
        }

        /// <summary>
        /// Adds one area to the average area under ROC.
        /// </summary>
        /// <param name="addedArea">Area to be added.</param>
        private void UpdateArea(double addedArea)
        {
            // Running mean: with an average of 0.8 over 3 folds, adding 0.6 gives (2.4 + 0.6) / 4
            // = 0.75. Folds must still hold the count from before this fold.
            var oldSum = AverageAreaUnder * Folds;
            oldSum += addedArea;
            AverageAreaUnder = oldSum / (Folds + 1);
        }

        /// <summary>
        /// Add fold results to this object.
        /// </summary>
        /// <param name="result">Results from one fold of the validation.</param>
        public override void Add(ValidationFoldResult result)
        {
            if (result is ProbabilisticFoldResult)
            {
                var pfr = (ProbabilisticFoldResult)result;
                // Folds with no ROC are skipped entirely, so they do not count toward Folds or the
                // averages.
                if (pfr.Roc != null)
                {
                    UpdateError(pfr.CrossValidationError);
                    Rocs.Add(pfr.Roc);
                    UpdateArea(pfr.Roc.Area);
                    TargetHistogram.Add(pfr.TargetScores);
                    DecoyHistogram.Add(pfr.DecoyScores);
                    // Folds is incremented last because UpdateArea relies on the old count.
                    Folds++;

                }
            }
            else
            {
                throw new ArgumentException("This class can only add ProbabilisticFoldResults");
            }
        }

        public static string DisplayHeaders()
        {
            return "Average Validation Error (%),Average Validation Variance,Average Area Under ROC,Target Histogram Mean,Decoy Histogram Mean";
        }

        public override string GetHeaders()
        {
            return DisplayHeaders();
        }

        public override string ToString()
        {
            // The error is scaled by 100 so it matches the percent header.
            return AverageValidationError * 100 + "," + AverageValidationVariance + "," + AverageAreaUnder + "," + TargetHistogram.Mean + "," + DecoyHistogram.Mean;
        }
    }
}
