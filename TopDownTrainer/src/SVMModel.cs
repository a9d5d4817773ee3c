/*
 * Trains a support vector machine with Accord.NET's sequential minimal optimization on feature
 * rows labelled positive or negative, as a LearningModel subclass. Its overrides supply the SVM
 * steps: Initialize creates the optimizer and sets the complexity, CorrectOutput maps the labels
 * to +1 and -1, Run learns the machine, and SetWeights reads its weights back. The kernel is set
 * after the base constructor returns. The error and probability methods then score rows with the
 * trained results.
 */
using System;
using Accord.MachineLearning;
using Accord.MachineLearning.VectorMachines;
using System.Linq;
using Accord.MachineLearning.VectorMachines.Learning;
using Accord.Statistics.Kernels;

namespace TopDownTrainer
{
    public class SVMModel : LearningModel
    {
        public enum KernelType { Linear, Polynomial, Gaussian }
        public KernelType MachineKernelType { get; private set; }
        /// <summary>
        /// Assigned in Run; SetWeights and GetProbability read it.
        /// </summary>
        public SupportVectorMachine<IKernel> Ksvm { get; private set; }
        public SequentialMinimalOptimization<IKernel> Optimizer { get; private set; }

        public ScoreData Stores_target_decoy_data
        {
            get
            {
                throw new NotImplementedException();
            }
            set { }
        }

        public LinearCombinationMetrics Outputs_LinearCombinationMetrics_to_aggregate
        {
            get
            {
                throw new NotImplementedException();
            }
            set { }
        }

        public ScoreData SVM_stores_linear_combos_as_scores {
            get
            {
                throw new NotImplementedException();
            }
            set { }
        }

        public SVMModel(double[][] input, double[] output, KernelType kernel=KernelType.Linear, double complexity=-1) : base(input, output, complexity)
        {
            // SetKernel writes to Optimizer, so Initialize must already have created it before
            // this constructor body runs.
            SetKernel(kernel);
        }

        /// <summary>
        /// This class sets neither Ksvm nor Optimizer on this path; only the given weights are
        /// stored.
        /// </summary>
        public SVMModel(double[] weights) : base(weights)
        {
        }

        protected override void CorrectOutput()
        {
            // Any positive label becomes 1 and anything else, including 0, becomes -1; 0.5 gives 1
            // and 0 gives -1.
            for (int i = 0; i < Output.Length; i++)
                Output[i] = Output[i] > 0 ? 1 : -1;
        }
        protected override void SetType()
        {
            Type = "SVM";
        }
        private void SetKernel(KernelType kernelType)
        {
            MachineKernelType = kernelType;
            switch (kernelType)
            {
                case KernelType.Polynomial:
                    // Polynomial and Gaussian kernels use their default parameters.
                    Optimizer.Kernel = new Polynomial();
                    break;
                case KernelType.Gaussian:
                    Optimizer.Kernel = new Gaussian();
                    break;
                default:
                    Optimizer.Kernel = new Linear();
                    break;
            }
        }
        protected override void Initialize(double complexity)
        {
            Optimizer = new SequentialMinimalOptimization<IKernel>();
            // A complexity of 0 or less, such as the default -1, keeps the optimizer's own value.
            Optimizer.Complexity = complexity > 0 ? complexity : Optimizer.Complexity; //Optimizer.Complexity is automatically set to 1.0/(avg(dot(Ixi, Ixi)))
            // Regularizer records the complexity actually used.
            Regularizer = Optimizer.Complexity;
        }

        public static bool[] GetBoolOutput(double[] output)
        {
            // Only strictly positive values become true, which matches CorrectOutput.
            return output.Select(x => x > 0).ToArray();
        }
        protected override void Run()
        {
            Console.WriteLine("WARNING SVM Notorious For Not Converging!");
            Ksvm = Optimizer.Learn(Input, GetBoolOutput(Output));
        }
        protected override void SetWeights()
        {
            Weights = Ksvm.ToWeights();
        }

        public override AnalysisMetrics GetMetricObject()
        {
            return new LinearCombinationMetrics();
        }
        public override double GetTrainingError()
        {
            // Scores the training rows themselves with GetError and takes its error fraction.
            return GetError(Input, Output).CrossValidationError;
        }
        public override double[] OutputComparisonValues()
        {
            return Output;
        }
        public double GetProbability(double[] testpoint)
        {
            bool decision;
            // When decision is false, the value is flipped below to 1-prob, so 0.8 becomes 0.2.
            var prob = Ksvm.Probability(testpoint, out decision);
            
            return !decision ? 1-prob : prob;  //Probability assumes that positives are +-1, whereas our positives are 0-1.
        }

        public double[] GetProbabilities(double[][] testpoints)
        {
            // GetLength(0) on a jagged array is its row count.
            var results = new double[testpoints.GetLength(0)];
            for (int i = 0; i < testpoints.GetLength(0); i++)
            {
                var testpoint = testpoints[i];
                results[i] = GetProbability(testpoint);
            }
            return results;
        }

        public override ValidationFoldResult GetError(double[][] testIn, double[] testOut)
        {
            // Scores each row as a linear combination with the model weights.
            var results = GetLinearCombinations(testIn);
            var scoreData = new ScoreData(results, testOut);
            var error = 0.0;
            var max = Double.NegativeInfinity;
            var min = Double.PositiveInfinity;
            for (int i = 0; i < results.Length; i++)
            {
                max = results[i] > max ? results[i] : max;
                min = results[i] < min ? results[i] : min;
                // A row counts as an error when score times label is negative, so a score of
                // exactly 0 never counts; with labels of +1 and -1, 2 wrong out of 8 gives 0.25.
                error += results[i]*testOut[i] < 0 ? 1 : 0;
            }
            // With no rows the error is 0 divided by 0, and max and min stay at their infinite
            // starting values.
            return new LinearCombinationFoldResult(error / testOut.Length, scoreData.TargetScores, scoreData.DecoyScores, max, min);
        }
        public override LearningModel Create(double[][] input, double[] output, double complexity = -1)
        {
            // Builds a new model with the same kernel type on the given data.
            return new SVMModel(input, output, MachineKernelType, complexity);
        }
    }
}
