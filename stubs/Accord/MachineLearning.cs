// Stand-in for Accord.NET (Accord.MachineLearning and its VectorMachines), which no registry here
// serves: k-fold cross-validation and a support vector machine trained by sequential minimal
// optimization, only the members that TopDownTrainer calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Accord.Statistics.Kernels;

namespace Accord.MachineLearning
{
    public delegate CrossValidationValues CrossValidationFittingFunction(int fold, int[] indicesTrain, int[] indicesValidation);

    public class CrossValidationValues
    {
        public CrossValidationValues(object model, double trainingValue, double validationValue)
        {
            Model = model;
            TrainingValue = trainingValue;
            ValidationValue = validationValue;
        }

        public object Model { get; }
        public double TrainingValue { get; }
        public double ValidationValue { get; }
    }

    public class CrossValidationStatistics
    {
        internal CrossValidationStatistics(double[] values)
        {
            Mean = values.Average();
            Variance = values.Length < 2 ? 0 : values.Sum(v => (v - Mean) * (v - Mean)) / (values.Length - 1);
        }

        public double Mean { get; }
        public double Variance { get; }
    }

    public class CrossValidationResult
    {
        internal CrossValidationResult(CrossValidationValues[] folds)
        {
            Training = new CrossValidationStatistics(folds.Select(f => f.TrainingValue).ToArray());
            Validation = new CrossValidationStatistics(folds.Select(f => f.ValidationValue).ToArray());
        }

        public CrossValidationStatistics Training { get; }
        public CrossValidationStatistics Validation { get; }
    }

    public class CrossValidation
    {
        private readonly int[] folds;
        private readonly int k;

        /// <summary>Splits 0 to size-1 into k folds from a seeded random permutation.</summary>
        public CrossValidation(int size, int folds)
        {
            k = folds;
            var random = new Random(0);
            var permutation = Enumerable.Range(0, size).OrderBy(i => random.Next()).ToArray();
            this.folds = new int[size];
            for (var i = 0; i < size; i++) this.folds[permutation[i]] = i % folds;
        }

        public CrossValidationFittingFunction Fitting { get; set; }

        public CrossValidationResult Compute()
        {
            var values = new CrossValidationValues[k];
            for (var fold = 0; fold < k; fold++)
            {
                var training = Enumerable.Range(0, folds.Length).Where(i => folds[i] != fold).ToArray();
                var validation = Enumerable.Range(0, folds.Length).Where(i => folds[i] == fold).ToArray();
                values[fold] = Fitting(fold, training, validation);
            }
            return new CrossValidationResult(values);
        }
    }
}

namespace Accord.MachineLearning.VectorMachines
{
    public class SupportVectorMachine<TKernel> where TKernel : IKernel
    {
        internal SupportVectorMachine(TKernel kernel, double[][] supportVectors, double[] weights, double threshold)
        {
            Kernel = kernel;
            SupportVectors = supportVectors;
            Weights = weights;
            Threshold = threshold;
        }

        public TKernel Kernel { get; }
        public double[][] SupportVectors { get; }
        public double[] Weights { get; }
        public double Threshold { get; }

        public double Score(double[] input)
        {
            var score = Threshold;
            for (var i = 0; i < SupportVectors.Length; i++) score += Weights[i] * Kernel.Function(SupportVectors[i], input);
            return score;
        }

        /// <summary>The logistic of the score, for the class decided.</summary>
        public double Probability(double[] input, out bool decision)
        {
            var score = Score(input);
            decision = score >= 0;
            var probability = 1.0 / (1.0 + System.Math.Exp(-score));
            return decision ? probability : 1 - probability;
        }

        /// <summary>[bias, weights...] of the separating hyperplane (for a linear kernel).</summary>
        public double[] ToWeights()
        {
            var dimensions = SupportVectors.Length == 0 ? 0 : SupportVectors[0].Length;
            var result = new double[dimensions + 1];
            result[0] = Threshold;
            for (var i = 0; i < SupportVectors.Length; i++)
            {
                for (var j = 0; j < dimensions; j++) result[j + 1] += Weights[i] * SupportVectors[i][j];
            }
            return result;
        }
    }
}

namespace Accord.MachineLearning.VectorMachines.Learning
{
    public class SequentialMinimalOptimization<TKernel> where TKernel : IKernel
    {
        public TKernel Kernel { get; set; }
        public double Complexity { get; set; } = 1.0;
        private const double Tolerance = 1e-3;

        /// <summary>Simplified sequential minimal optimization of the dual, seeded for repeatability.</summary>
        public SupportVectorMachine<TKernel> Learn(double[][] inputs, bool[] outputs)
        {
            var n = inputs.Length;
            var y = outputs.Select(o => o ? 1.0 : -1.0).ToArray();
            var alpha = new double[n];
            var b = 0.0;
            var random = new Random(0);
            var kernel = new double[n, n];
            for (var i = 0; i < n; i++)
                for (var j = 0; j < n; j++) kernel[i, j] = Kernel.Function(inputs[i], inputs[j]);
            Func<int, double> error = i =>
            {
                var f = b;
                for (var j = 0; j < n; j++) f += alpha[j] * y[j] * kernel[j, i];
                return f - y[i];
            };
            for (int passes = 0, iterations = 0; passes < 5 && iterations < 200; iterations++)
            {
                var changed = 0;
                for (var i = 0; i < n; i++)
                {
                    var ei = error(i);
                    if (!((y[i] * ei < -Tolerance && alpha[i] < Complexity) || (y[i] * ei > Tolerance && alpha[i] > 0))) continue;
                    // The second index is drawn at random from a generator seeded with 0, so
                    // repeated runs choose the same pairs. Accord's own sequential minimal
                    // optimization chooses its working pair by a selection strategy, not at
                    // random.
                    var j = random.Next(n - 1);
                    if (j >= i) j++;
                    var ej = error(j);
                    double ai = alpha[i], aj = alpha[j];
                    var low = y[i] != y[j] ? System.Math.Max(0, aj - ai) : System.Math.Max(0, ai + aj - Complexity);
                    var high = y[i] != y[j] ? System.Math.Min(Complexity, Complexity + aj - ai) : System.Math.Min(Complexity, ai + aj);
                    var eta = 2 * kernel[i, j] - kernel[i, i] - kernel[j, j];
                    if (low >= high || eta >= 0) continue;
                    alpha[j] = System.Math.Min(high, System.Math.Max(low, aj - y[j] * (ei - ej) / eta));
                    if (System.Math.Abs(alpha[j] - aj) < 1e-5) continue;
                    alpha[i] = ai + y[i] * y[j] * (aj - alpha[j]);
                    var b1 = b - ei - y[i] * (alpha[i] - ai) * kernel[i, i] - y[j] * (alpha[j] - aj) * kernel[i, j];
                    var b2 = b - ej - y[i] * (alpha[i] - ai) * kernel[i, j] - y[j] * (alpha[j] - aj) * kernel[j, j];
                    b = alpha[i] > 0 && alpha[i] < Complexity ? b1 : alpha[j] > 0 && alpha[j] < Complexity ? b2 : (b1 + b2) / 2;
                    changed++;
                }
                passes = changed == 0 ? passes + 1 : 0;
            }
            var support = Enumerable.Range(0, n).Where(i => alpha[i] > 0).ToArray();
            return new SupportVectorMachine<TKernel>(Kernel, support.Select(i => inputs[i]).ToArray(),
                support.Select(i => alpha[i] * y[i]).ToArray(), b);
        }
    }
}
