// Stand-in for Accord.NET (Accord.Math, Accord.Statistics and its Analysis, Models.Regression and
// Kernels), which no registry here serves: matrix helpers, standardization, logistic regression
// fitted by iteratively reweighted least squares, ROC curves and kernels, only the members that
// TopDownTrainer calls.
using System;
using System.Linq;
using Accord.Statistics.Models.Regression;
using Accord.Statistics.Models.Regression.Fitting;

namespace Accord.Math
{
    public static class Matrix
    {
        public static double[][] Submatrix(this double[][] source, int[] rowIndexes)
        {
            return rowIndexes.Select(i => source[i]).ToArray();
        }

        public static double[] Submatrix(this double[] source, int[] indexes)
        {
            return indexes.Select(i => source[i]).ToArray();
        }

        public static double Dot(this double[] a, double[] b)
        {
            var sum = 0.0;
            for (var i = 0; i < a.Length; i++) sum += a[i] * b[i];
            return sum;
        }
    }
}

namespace Accord.Statistics
{
    public static class Tools
    {
        /// <summary>Removes each column's mean.</summary>
        public static double[][] Center(double[][] matrix, bool inPlace = false)
        {
            var result = inPlace ? matrix : matrix.Select(row => (double[])row.Clone()).ToArray();
            if (result.Length == 0) return result;
            for (var j = 0; j < result[0].Length; j++)
            {
                var mean = result.Average(row => row[j]);
                foreach (var row in result) row[j] -= mean;
            }
            return result;
        }

        /// <summary>Scales each column to unit standard deviation; a column with none is left unscaled.</summary>
        public static double[][] Standardize(double[][] matrix, bool inPlace = false)
        {
            var result = inPlace ? matrix : matrix.Select(row => (double[])row.Clone()).ToArray();
            if (result.Length < 2) return result;
            for (var j = 0; j < result[0].Length; j++)
            {
                var mean = result.Average(row => row[j]);
                var sd = System.Math.Sqrt(result.Sum(row => (row[j] - mean) * (row[j] - mean)) / (result.Length - 1));
                if (sd == 0) continue;
                foreach (var row in result) row[j] /= sd;
            }
            return result;
        }
    }
}

namespace Accord.Statistics.Models.Regression
{
    public class GeneralizedLinearRegression
    {
        public GeneralizedLinearRegression(int inputs)
        {
            Coefficients = new double[inputs + 1];
        }

        /// <summary>The intercept first, then one coefficient per input.</summary>
        public double[] Coefficients { get; }

        public double Compute(double[] input)
        {
            var z = Coefficients[0];
            for (var i = 0; i < input.Length; i++) z += Coefficients[i + 1] * input[i];
            // This base class always applies the logistic function. Accord's generalized linear
            // regression instead applies the inverse of whatever link function it was built with.
            return 1.0 / (1.0 + System.Math.Exp(-z));
        }

        public double[] Compute(double[][] inputs)
        {
            return inputs.Select(Compute).ToArray();
        }
    }

    public class LogisticRegression : GeneralizedLinearRegression
    {
        public LogisticRegression(int inputs) : base(inputs)
        {
        }
    }
}

namespace Accord.Statistics.Models.Regression.Fitting
{
    public class IterativeReweightedLeastSquares
    {
        private readonly LogisticRegression regression;

        public IterativeReweightedLeastSquares(LogisticRegression regression)
        {
            this.regression = regression;
        }

        public double Regularization { get; set; }

        /// <summary>One Newton step; returns the largest change of a coefficient.</summary>
        public double Run(double[][] inputs, double[] outputs)
        {
            var coefficients = regression.Coefficients;
            var n = coefficients.Length;
            var hessian = new double[n, n];
            var gradient = new double[n];
            for (var r = 0; r < inputs.Length; r++)
            {
                var x = new[] { 1.0 }.Concat(inputs[r]).ToArray();
                var p = regression.Compute(inputs[r]);
                var w = p * (1 - p);
                for (var i = 0; i < n; i++)
                {
                    gradient[i] += (outputs[r] - p) * x[i];
                    for (var j = 0; j < n; j++) hessian[i, j] += w * x[i] * x[j];
                }
            }
            for (var i = 0; i < n; i++)
            {
                hessian[i, i] += Regularization;
                gradient[i] -= Regularization * coefficients[i];
            }
            var delta = Solve(hessian, gradient);
            var change = 0.0;
            for (var i = 0; i < n; i++)
            {
                coefficients[i] += delta[i];
                change = System.Math.Max(change, System.Math.Abs(delta[i]));
            }
            return change;
        }

