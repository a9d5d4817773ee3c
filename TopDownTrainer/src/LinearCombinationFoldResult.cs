/*
 * Holds one fold's outcome for a linear-combination score: the fold error, the target and decoy
 * scores, and the highest and lowest score, which LinearCombinationMetrics merges across folds.
 */
using System.Collections.Generic;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.Data.Spectrometry;

namespace TopDownTrainer
{
    public class LinearCombinationFoldResult : ValidationFoldResult
    {
        public double CrossValidationError { get; set; }
        public List<double> TargetScores { get; set; }
        public List<double> DecoyScores { get; set; }
        public double Max { get; private set; }
        public double Min { get; private set; }

        public LinearCombinationFoldResult(double cvError, List<double> targetCombos, List<double> decoyCombos, double max, double min)
        {
            CrossValidationError = cvError;
            TargetScores = targetCombos;
            DecoyScores = decoyCombos;
            Max = max;
            Min = min;
        }
    }
}
