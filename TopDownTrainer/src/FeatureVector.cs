using System;
using System.Collections.Generic;
using System.Linq;
using InformedProteomics.Backend.Data.Biology;
using InformedProteomics.Backend.Data.Composition;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.Data.Spectrometry;

namespace TopDownTrainer
{
    /// <summary>
    /// Contains the collection of features for a spectrum/sequence pair. Can get specific features as needed.
    /// </summary>
    public class FeatureVector
    {
        /// <summary>
        /// Spectrum tested for features.
        /// </summary>
        public Spectrum Spec { get; private set; }

        /// <summary>
        /// Sequence tested for features. (Protein)
        /// </summary>
        public Sequence Seq { get; private set; }

        public Composition Comp { get; private set; }
        /// <summary>
        /// N-terminal residue of target. Only used for calculating composition features.
        /// </summary>
        public AminoAcid NTerminalResidue { get; private set; }

        /// <summary>
        /// C-terminal residue of target. Only used for calculating composition features.
        /// </summary>
        public AminoAcid CTerminalResidue { get; private set; }

        /// <summary>
        /// Target charge.
        /// </summary>
        public int Charge { get; private set; }

        /// <summary>
        /// Type of ion being scored.
        /// </summary>
        public IonType IonTypeFeature { get; private set; }

        /// <summary>
        /// Error allowed when comparing target masses to spectrum peaks.
        /// </summary>
        public Tolerance Tol { get; private set; }

        /// <summary>
        /// Threshold to use in Pearson and cosine scoring.
        /// </summary>
        public double RelativeIntensityThreshold { get; private set; }

        /// <summary>
        /// True if target spectrum and sequence are known to match.
        /// </summary>
        public bool IsTarget { get; private set; }

        /// <summary>
        /// Highest intensity peak in spectrum. Initialized when constructing this vector.
        /// </summary>
        public double MaxIntensity { get; private set; }

        /// <summary>
        /// Highest intensity peak in spectrum corresponding to a target's theoretical peaks.
        /// </summary>
        public double NormalizedIntensity { get; private set; }

        /// <summary>
        /// The cross-correlation sum calculated per the given ions, when this feature was constructed.
        /// </summary>
        public double SumPearsonCorr { get; private set; }

        /// <summary>
        /// Sum of mass errors(in ppm) calculated per the given ions, when this feature was constructed.
        /// </summary>
        public double SumMassError { get; private set; }

        /// <summary>
        /// Sum of cosine of angle between actual spectrum and target spectrum, per given ions.
        /// </summary>
        public double SumPeakCosine { get; private set; }

        /// <summary>
        /// Used for top down sequences.
        /// </summary>
        /// <param name="spec">Spectrum to compare to sequence.</param>
        /// <param name="seq">Target sequence.</param>
        /// <param name="isTarget">Defines spectrum/sequence match.</param>
        /// <param name="charge">Charge of target.</param>
        /// <param name="ionType">Type of ion being scored.</param>
        /// <param name="tol">Error allowed per peak matching.</param>
        /// <param name="relativeIntensityThreshold">Threshold for Pearson, Cosine comparison.</param>
        public FeatureVector(Spectrum spec, Sequence seq, int charge, IonType ionType, bool isTarget = true, Tolerance tol = null, double relativeIntensityThreshold = 0.10)
        {
            // When no tolerance is given, a default of Tolerance(10.0) is used.
            tol = tol ?? new Tolerance(10.0);

            Spec = spec;
            Seq = seq;
            Charge = charge;
            IonTypeFeature = ionType;
            Tol = tol;
            RelativeIntensityThreshold = relativeIntensityThreshold;
            IsTarget = isTarget;

            // MaxIntensity must be set before the ion updates run, because it is the divisor in
            // UpdateNormalizedIntensity.
            SetMaxIntensity();
            NormalizedIntensity = 0.0;
            SumPearsonCorr = 0.0;
            SumMassError = 0.0;
            SumPeakCosine = 0.0;
            // Initialization runs last because it uses every field assigned above.
            ProteinInit();
        }