        // Gaussian elimination with partial pivoting; a zero pivot leaves its unknown at 0, so a
        // singular system still gives a step.
        private static double[] Solve(double[,] a, double[] b)
        {
            var n = b.Length;
            var solution = new double[n];
            var pivotRows = new int[n];
            var used = new bool[n];
            for (var col = 0; col < n; col++)
            {
                var pivot = -1;
                for (var row = 0; row < n; row++)
                {
                    if (!used[row] && (pivot < 0 || System.Math.Abs(a[row, col]) > System.Math.Abs(a[pivot, col]))) pivot = row;
                }
                pivotRows[col] = -1;
                if (System.Math.Abs(a[pivot, col]) < 1e-12) continue;
                used[pivot] = true;
                pivotRows[col] = pivot;
                for (var row = 0; row < n; row++)
                {
                    if (row == pivot || a[row, col] == 0) continue;
                    var factor = a[row, col] / a[pivot, col];
                    for (var k = col; k < n; k++) a[row, k] -= factor * a[pivot, k];
                    b[row] -= factor * b[pivot];
                }
            }
            for (var col = 0; col < n; col++)
            {
                if (pivotRows[col] >= 0) solution[col] = b[pivotRows[col]] / a[pivotRows[col], col];
            }
            return solution;
        }
    }
}

namespace Accord.Statistics.Analysis
{
    public class LogisticRegressionAnalysis
    {
        private readonly double[][] inputs;
        private readonly double[] outputs;

        public LogisticRegressionAnalysis(double[][] inputs, double[] outputs)
        {
            this.inputs = inputs;
            this.outputs = outputs;
            Regression = new LogisticRegression(inputs.Length == 0 ? 0 : inputs[0].Length);
        }

        public double Regularization { get; set; }
        public LogisticRegression Regression { get; }
        public double[] CoefficientValues => (double[])Regression.Coefficients.Clone();

        /// <summary>The fitted probabilities of the inputs.</summary>
        public double[] Result { get; private set; }

        /// <summary>Iteratively reweighted least squares until no coefficient moves by more than 1e-4, at most 50 iterations.</summary>
        public void Compute()
        {
            var irls = new IterativeReweightedLeastSquares(Regression) { Regularization = Regularization };
            for (var iteration = 0; iteration < 50; iteration++)
            {
                if (irls.Run(inputs, outputs) <= 1e-4) break;
            }
            // Only the coefficients and the fitted probabilities are produced here. Accord's own
            // analysis also computes standard errors, Wald and likelihood-ratio tests and odds
            // ratios for the coefficients.
            Result = Regression.Compute(inputs);
        }
    }

    public class ReceiverOperatingCharacteristic
    {
        private readonly double[] expected;
        private readonly double[] predicted;

        public ReceiverOperatingCharacteristic(double[] expected, double[] predicted)
        {
            this.expected = expected;
            this.predicted = predicted;
        }

        public PointCollection Points { get; private set; }
        public double Area { get; private set; }

        /// <summary>Evaluates that many thresholds evenly from 0 to 1.</summary>
        public void Compute(int points)
        {
            var positives = expected.Count(e => e > 0);
            var negatives = expected.Length - positives;
            var values = new double[points][];
            for (var t = 0; t < points; t++)
            {
                var threshold = points == 1 ? 0 : (double)t / (points - 1);
                int truePositives = 0, falsePositives = 0;
                for (var i = 0; i < expected.Length; i++)
                {
                    if (predicted[i] < threshold) continue;
                    if (expected[i] > 0) truePositives++;
                    else falsePositives++;
                }
                values[t] = new[] { negatives == 0 ? 0 : (double)falsePositives / negatives, positives == 0 ? 0 : (double)truePositives / positives };
            }
            Points = new PointCollection(values);
            // Only the curve points and the trapezoidal area are produced here. Accord's own curve
            // also estimates the standard error and variance of the area.
            Area = 0;
            for (var t = 1; t < points; t++)
            {
                Area += System.Math.Abs(values[t - 1][0] - values[t][0]) * (values[t - 1][1] + values[t][1]) / 2;
            }
        }

        public class PointCollection
        {
            private readonly double[][] values;

            internal PointCollection(double[][] values)
            {
                this.values = values;
            }

            /// <summary>{1 - specificity, sensitivity} for each threshold.</summary>
            public double[][] GetXYValues()
            {
                return values;
            }
        }
    }
}

namespace Accord.Statistics.Kernels
{
    public interface IKernel
    {
        double Function(double[] x, double[] y);
    }

    public class Linear : IKernel
    {
        public double Function(double[] x, double[] y)
        {
            return Accord.Math.Matrix.Dot(x, y);
        }
    }

    public class Polynomial : IKernel
    {
        public Polynomial(int degree = 2, double constant = 1)
        {
            Degree = degree;
            Constant = constant;
        }

        public int Degree { get; }
        public double Constant { get; }

        public double Function(double[] x, double[] y)
        {
            return System.Math.Pow(Accord.Math.Matrix.Dot(x, y) + Constant, Degree);
        }
    }

    public class Gaussian : IKernel
    {
        public Gaussian(double sigma = 1)
        {
            Sigma = sigma;
        }

        public double Sigma { get; }

        public double Function(double[] x, double[] y)
        {
            var distance = 0.0;
            for (var i = 0; i < x.Length; i++) distance += (x[i] - y[i]) * (x[i] - y[i]);
            return System.Math.Exp(-distance / (2 * Sigma * Sigma));
        }
    }
}
