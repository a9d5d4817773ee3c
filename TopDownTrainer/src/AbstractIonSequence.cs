/*
 * Builds candidate fragment ions for a sequence at each cleavage point and checks them against a
 * spectrum. Constructors fix the ion-type set, the tolerance and the minimum correlation score
 * used by the instance methods. The static methods instead build a set for one base type and one
 * neutral loss through IonTypeFactory. Both routes compute the prefix or suffix composition and
 * pass it to GetIons, which keeps only ion types that match the base type, the loss and the charge
 * cap. FindIons and GetIntensityValue then score those ions against a spectrum, and subclasses
 * must still supply AddSequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InformedProteomics.Backend.Data.Spectrometry;
using InformedProteomics.Backend.Data.Biology;
using InformedProteomics.Backend.Data.Composition;
using InformedProteomics.Backend.Data.Sequence;

namespace TopDownTrainer
{
    public abstract class AbstractIonSequence : AbstractProteinManipulator
    {
        public IEnumerable<IonType> IonTypes { get; private set; }
        public Tolerance Tol { get; private set; }
        public double MinScore { get; private set; }

        protected AbstractIonSequence(IEnumerable<BaseIonType> baseIonTypes, IEnumerable<NeutralLoss> neutralLosses, Tolerance tol, double minScore)
        {
            // No charge argument is passed here, unlike GetIonTypes below, so the charge range is
            // whatever this factory overload produces.
            Init(new IonTypeFactory(baseIonTypes, neutralLosses).GetAllKnownIonTypes(), tol, minScore);
        }

        protected AbstractIonSequence(IEnumerable<IonType> dechargedIonTypes, Tolerance tol = null, double minScore = 0.7)
        {
            Init(IonTypeFactory.GetIonTypesFromDecharged(dechargedIonTypes), tol, minScore);
        }

        private void Init(IEnumerable<IonType> ionTypes, Tolerance tol, double minScore)
        {   
            IonTypes = ionTypes;
            // A null tolerance falls back to new Tolerance(10), the same default AddSequence uses.
            Tol = tol ?? new Tolerance(10);
            MinScore = minScore;
        }

        private static List<Ion> GetIons(Composition comp, AminoAcid terminalResidue, IEnumerable<IonType> ionTypes, 
            BaseIonType baseType, NeutralLoss neutralLoss, int charge)
        {
            // Fragment charge is capped one below the given charge but never below 1. For example,
            // charge 4 allows fragments up to charge 3, while charge 1 or 2 allows only charge 1.
            int maxCharge = Math.Max(charge - 1, 1);
            List<Ion> ionList = new List<Ion>();
            foreach (IonType ionType in ionTypes)
            {
                if (ionType.Charge > maxCharge || !ionType.BaseIonType.Equals(baseType) || !ionType.NeutralLoss.Equals(neutralLoss)) continue;
                IEnumerable<Ion> ions = ionType.GetPossibleIons(comp, terminalResidue);
                ionList.AddRange(ions);
            }
            return ionList;
        }
        private static List<Ion> GetCleavageIons(Sequence seq, IEnumerable<IonType> ionTypes, BaseIonType baseType, NeutralLoss neutralLoss, int charge, int clv)
        {
            // Prefix ions take residues [0, clv) and suffix ions take [clv, Count). With 10
            // residues and clv 4, a prefix ion covers residues 0–3 and a suffix ion covers
            // residues 4–9.
            Composition comp = baseType.IsPrefix ? seq.GetComposition(0, clv) : seq.GetComposition(clv, seq.Count);
            // The terminal residue is the one touching the cleavage, so clv must lie in 1..Count-1
            // for both indexes to be valid.
            AminoAcid terminalResidue = baseType.IsPrefix ? seq[clv - 1] : seq[clv];
            List<Ion> ionList = GetIons(comp, terminalResidue, ionTypes, baseType, neutralLoss, charge);
            return ionList;
        }

        public List<Ion> GetIonListAtCleavage(Sequence seq, BaseIonType baseType, NeutralLoss neutralLoss, int charge, int clv)
        {
           return GetCleavageIons(seq, IonTypes, baseType, neutralLoss, charge, clv);
        }
        
        private static IEnumerable<IonType> GetIonTypes(BaseIonType baseType, NeutralLoss neutralLoss, int charge)
        {
            List<BaseIonType> baseIonTypeList = new List<BaseIonType>();
            baseIonTypeList.Add(baseType);
            List<NeutralLoss> neutralLossList = new List<NeutralLoss> { neutralLoss };
            // The factory gets the full charge, but GetIons later caps it again at charge - 1.
            IonTypeFactory factory = new IonTypeFactory(baseIonTypeList, neutralLossList, charge);
            return factory.GetAllKnownIonTypes();
        }

        public static List<Ion> GetIonListAtCleavage_Static(Sequence seq, BaseIonType baseType, NeutralLoss neutralLoss, int charge, int clv)
        {
            IEnumerable<IonType> iterableIonTypes = GetIonTypes(baseType, neutralLoss, charge);
            return GetCleavageIons(seq, iterableIonTypes, baseType, neutralLoss, charge, clv);
        }

        public static List<Ion> GetIonListForComposition(Composition comp, AminoAcid terminalResidue, BaseIonType baseType, NeutralLoss neutralLoss, int maxCharge)
        {
            IEnumerable<IonType> iterableIonTypes = GetIonTypes(baseType, neutralLoss, maxCharge);
            // maxCharge passes through the same cap in GetIons, so a maxCharge of 3 yields ions up
            // to charge 2 only.
            return GetIons(comp, terminalResidue, iterableIonTypes, baseType, neutralLoss, maxCharge);
        }

        public int FindIons(List<Ion> ionList, Spectrum spectrum)
        {
            // A deconvoluted spectrum is matched by the mass of each ion's composition instead of
            // by correlation. The result is a 0/1 presence flag set on the first hit, not a count.
            if (spectrum is DeconvolutedSpectrum)
            {
                foreach(Ion ion in ionList)
                    if (spectrum.FindPeak(ion.Composition.Mass, Tol) != null)
                        return 1;
                return 0;
            }

            // Any one ion reaching MinScore is enough, and an empty list gives 0.
            foreach (Ion ion in ionList)
                if (spectrum.GetCorrScore(ion, Tol) >= MinScore)
                    return 1;

            return 0;
        }

        public static IEnumerable<List<Ion>> GetCleavageIonLists(Sequence seq, IonType ionType, int charge)
        {
            var prefix = ionType.BaseIonType.IsPrefix;
            // Only internal cleavages are visited, so n residues yield n - 1 lists, and a sequence
            // of 0 or 1 residues yields none. The lists are produced lazily as the caller
            // enumerates.
            for (int clv = 1; clv < seq.Count; clv++)
            {
                var comp = prefix ? seq.GetComposition(0, clv) : seq.GetComposition(clv, seq.Count);
                var aa = prefix ? seq[clv - 1] : seq[clv];

                var cleavageIons = GetIonListForComposition(comp, aa, ionType.BaseIonType, ionType.NeutralLoss, charge);
                yield return cleavageIons;
            }
        }

        public static double GetIntensityValue(IonType ionType, Sequence seq, int charge, Spectrum spectrum, Tolerance tolerance)
        {
            // Intensities are normalised by the spectrum's highest peak. An empty spectrum or a
            // zero maximum returns 0 before any ions are built.
            var maxIntensity = spectrum.Peaks.Length == 0 ? 0 : spectrum.Peaks.Max(p => p.Intensity);
            if (maxIntensity == 0) return 0;
            double totalIntensity = 0;
            var counter = 0;
            foreach (var cleavageIons in GetCleavageIonLists(seq, ionType, charge))
            {
                foreach (var ion in cleavageIons)
                {
                    var peaks = spectrum.GetAllIsotopePeaks(ion, tolerance);
                    if (peaks == null) continue;
                    // Every returned isotope slot is counted, null ones included, but only
                    // non-null peaks add intensity, so missing isotopes lower the average. For
                    // example, one peak at half the maximum plus one null slot gives 0.5 / 2 =
                    // 0.25.
                    counter += peaks.Length;
                    foreach (var p in peaks)
                        if (!Equals(p, null))
                            totalIntensity += p.Intensity / maxIntensity;
                }
            }

            return counter <= 0 ? 0 : totalIntensity / counter;
        }

    }
}
