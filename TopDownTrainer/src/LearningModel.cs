using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Accord.MachineLearning;
using Accord.Math;
using Accord.Statistics.Analysis;

namespace TopDownTrainer
{
    /// <summary>
    /// Wrapper for learning algorithms.
    /// </summary>
    public abstract class LearningModel
    {
        // Can alter these values for a prefered style of input and output

        /// <summary>
        /// True relationship between input vector lists and their outputs.
        /// </summary>
        public double[][] Input { get; protected set; }

        public double[] Output { get; protected set; }

        /// <summary>
        /// This is null if there is no learning model.
        /// </summary>
        public string Type { get; protected set; }

        /// <summary>
        /// Regularization term. Is SVM-light based.
        /// </summary>
        public double Regularizer { get; protected set; }

        /// <summary>
        /// Weights based on each column of input vectos and output predictions.
        /// </summary>
        public double[] Weights { get; protected set; }

        // Protected functions for construction
        protected abstract void CorrectOutput();
        protected abstract void SetType();
        protected abstract void Initialize(double regularizer);
        protected abstract void Run();
        protected abstract void SetWeights();


        /// <summary>
        /// Gets metric object depending on learning model type.
        /// </summary>
        public abstract AnalysisMetrics GetMetricObject();

        /// <summary>
        /// Gets the error defined by each learning model.
        /// </summary>
        public abstract double GetTrainingError();

        /// <summary>
        /// Builds the comparison values from the inputs.
        /// </summary>
        public abstract double[] OutputComparisonValues();

        /// <summary>
        /// Fold-specific error calculation.
        /// </summary>
        /// <returns>Object with all important error values.</returns>
        public abstract ValidationFoldResult GetError(double[][] valIns, double[] expectedOuts);

        public abstract LearningModel Create(double[][] input, double[] output, double regularizer);

        /// <summary>
        /// Inputs should be a collection of vectors(double[]) which can be referenced by column.
        /// Output should be a double[] where the consecutive indices of the input array reference each vector in the input.
        /// </summary>
        /// <param name="input">Input features.</param>
        /// <param name="output">Output of input features. Should display relationship of input vectors to known features.</param>
        /// <param name="regularization">Value put in for regularization parameters.</param>
        public LearningModel(double[][] input, double[] output, double regularization)
        {
            Input = input;
            Output = output;
            CorrectOutput();
            SetType();
            Initialize(regularization);
        }
        /// <summary>
        /// Builds a model from existing weights only; Input and Output stay null, so Compute and
        /// Analyze cannot be used on it.
        /// </summary>
        public LearningModel(double[] weights)
        {
            Weights = weights;
            SetType();

        }

        /// <summary>
        /// Runs analysis on learning method.
        /// </summary>
        public void Compute()
        {
            // Requires the data constructor; a model built from weights alone fails here.
            if (Input == null || Output == null)
            {
                throw new Exception("Model not initialized properly");
            }

            Run();
            // Weights are only valid after Run has completed.
            SetWeights();
        }

        /// <summary>
        /// Runs cross validation analysis to determine model efficacy.
        /// </summary>
        /// <param name="k">Number of partitions for a k-fold cross validation analysis.</param>
        /// <returns>Metrics object containing values requested by testing the creation of a model from subsets of input.</returns>
        public AnalysisMetrics Analyze(int k = 4)
        {
            var valResults = new ConcurrentBag<ValidationFoldResult>();
            var metricsObj = GetMetricObject();

            // Create cross validation object for analysis
            var cv = new CrossValidation(Output.Length, k)
            {
                Fitting = delegate(int fold, int[] indicesTrain, int[] indicesValidation)
                {
                    // Define subsets by indices
                    var trainInput = Matrix.Submatrix(Input, indicesTrain);
                    // Comparison values come from the full data set, and the fold indices then
                    // select their subsets.
                    var trainOutputControl = this.OutputComparisonValues();
                    var trainOutput = Matrix.Submatrix(trainOutputControl, indicesTrain);
                    var valInput = Matrix.Submatrix(Input, indicesValidation);
                    var valOutput = Matrix.Submatrix(trainOutputControl, indicesValidation);

                    // Build a model
                    var lm = Create(trainInput, trainOutput, Regularizer);
                    lm.Compute();
                    var trainError = lm.GetTrainingError();

                    var valResult = lm.GetError(valInput, valOutput);

                    // A concurrent bag is used because the fitting delegate may run folds in
                    // parallel.
                    valResults.Add(valResult);

                    var valError = valResult.CrossValidationError;
                    // Test model
                    return new CrossValidationValues(lm, trainError, valError);
                }
            };

            // Compute
            double vari = 0.0;
            var result = cv.Compute();
            vari += result.Validation.Variance;
            // All fold results are added to the metrics object after cross-validation finishes.
            metricsObj.Add(valResults);

            metricsObj.AverageValidationVariance = vari;

            return metricsObj;
        }

        /// <summary>
        /// Gives the output value of a certain feature vector.
        /// </summary>
        /// <param name="featureVector">Collection of feature values for a single element.</param>
        /// <returns>double[] The result of the linear combination of the vector with the weights.</returns>
        public double GetLinearCombination(double[] featureVector)
        {
            // Prepends a constant 1 as the bias, so Weights[0] is the intercept. For example,
            // features (2,3) with weights (0.5,1,1) give 0.5 + 2 + 3 = 5.5.
            return new[] { 1.0 }.Concat(featureVector).ToArray().Dot(Weights) ;
        }
        
        /// <summary>
        /// Add a list of vectors to get their dot product with the weights.
        /// </summary>
        /// <param name="featureVector">List of vectors to be evaluated by model.</param>
        /// <returns>double[] of dot products of the vectors with the model weights.</returns>
        public double[] GetLinearCombinations(double[][] featureVector)
        {
            // Scores each row independently; an empty input gives an empty result.
            double[] results = new double[featureVector.GetLength(0)];

            for (int i = 0; i < featureVector.GetLength(0); i++) {
                double[] vector = featureVector[i];
                double result = GetLinearCombination(vector);
                results[i] = result;
            }

            return results;
        }
    }
}
