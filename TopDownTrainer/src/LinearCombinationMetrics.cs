/*
 * Collects fold results into analysis metrics and tracks the overall score range, which it uses to
 * size the histograms and to rescale their means.
 */
using System.Collections.Concurrent;
using System;

namespace TopDownTrainer
{
    public class LinearCombinationMetrics : AnalysisMetrics
    {
        public double Max { get; private set; }
        public double Min { get; private set; }

        public LinearCombinationMetrics(double avgError, double avgVariance, ScoreHistogram targetHist, ScoreHistogram decoyHist, 
                                    double max, double min, int folds) : base(avgError, avgVariance, targetHist, decoyHist, folds)
        {
            Max = max; Min = min;
        }

        /// <summary>
        /// Starting at the opposite infinities lets the first fold's values replace both bounds.
        /// </summary>
        public LinearCombinationMetrics()
        {
            Max = double.NegativeInfinity;
            Min = double.PositiveInfinity;
        }

        /// <summary>
        /// Widens the range over all folds and throws on any other result type. It then sizes both
        /// histograms before the base class adds the folds.
        /// </summary>
        public override void Add(ConcurrentBag<ValidationFoldResult> bag)
        {
            foreach (var res in bag)
            {
                if (res is LinearCombinationFoldResult)
                {
                    var lcRes = (LinearCombinationFoldResult) res;
                    Max = (lcRes.Max > Max) ? lcRes.Max : Max;
                    Min = (lcRes.Min < Min) ? lcRes.Min : Min;
                }
                else
                {
                    throw new ArgumentException("This class can only add LinearCombinationFoldResults");
                }
            }
            TargetHistogram.SetSize(Max, Min);
            DecoyHistogram.SetSize(Max, Min);

            base.Add(bag);
        }

        /// <summary>
        /// Reports error as a percent, then variance, then each mean rescaled to the range: Min 2,
        /// Max 10 and mean 6 give 0.5.
        /// </summary>
        public override string ToString()
        {
            return AverageValidationError * 100 + "," + AverageValidationVariance + "," + (TargetHistogram.Mean - Min) / (Max - Min) +
                   "," + (DecoyHistogram.Mean - Min) / (Max - Min);
        }
    }
}
