using System.Collections.Generic;
using System.Linq;
using Accord.Statistics.Analysis;

namespace TopDownTrainer
{
    /// <summary>
    /// Holds one cross-validation fold's error, ROC and target and decoy scores.
    /// </summary>
    public class ProbabilisticFoldResult : ValidationFoldResult
    {
        /// <summary>
        /// Error of this fold's validation set.
        /// </summary>
        public double CrossValidationError { get; set; }

        /// <summary>
        /// Scores of the targets in this fold's validation set.
        /// </summary>
        public List<double> TargetScores { get; set; }

        /// <summary>
        /// Scores of the decoys in this fold's validation set.
        /// </summary>
        public List<double> DecoyScores { get; set; }

        /// <summary>
        /// ROC of this fold's validation set.
        /// </summary>
        public ReceiverOperatingCharacteristic Roc { get; private set; }

        /// <summary>
        /// Called from the model analysis function, obtains the values required to judge the goodness of model.
        /// </summary>
        /// <param name="cvError">Error of individual fold's validation set.</param>
        /// <param name="roc">ROC calculated by contrasting the probability and labeled output vectors.</param>
        /// <param name="targetProbs">Probabilities of being in class 1(true) for actual class 1 members.</param>
        public ProbabilisticFoldResult(double cvError, ReceiverOperatingCharacteristic roc, List<double> targetProbs, List<double> decoyProbs)
        {
            CrossValidationError = cvError;
            Roc = roc;
            TargetScores = targetProbs;
            DecoyScores = decoyProbs;
        }
    }

}