        /// <summary>
        /// Used for bottom up compositions.
        /// </summary>
        /// <param name="spec">Spectrum to compare to composition.</param>
        /// <param name="composition">Target composition.</param>
        /// <param name="ionType">Type of ion being scored.</param>
        /// <param name="charge">Charge of target.</param>
        /// <param name="tol">Error allowed in spectrum matching.</param>
        /// <param name="relativeIntensityThreshold">Threshold for Pearson, Cosine comparison.</param>
        public FeatureVector(Spectrum spec, Composition composition, IonType ionType, AminoAcid nTerminalResidue,
            AminoAcid cTerminalResidue, int charge = 10, Tolerance tol = null, double relativeIntensityThreshold = 0.10)
        {
            tol = tol ?? new Tolerance(10.0);

            Spec = spec;
            Comp = composition;
            IonTypeFeature = ionType;
            NTerminalResidue = nTerminalResidue;
            CTerminalResidue = cTerminalResidue;
            Charge = charge;
            Tol = tol;
            RelativeIntensityThreshold = relativeIntensityThreshold;

            SetMaxIntensity();
            NormalizedIntensity = 0;
            SumPearsonCorr = 0;
            SumMassError = 0;
            SumPeakCosine = 0;
            // Seq is left null on this path; only Comp and the terminal residues are used.
            CompositionInit();
        }

        /// <summary>
        /// Obtains the maximum intensity peak in the spectrum.
        /// </summary>
        private void SetMaxIntensity()
        {
            // An empty spectrum gives 0, which makes the intensity update a no-op instead of
            // dividing by zero.
            MaxIntensity = Spec.Peaks.Length == 0 ? 0.0 : Spec.Peaks.Max(p => p.Intensity);
        }

        /// <summary>
        /// Normalizes the passed intensity to the base peak.
        /// </summary>
        /// <param name="highestIsotopeIntensity">Intensity to normalize with.</param>
        private void UpdateNormalizedIntensity(double highestIsotopeIntensity)
        {
            if (MaxIntensity == 0.0) return;

            var ratioToMaxIntensity = highestIsotopeIntensity/MaxIntensity;
            // Keeps the largest ratio seen across all calls, so it stays in the range 0 to 1
            // relative to the base peak.
            NormalizedIntensity = NormalizedIntensity < ratioToMaxIntensity ? ratioToMaxIntensity : NormalizedIntensity;
        }

        /// <summary>
        /// Call to integrate the Pearson cross-correlation calculations from the most recent update.
        /// </summary>
        /// <param name="ions">Theoretical ions to base calculation from.</param>
        private void UpdatePearsonCorr(List<Ion> ions)
        {
            var pearsonCorr = 0.0;
            foreach (var ion in ions)
            {
                pearsonCorr += Spec.GetCorrScore(ion, Tol, RelativeIntensityThreshold);
            }

            SumPearsonCorr += pearsonCorr;
        }

        /// <summary>
        /// Call to incorporate the most recently computed mass error into the aggregate feature.
        /// </summary>
        /// <param name="massError">The compute mass error.</param>
        private void UpdateMassError(double massError)
        {
            SumMassError += massError;
        }

        /// <summary>
        /// Call to integrate the cosine calculation, between a theoretical target and the generated spectrum.
        /// </summary>
        /// <param name="ions">Ions used to compute cosine. Theoretical peaks.</param>
        public void UpdatePeakCosine(List<Ion> ions)
        {
            var peakCosine = 0.0;
            foreach (var ion in ions)
            {
                peakCosine += Spec.GetConsineScore(ion, Tol, RelativeIntensityThreshold);
            }

            SumPeakCosine += peakCosine;
        }

        /// <summary>
        /// Converts a Peak[] to a double[].
        /// </summary>
        public double[] GetIntensities(Peak[] peaks)
        {
            // A null array gives an empty result, and a null entry becomes 0 so that indices stay
            // aligned.
            if (peaks == null) return new double[0];

            var doublePeak = new double[peaks.Length];
            for (int i = 0; i < peaks.Length; i++)
            {
                if (peaks[i] == null)
                {
                    doublePeak[i] = 0.0;
                    continue;
                }
                doublePeak[i] = peaks[i].Intensity;
            }

            return doublePeak;
        }

        /// <summary>
        /// Computes the distance vector between two double vectors. ie. (1,3)-(0,0) = (1,3). Euclidean distance.
        /// </summary>
        /// <param name="theoPeaks">Theoretical peak intensities</param>
        /// <param name="obsPeaks">Actually observed peak intensities</param>
        public double PeakDist(double[] theoPeaks, double[] obsPeaks)
        {
            var peakDiffSum = 0.0;
            // Both vectors must have the same length; otherwise an InvalidConstraintException is
            // thrown.
            if (theoPeaks.Length != obsPeaks.Length)
                throw new System.Data.InvalidConstraintException();

            for (int i = 0; i < theoPeaks.Length; i++)
            {
                // Sum of squared differences; for example, (3,4) against (0,0) gives sqrt(25) = 5.
                peakDiffSum += (theoPeaks[i] - obsPeaks[i]) * (theoPeaks[i] - obsPeaks[i]);
            }

            return Math.Sqrt(peakDiffSum);
        }
        
