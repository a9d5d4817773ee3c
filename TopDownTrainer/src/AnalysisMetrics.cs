/*
 * Accumulates cross-validation results over folds as a running mean of fold errors plus target and
 * decoy score histograms, and reports them as one CSV line. Each Add updates the mean using the
 * current fold count and only then increments Folds. The variance is set only by the constructor
 * or from outside, since Add never changes it.
 */
using System.Collections.Concurrent;
using InformedProteomics.Backend.Data.Sequence;

namespace TopDownTrainer
{
    public class AnalysisMetrics
    {

        public double AverageValidationError { get; protected set; }
        public double AverageValidationVariance { get; set; }
        public ScoreHistogram TargetHistogram { get; protected set; }
        public ScoreHistogram DecoyHistogram { get; protected set; }
        public int Folds { get; protected set; }

        public AnalysisMetrics(double error, double variance,
                               ScoreHistogram target, ScoreHistogram decoy, int folds)
        {
            AverageValidationError = error;
            AverageValidationVariance = variance;
            TargetHistogram = target;
            DecoyHistogram = decoy;
            Folds = folds;

        }

        public AnalysisMetrics()
        {
            AverageValidationError = 0.0;
            AverageValidationVariance = 0.0;
            TargetHistogram = new ScoreHistogram("Target", 20);
            DecoyHistogram = new ScoreHistogram("Decoy", 20);
            Folds = 0;
        }

        protected void UpdateError(double addedError)
        {
            // The mean is rebuilt as a total and then re-averaged. With a mean of 0.2 over 2 folds
            // and a new error of 0.5, the total is 0.4 + 0.5 = 0.9, and the new mean is 0.9 / 3 =
            // 0.3.
            double total = this.AverageValidationError * this.Folds;
            total += addedError;
            this.AverageValidationError = total / (this.Folds + 1);
        }

        public virtual void Add(ValidationFoldResult result)
        {
            this.UpdateError(result.CrossValidationError);
            this.TargetHistogram.Add(result.TargetScores);
            this.DecoyHistogram.Add(result.DecoyScores);
            // This must come after UpdateError. If Folds were incremented first, the running mean
            // would be weighted and divided by the wrong count.
            this.Folds++;
        }

        /// <summary>
        /// Add the fold results contained in the concurrent bag to this one.
        /// </summary>
        /// <param name="bag">Bag.</param>
        public virtual void Add(ConcurrentBag<ValidationFoldResult> bag)
        {
            // Bag enumeration order is not fixed, but the running mean of the errors does not
            // depend on order.
            foreach (var res in bag)
            {
                this.Add(res);
            }
        }

        public static string DisplayHeaders()
        {
            return "Average Validation Error (%),Average Validation Variance," +
                   "Target Score Mean,Decoy Score Mean";
        }

        public virtual string GetHeaders()
        {
            return AnalysisMetrics.DisplayHeaders();
        }

        public override string ToString()
        {
            // The error is scaled by 100 to match the "(%)" header, and the columns follow the
            // same order as DisplayHeaders.
            return AverageValidationError*100 + "," + AverageValidationVariance + "," +
                   TargetHistogram.Mean + "," + DecoyHistogram.Mean;
        }
    }

}
