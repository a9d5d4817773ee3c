using System.Collections.Generic;
using InformedProteomics.Backend.Data.Biology;
using InformedProteomics.Backend.Data.Composition;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.Data.Spectrometry;

namespace TopDownTrainer
{
    /// <summary>
    /// Scores fragments.
    /// </summary>
    public class CompositionScorer : IScorer
    {
        private LearningModel Model { get; set; }
        private List<IonType> IonTypes { get; set; }
        private Spectrum FilteredSpectrum { get; set; }
        private int Charge { get; set; }

        /// <summary>
        /// The spectrum is filtered once here and reused for every fragment scored.
        /// </summary>
        public CompositionScorer(LearningModel model, List<IonType> ionTypes, Spectrum spectrum,
            PrecursorPeaks precursorPeaks, double precursorMass, int charge)
        {
            Model = model;
            IonTypes = ionTypes;

            //Does not include isolation window error tolerance. Currently filtering is finnicky either way.
            FilteredSpectrum = precursorPeaks.CheckThreshold(spectrum, precursorMass, charge);
            Charge = charge;
        }

        /// <summary>
        /// Computes the assigned score for an ion's composition.
        /// </summary>
        /// <param name="prefixComposition">The composition of all amino acids in the N-terminal fragment.</param>
        /// <param name="suffixComposition">The composition of all amino acids in the C-terminal fragment.</param>
        public double GetFragmentScore(Composition prefixComposition, Composition suffixComposition,
            AminoAcid prefixTerminalResidue = null, AminoAcid suffixTerminalResidue = null)
        {
            //Create input feature vector - difference between theoretical and actual peak.
            var featureArray = new double[IonTypes.Count * FeatureVector.NumFeatures()];
            for (int i = 0; i < IonTypes.Count; i++)
            {
                var ionType = IonTypes[i];
                Composition composition;

                if (ionType.BaseIonType.IsPrefix)
                    composition = prefixComposition;
                else
                    composition = suffixComposition;

                var fv = new FeatureVector(FilteredSpectrum, composition, ionType, prefixTerminalResidue,
                    suffixTerminalResidue, Charge);
                var compFeatures = fv.GetFeatures();
                for (int j = 0; j < compFeatures.Length; j++)
                {
                    // For example, with 4 features, ion type 2 and feature 1 go to index 9.
                    int index = i * FeatureVector.NumFeatures() + j;
                    featureArray[index] = compFeatures[j];
                } 
            }

            //Get score using weights.
            var score = Model.GetLinearCombination(featureArray);
            return score;
        }
    }
}
