// Stand-in for InformedProteomics (InformedProteomics.Backend.Data.Spectrometry), which no registry
// here serves: peaks, spectra, isotope peak matching, noise filtering, deconvolution and the search
// engine's scorer interfaces, only the members that TopDownTrainer calls.
using System;
using System.Collections.Generic;
using System.Linq;
using InformedProteomics.Backend.Data.Biology;
using InformedProteomics.Backend.Data.Sequence;
using Comp = InformedProteomics.Backend.Data.Composition.Composition;

namespace InformedProteomics.Backend.Data.Spectrometry
{
    public enum ActivationMethod { CID, ETD, HCD, ECD, PQD, UVPD, Unknown }

    public class Tolerance
    {
        private readonly double ppm;

        /// <summary>
        /// The value is always read as parts per million in this stub, whereas the library's
        /// Tolerance also takes a unit and can hold an absolute m/z width.
        /// </summary>
        public Tolerance(double ppm)
        {
            this.ppm = ppm;
        }

        public double GetValue()
        {
            return ppm;
        }

        internal double GetToleranceAt(double mz)
        {
            return mz * ppm * 1e-6;
        }
    }

    public class Peak
    {
        public Peak(double mz, double intensity)
        {
            Mz = mz;
            Intensity = intensity;
        }

        public double Mz { get; }
        public double Intensity { get; }
    }

    public class Spectrum
    {
        public Spectrum(ICollection<Peak> peaks, int scanNum)
        {
            Peaks = peaks.OrderBy(p => p.Mz).ToArray();
            ScanNum = scanNum;
        }

        public Peak[] Peaks { get; private set; }
        public int ScanNum { get; }

        /// <summary>The most intense peak within the tolerance of mz, or null.</summary>
        public Peak FindPeak(double mz, Tolerance tolerance)
        {
            var window = tolerance.GetToleranceAt(mz);
            return GetPeakListWithin(mz - window, mz + window).OrderByDescending(p => p.Intensity).FirstOrDefault();
        }

        public List<Peak> GetPeakListWithin(double minMz, double maxMz)
        {
            var peaks = new List<Peak>();
            for (var i = LowerBound(minMz); i < Peaks.Length && Peaks[i].Mz <= maxMz; i++) peaks.Add(Peaks[i]);
            return peaks;
        }

        /// <summary>
        /// The peak of each isotope of the ion, null where none is found or the isotope is below the
        /// threshold relative to the most abundant one; null as a whole when the most abundant
        /// isotope has no peak.
        /// </summary>
        public Peak[] GetAllIsotopePeaks(Ion ion, Tolerance tolerance, double relativeIntensityThreshold = 0.1)
        {
            var envelope = ion.Composition.GetIsotopomerEnvelope();
            var peaks = new Peak[envelope.Length];
            for (var i = 0; i < envelope.Length; i++)
            {
                if (envelope[i] >= relativeIntensityThreshold) peaks[i] = FindPeak(ion.GetIsotopeMz(i), tolerance);
            }
            return peaks[ion.Composition.GetMostAbundantIsotopeZeroBasedIndex()] == null ? null : peaks;
        }

        public double GetCorrScore(Ion ion, Tolerance tolerance, double relativeIntensityThreshold = 0.1)
        {
            double[] theoretical, observed;
            return GetIntensities(ion, tolerance, relativeIntensityThreshold, out theoretical, out observed) ? Pearson(theoretical, observed) : 0;
        }

        public double GetConsineScore(Ion ion, Tolerance tolerance, double relativeIntensityThreshold = 0.1)
        {
            double[] theoretical, observed;
            if (!GetIntensities(ion, tolerance, relativeIntensityThreshold, out theoretical, out observed)) return 0;
            var norms = Math.Sqrt(theoretical.Sum(t => t * t) * observed.Sum(o => o * o));
            return norms == 0 ? 0 : theoretical.Zip(observed, (t, o) => t * o).Sum() / norms;
        }

        /// <summary>Drops the peaks below the noise level: the top of the most populated bin of a histogram of the log intensities.</summary>
        public void FilterNosieByIntensityHistogram()
        {
            if (Peaks.Length == 0) return;
            var logs = Peaks.Select(p => Math.Log(p.Intensity)).ToArray();
            var min = logs.Min();
            var width = (logs.Max() - min) / 20;
            if (width <= 0) return;
            var counts = new int[20];
            foreach (var log in logs) counts[Math.Min((int)((log - min) / width), 19)]++;
            var noise = Math.Exp(min + (Array.IndexOf(counts, counts.Max()) + 1) * width);
            Peaks = Peaks.Where(p => p.Intensity >= noise).ToArray();
        }

        internal static double Pearson(double[] x, double[] y)
        {
            if (x.Length < 2) return 0;
            double meanX = x.Average(), meanY = y.Average(), sxy = 0, sxx = 0, syy = 0;
            for (var i = 0; i < x.Length; i++)
            {
                sxy += (x[i] - meanX) * (y[i] - meanY);
                sxx += (x[i] - meanX) * (x[i] - meanX);
                syy += (y[i] - meanY) * (y[i] - meanY);
            }
            return sxx == 0 || syy == 0 ? 0 : sxy / Math.Sqrt(sxx * syy);
        }

