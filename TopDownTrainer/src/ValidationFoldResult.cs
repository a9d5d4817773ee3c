using System.Collections.Generic;

namespace TopDownTrainer
{
    /// <summary>
    /// The result of validating one cross-validation fold: its error and the scores of its targets and decoys.
    /// </summary>
    public interface ValidationFoldResult
    {
        double CrossValidationError { get; }
        List<double> TargetScores { get; }
        List<double> DecoyScores { get; }
    }
}
