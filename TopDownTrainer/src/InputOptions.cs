using InformedProteomics.Backend.Data.Spectrometry;
using System.Collections.Generic;

namespace TopDownTrainer
{
    /// <summary>
    /// This class contains all the options from the user for generating training data.
    /// </summary>
    public class InputOptions
    {
        /// <summary>
        /// Directory containing the raw data file
        /// </summary>
        public string DirectoryPath { get; set; }

        /// <summary>
        /// File path for the output
        /// </summary>
        public string OutputPath { get; set; }

        /// <summary>
        /// Selection of possible base ion types
        /// </summary>
        public List<BaseIonType> BaseIons { get; set; }

        /// <summary>
        /// Selection of possible neutral losses
        /// </summary>
        public List<NeutralLoss> NeutralLosses { get; set; }

        /// <summary>
        /// Tolerance (in PPM) for match fragment ions to peaks
        /// </summary>
        public int Tol { get; set; }

        /// <summary>
        /// Minimum proportion of matched peaks the scorer should receive, to use that fragment ion in the distribution
        /// </summary>
        public double MinScore { get; set; }

        /// <summary>
        /// Proportion cutoff for printing "Max Size Ion Sets"
        /// </summary>
        public double FoundThreshold { get; set; }

        /// <summary>
        /// When searching through combinations of ion types for different scenarios, this is the mutation limit
        /// </summary>
        public int NumberMutations { get; set; }

        /// <summary>
        /// Defaults: 13 base ion types, the common neutral losses, 10 ppm tolerance, a 0.7 minimum
        /// score and 5 mutations.
        /// </summary>
        public InputOptions()
        {
            DirectoryPath = "";
            OutputPath = "";
            BaseIons = new List<BaseIonType> {
                BaseIonType.A, BaseIonType.Ar, BaseIonType.B, BaseIonType.C, BaseIonType.D, BaseIonType.V,
                BaseIonType.W, BaseIonType.X, BaseIonType.Xr, BaseIonType.Y, BaseIonType.YM1, BaseIonType.Z, BaseIonType.Zr
                };
            NeutralLosses = NeutralLoss.CommonNeutralLosses;
            Tol = 10;
            MinScore = .7;
            // A negative value means the found threshold is derived later rather than fixed.
            FoundThreshold = -1;
            NumberMutations = 5;
        }

        /// <summary>
        /// Base ions are not a parameter here, so they keep the default list set by this().
        /// </summary>
        public InputOptions(string directoryPath, string outPath, List<NeutralLoss> neutralLosses, int tol, double minScore,
                            double foundThreshold, int numMut ) : this()
        {
            DirectoryPath = directoryPath; OutputPath = outPath; NeutralLosses = neutralLosses;
            Tol = tol; MinScore = minScore; FoundThreshold = foundThreshold; NumberMutations = numMut; 
        }
    }
}