        private bool GetIntensities(Ion ion, Tolerance tolerance, double relativeIntensityThreshold, out double[] theoretical, out double[] observed)
        {
            var envelope = ion.Composition.GetIsotopomerEnvelope();
            var peaks = GetAllIsotopePeaks(ion, tolerance, relativeIntensityThreshold);
            var kept = Enumerable.Range(0, envelope.Length).Where(i => envelope[i] >= relativeIntensityThreshold).ToArray();
            theoretical = kept.Select(i => envelope[i]).ToArray();
            observed = kept.Select(i => peaks?[i]?.Intensity ?? 0).ToArray();
            return peaks != null;
        }

        private int LowerBound(double mz)
        {
            int low = 0, high = Peaks.Length;
            while (low < high)
            {
                var mid = (low + high) / 2;
                if (Peaks[mid].Mz < mz) low = mid + 1;
                else high = mid;
            }
            return low;
        }
    }

    /// <summary>A spectrum whose peaks' Mz holds neutral monoisotopic masses.</summary>
    public class DeconvolutedSpectrum : Spectrum
    {
        public DeconvolutedSpectrum(ICollection<Peak> peaks, int scanNum) : base(peaks, scanNum)
        {
        }
    }

    public class IsolationWindow
    {
        public double? MonoisotopicMass { get; set; }
        public int? Charge { get; set; }
    }

    public class ProductSpectrum : Spectrum
    {
        public ProductSpectrum(ICollection<Peak> peaks, int scanNum) : base(peaks, scanNum)
        {
        }

        public ActivationMethod ActivationMethod { get; set; }
        public IsolationWindow IsolationWindow { get; set; }
    }

    public static class Deconvoluter
    {
        // Averagine: the average residue's elements per 111.1254 Da.
        private static Comp Averagine(double mass)
        {
            var units = mass / 111.1254;
            return new Comp((int)Math.Round(4.9384 * units), (int)Math.Round(7.7583 * units), (int)Math.Round(1.3577 * units),
                (int)Math.Round(1.4773 * units), (int)Math.Round(0.0417 * units));
        }

        /// <summary>
        /// From the most intense peak down, finds the charge and monoisotopic offset whose isotope
        /// series best fits an averagine envelope (Pearson, at least corrScoreThreshold) and keeps it
        /// as a neutral monoisotopic mass with the series' summed intensity; each peak serves one
        /// envelope, and masses within the tolerance are combined.
        /// </summary>
        public static DeconvolutedSpectrum GetCombinedDeconvolutedSpectrum(Spectrum spectrum, int minCharge, int maxCharge,
            int isotopeOffsetTolerance, Tolerance tolerance, double corrScoreThreshold)
        {
            var used = new HashSet<Peak>();
            var masses = new List<Peak>();
            foreach (var peak in spectrum.Peaks.OrderByDescending(p => p.Intensity))
            {
                if (used.Contains(peak)) continue;
                var bestScore = corrScoreThreshold;
                List<Peak> bestSeries = null;
                var bestMass = 0.0;
                for (var charge = minCharge; charge <= maxCharge; charge++)
                {
                    for (var offset = 0; offset <= isotopeOffsetTolerance; offset++)
                    {
                        var monoMz = peak.Mz - offset * Ion.C13MinusC12 / charge;
                        var mass = (monoMz - Ion.ProtonMass) * charge;
                        if (mass <= 0) continue;
                        var envelope = Averagine(mass).GetIsotopomerEnvelope();
                        var series = envelope.Select((e, i) => spectrum.FindPeak(monoMz + i * Ion.C13MinusC12 / charge, tolerance))
                            .Select(p => p == null || used.Contains(p) ? null : p).ToList();
                        if (!series.Contains(peak)) continue;
                        var score = Spectrum.Pearson(envelope, series.Select(p => p?.Intensity ?? 0).ToArray());
                        if (score < bestScore || (score == bestScore && bestSeries != null)) continue;
                        bestScore = score;
                        bestSeries = series;
                        bestMass = mass;
                    }
                }
                if (bestSeries == null) continue;
                var members = bestSeries.Where(p => p != null).ToList();
                used.UnionWith(members);
                masses.Add(new Peak(bestMass, members.Sum(p => p.Intensity)));
            }
            var combined = new List<Peak>();
            foreach (var mass in masses.OrderBy(p => p.Mz))
            {
                var last = combined.LastOrDefault();
                if (last != null && mass.Mz - last.Mz <= tolerance.GetToleranceAt(last.Mz))
                {
                    combined[combined.Count - 1] = new Peak(last.Intensity >= mass.Intensity ? last.Mz : mass.Mz, last.Intensity + mass.Intensity);
                }
                else combined.Add(mass);
            }
            return new DeconvolutedSpectrum(combined, spectrum.ScanNum);
        }
    }

    public interface IScorer
    {
        double GetFragmentScore(Comp prefixFragmentComposition, Comp suffixFragmentComposition,
            AminoAcid nTerminalResidue = null, AminoAcid cTerminalResidue = null);
    }

    public interface IFragmentScorerFactory
    {
        IScorer GetScorer(ProductSpectrum spectrum, double precursorMass, int precursorCharge);

        IScorer GetScorer(int scanNum, double precursorMass = 0.0, int precursorCharge = 0, ActivationMethod activationMethod = ActivationMethod.HCD);
    }
}
