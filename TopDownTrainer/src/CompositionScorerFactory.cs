using System;
using InformedProteomics.Backend.Data.Spectrometry;
using InformedProteomics.Backend.MassSpecData;

namespace TopDownTrainer
{
    /// <summary>
    /// Picks the trained model, ion types and precursor peaks for a spectrum, based on its
    /// precursor mass bin.
    /// </summary>
    public class CompositionScorerFactory : IFragmentScorerFactory
    {
        private readonly ILcMsRun lcmsRun;
        private readonly bool isTopDown;

        public CompositionScorerFactory(ILcMsRun lcmsRun, bool isTopDown)
        {
            this.lcmsRun = lcmsRun;
            this.isTopDown = isTopDown;
        }

        /// <summary>
        /// Returns a CompositionScorer
        /// </summary>
        public IScorer GetScorer(ProductSpectrum spectrum, double precursorMass, int precursorCharge)
        {
            var reader = TrainingFileReader.Create(spectrum.ActivationMethod, isTopDown);
            // An exact match uses that bin directly. Otherwise the insertion point is stepped back
            // to the bin whose lower bound is below the mass. Masses below the first bound are
            // clamped to bin 0.
            var binarySearchResult = reader.MassBins.BinarySearch(precursorMass);
            if (binarySearchResult < 0)
            {
                // Example: with bins [0, 10000, 20000] and a mass of 15000, the complement gives 2
                // and the step back gives bin 1.
                binarySearchResult = ~binarySearchResult;
                binarySearchResult = Math.Max(0, binarySearchResult - 1);
            }
            return new CompositionScorer(reader.Models[binarySearchResult], reader.IonTypes[binarySearchResult],
                spectrum, reader.PrePeaks[binarySearchResult], precursorMass, precursorCharge);
        }

        /// <summary>
        /// Returns a CompositionScorer according to the scan number
        /// </summary>
        /// <param name="scanNum">The scan number</param>
        /// <param name="precursorMass">The precursor mass</param>
        /// <param name="precursorCharge">The precursor charge</param>
        /// <param name="activationMethod">The activation method</param>
        public IScorer GetScorer(int scanNum, double precursorMass = 0.0, int precursorCharge = 0, ActivationMethod activationMethod = ActivationMethod.HCD)
        {
            // The activation method is not used here. The overload without it is called, and the
            // activation method is later read from the spectrum.
            return GetScorer(scanNum, precursorMass, precursorCharge);
        }

        /// <summary>
        /// Returns a CompositionScorer according to the scan number
        /// </summary>
        /// <param name="scanNum">The scan number</param>
        /// <param name="precursorMass">The precursor mass</param>
        /// <param name="precursorCharge">The precursor charge</param>
        public IScorer GetScorer(int scanNum, double precursorMass = 0.0, int precursorCharge = 0)
        {
            // Returns null when the scan is not a product spectrum.
            var origSpec = lcmsRun.GetSpectrum(scanNum, true) as ProductSpectrum;
            IScorer f = null;

            if (origSpec != null)
            {
                // A zero mass or zero charge means "take it from the isolation window". If the
                // window lacks them, the defaults are mass 0 and charge 1.
                if (precursorMass.Equals(0.0))
                {
                    precursorMass = origSpec.IsolationWindow.MonoisotopicMass ?? 0.0;
                }
                if (precursorCharge == 0)
                {
                    precursorCharge = origSpec.IsolationWindow.Charge ?? 1;
                }
                f = GetScorer(origSpec, precursorMass, precursorCharge);
            }
            return f;
        }
    }


}
