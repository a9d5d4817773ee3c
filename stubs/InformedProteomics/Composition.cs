// Stand-in for InformedProteomics (InformedProteomics.Backend.Data.Composition), which no registry
// here serves: element compositions, their monoisotopic mass and their isotope envelope, only the
// members that TopDownTrainer calls.
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace InformedProteomics.Backend.Data.Composition
{
    public class Composition
    {
        public static readonly Composition Zero = new Composition(0, 0, 0, 0, 0);
        public static readonly Composition H2O = new Composition(0, 2, 0, 1, 0);
        public static readonly Composition NH3 = new Composition(0, 3, 1, 0, 0);

        // Abundances of the heavier isotopes, one extra neutron per step.
        private static readonly double[] CarbonIsotopes = { 1 - 0.0107, 0.0107 };
        private static readonly double[] HydrogenIsotopes = { 1 - 0.000115, 0.000115 };
        private static readonly double[] NitrogenIsotopes = { 1 - 0.00364, 0.00364 };
        private static readonly double[] OxygenIsotopes = { 1 - 0.00038 - 0.00205, 0.00038, 0.00205 };
        private static readonly double[] SulfurIsotopes = { 1 - 0.0075 - 0.0425, 0.0075, 0.0425 };
        private static readonly ConcurrentDictionary<string, double[]> Envelopes = new ConcurrentDictionary<string, double[]>();

        public Composition(int c, int h, int n, int o, int s, int p = 0)
        {
            C = c; H = h; N = n; O = o; S = s; P = p;
        }

        public int C { get; }
        public int H { get; }
        public int N { get; }
        public int O { get; }
        public int S { get; }
        public int P { get; }

        public double Mass => C * 12.0 + H * 1.00782503207 + N * 14.0030740048 + O * 15.99491461956 + S * 31.97207100 + P * 30.97376163;

        public static Composition operator +(Composition a, Composition b)
        {
            return new Composition(a.C + b.C, a.H + b.H, a.N + b.N, a.O + b.O, a.S + b.S, a.P + b.P);
        }

        public static Composition operator -(Composition a, Composition b)
        {
            return new Composition(a.C - b.C, a.H - b.H, a.N - b.N, a.O - b.O, a.S - b.S, a.P - b.P);
        }

        /// <summary>
        /// Isotope intensities relative to the most abundant isotope, up to the last isotope whose
        /// share is still at least 0.1% of it.
        /// </summary>
        public double[] GetIsotopomerEnvelope()
        {
            return Envelopes.GetOrAdd(ToString(), key => ComputeEnvelope());
        }

        public int GetMostAbundantIsotopeZeroBasedIndex()
        {
            var envelope = GetIsotopomerEnvelope();
            return Array.IndexOf(envelope, envelope.Max());
        }

        public override string ToString()
        {
            return "C(" + C + ") H(" + H + ") N(" + N + ") O(" + O + ") S(" + S + ") P(" + P + ")";
        }

        private double[] ComputeEnvelope()
        {
            var length = 10 + (int)(Math.Max(Mass, 0) / 500);
            var distribution = new double[length];
            distribution[0] = 1;
            distribution = Convolve(distribution, Power(CarbonIsotopes, C, length));
            distribution = Convolve(distribution, Power(HydrogenIsotopes, H, length));
            distribution = Convolve(distribution, Power(NitrogenIsotopes, N, length));
            distribution = Convolve(distribution, Power(OxygenIsotopes, O, length));
            distribution = Convolve(distribution, Power(SulfurIsotopes, S, length));
            var max = distribution.Max();
            var last = 0;
            for (var i = 0; i < length; i++)
            {
                distribution[i] /= max;
                if (distribution[i] >= 0.001) last = i;
            }
            return distribution.Take(last + 1).ToArray();
        }

        private static double[] Power(double[] isotopes, int count, int length)
        {
            var result = new double[length];
            result[0] = 1;
            var factor = new double[length];
            Array.Copy(isotopes, factor, isotopes.Length);
            for (var n = Math.Max(count, 0); n > 0; n >>= 1)
            {
                if ((n & 1) != 0) result = Convolve(result, factor);
                if (n > 1) factor = Convolve(factor, factor);
            }
            return result;
        }

        private static double[] Convolve(double[] a, double[] b)
        {
            var result = new double[a.Length];
            for (var i = 0; i < a.Length; i++)
            {
                if (a[i] == 0) continue;
                for (var j = 0; i + j < result.Length && j < b.Length; j++) result[i + j] += a[i] * b[j];
            }
            return result;
        }
    }
}