        /// <summary>
        /// Updates to compositionally seeded features.
        /// </summary>
        /// <param name="ionList">Theoretical peaks to evaluate.</param>
        private void UpdateCompositionFeatures(List<Ion> ionList)
        {
            var maxPeakIntensity = 0.0;
            var massError = 0.0;
            // update normalized intensity, mass error
            foreach (var ion in ionList)
            {
                // Each ion contributes a mass error term whether or not it is found; an ion that
                // is not found is charged the full tolerance.
                var bestPeaks = Spec.GetAllIsotopePeaks(ion, Tol, RelativeIntensityThreshold);
                if (bestPeaks != null)
                {
                    //get the highest peak
                    var highestIsotopePeakIntensity = 0.0;
                    for (int i = 0; i < bestPeaks.Length; i++)
                    {
                        if (bestPeaks[i] != null && highestIsotopePeakIntensity < bestPeaks[i].Intensity)
                        {
                            highestIsotopePeakIntensity = bestPeaks[i].Intensity;
                        }
                    }
                    //check if this peak is the highest peak of all ions so far
                    if (maxPeakIntensity < highestIsotopePeakIntensity)
                    {
                        maxPeakIntensity = highestIsotopePeakIntensity;
                    }
                    var monoIndex = ion.Composition.GetMostAbundantIsotopeZeroBasedIndex();
                    var expectedIonMass = ion.GetIsotopeMz(monoIndex);
                    // The error is measured at the most abundant isotope, using the same index
                    // into the isotope peak array.
                    var packedPeak = bestPeaks[monoIndex];

                    if (packedPeak != null)
                    {
                        // The error is expressed in ppm: at 1000 m/z, an offset of 0.01 gives 10
                        // ppm.
                        massError += Math.Abs((expectedIonMass - packedPeak.Mz)/expectedIonMass)*1000000;
                    }
                    else
                    {
                        massError += Tol.GetValue();
                    }
                }
                else
                {
                    massError += Tol.GetValue();
                }

            }

            // Takes the strongest isotope peak across all ions in this list.
            UpdateNormalizedIntensity(maxPeakIntensity);
            UpdatePearsonCorr(ionList);
            UpdateMassError(massError);
            UpdatePeakCosine(ionList);
        }

        /// <summary>
        /// Gets all ion lists for bottom up.
        /// </summary>
        private void CompositionInit()
        {
            // The terminal residue used is the N-terminal one for prefix ions and the C-terminal
            // one for suffix ions.
            var ionList = AbstractIonSequence.GetIonListForComposition(Comp,
                IonTypeFeature.BaseIonType.IsPrefix ? NTerminalResidue : CTerminalResidue, IonTypeFeature.BaseIonType, IonTypeFeature.NeutralLoss, Charge);
            UpdateCompositionFeatures(ionList);
        }

        /// <summary>
        /// Gets all ion lists for top down.
        /// </summary>
        private void ProteinInit()
        {
            // Every cleavage ion list is accumulated into the same sums, so these features grow
            // with sequence length.
            var allPeaks = AbstractIonSequence.GetCleavageIonLists(Seq, IonTypeFeature, Charge);

            foreach (var ionList in allPeaks)
            {
                UpdateCompositionFeatures(ionList);
            }
        }

        /// <summary>
        /// String representation of feature vector.
        /// </summary>
        public string GetFeaturesString()
        {
            return NormalizedIntensity + "," + SumPearsonCorr + "," + SumMassError + "," + SumPeakCosine;
        }

        /// <summary>
        /// Number of features gathered per ion type.
        /// </summary>
        public static int NumFeatures()
        {
            // This must stay in step with GetFeatures, GetFeaturesString and GetFeatureHeaders.
            return 4;
        }

        /// <summary>
        /// Actual feature vector.
        /// </summary>
        public double[] GetFeatures()
        {
            var features = new double[NumFeatures()];
            features[0] = NormalizedIntensity;
            features[1] = SumPearsonCorr;
            features[2] = SumMassError;
            features[3] = SumPeakCosine;
            return features;
        }

        /// <summary>
        /// Get the names of the features per ion type.
        /// </summary>
        public static string GetFeatureHeaders(List<IonType> ionTypes)
        {
            // The header string keeps a trailing comma.
            var result = "";
            foreach (var ionType in ionTypes)
            {
                result += "Normalized Intensity For " + ionType.Name + ",";
                result += "Sum of Pearson Scores For " + ionType.Name + ",";
                result += "Sum of Mass Errors For " + ionType.Name + ",";
                result += "Sum of Peak Cosines For " + ionType.Name + ",";
            }

            return result;
        }
    }
}
