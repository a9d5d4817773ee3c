// Stand-in for InformedProteomics (InformedProteomics.Backend.Data.Spectrometry), which no registry
// here serves: base ion types, neutral losses, ion types and ions, only the members that
// TopDownTrainer calls.
using System.Collections.Generic;
using System.Linq;
using InformedProteomics.Backend.Data.Biology;
using InformedProteomics.Backend.Data.Sequence;
using Comp = InformedProteomics.Backend.Data.Composition.Composition;

namespace InformedProteomics.Backend.Data.Spectrometry
{
    public class BaseIonType
    {
        private static readonly Comp Hydrogen = new Comp(0, 1, 0, 0, 0);
        public static readonly BaseIonType A = new BaseIonType("a", true, new Comp(-1, 0, 0, -1, 0));
        public static readonly BaseIonType Ar = new BaseIonType("a.", true, A.OffsetComposition + Hydrogen);
        public static readonly BaseIonType B = new BaseIonType("b", true, Comp.Zero);
        public static readonly BaseIonType C = new BaseIonType("c", true, Comp.NH3);
        public static readonly BaseIonType D = new BaseIonType("d", true, new Comp(2, 5, 1, 0, 0), true);
        public static readonly BaseIonType V = new BaseIonType("v", false, new Comp(2, 3, 1, 2, 0), true);
        public static readonly BaseIonType W = new BaseIonType("w", false, new Comp(3, 4, 0, 2, 0), true);
        public static readonly BaseIonType X = new BaseIonType("x", false, new Comp(1, 0, 0, 2, 0));
        public static readonly BaseIonType Xr = new BaseIonType("x.", false, X.OffsetComposition + Hydrogen);
        public static readonly BaseIonType Y = new BaseIonType("y", false, Comp.H2O);
        public static readonly BaseIonType YM1 = new BaseIonType("y-1", false, Comp.H2O - Hydrogen);
        public static readonly BaseIonType Z = new BaseIonType("z", false, Comp.H2O - new Comp(0, 2, 1, 0, 0));
        public static readonly BaseIonType Zr = new BaseIonType("z.", false, Z.OffsetComposition + Hydrogen);

        private BaseIonType(string symbol, bool isPrefix, Comp offsetComposition, bool lessTerminalResidue = false)
        {
            Symbol = symbol;
            IsPrefix = isPrefix;
            OffsetComposition = offsetComposition;
            LessTerminalResidue = lessTerminalResidue;
        }

        public string Symbol { get; }
        public bool IsPrefix { get; }
        public Comp OffsetComposition { get; }

        // Satellite ions (d, v, w) lose the side chain of the fragment's terminal residue.
        internal bool LessTerminalResidue { get; }
    }

    public class NeutralLoss
    {
        public static readonly NeutralLoss NoLoss = new NeutralLoss("", Comp.Zero);
        public static readonly NeutralLoss H2O = new NeutralLoss("-H2O", Comp.H2O);
        public static readonly NeutralLoss NH3 = new NeutralLoss("-NH3", Comp.NH3);

        private NeutralLoss(string name, Comp composition)
        {
            Name = name;
            Composition = composition;
        }

        public static List<NeutralLoss> CommonNeutralLosses => new List<NeutralLoss> { NoLoss, H2O, NH3 };

        public string Name { get; }
        public Comp Composition { get; }
    }

    public class IonType
    {
        public IonType(BaseIonType baseIonType, NeutralLoss neutralLoss, int charge)
        {
            BaseIonType = baseIonType;
            NeutralLoss = neutralLoss;
            Charge = charge;
            OffsetComposition = baseIonType.OffsetComposition - neutralLoss.Composition;
            Name = baseIonType.Symbol + (charge == 1 ? "" : charge + "+") + neutralLoss.Name;
        }

        public BaseIonType BaseIonType { get; }
        public NeutralLoss NeutralLoss { get; }
        public int Charge { get; }
        public Comp OffsetComposition { get; }
        public string Name { get; }

        /// <summary>The ions of a fragment whose residues add up to cutComposition.</summary>
        public IEnumerable<Ion> GetPossibleIons(Comp cutComposition, AminoAcid terminalResidue)
        {
            var composition = cutComposition + OffsetComposition;
            if (BaseIonType.LessTerminalResidue)
            {
                if (terminalResidue == null) yield break;
                composition -= terminalResidue.Composition;
            }
            yield return new Ion(composition, Charge);
        }

        public override bool Equals(object obj)
        {
            return obj is IonType other && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class IonTypeFactory
    {
        private readonly List<IonType> ionTypes;

        public IonTypeFactory(IEnumerable<BaseIonType> baseIonTypes, IEnumerable<NeutralLoss> neutralLosses, int maxCharge = 1, bool isDeconvoluted = false)
        {
            ionTypes = (from charge in Enumerable.Range(1, maxCharge)
                        from baseIonType in baseIonTypes
                        from neutralLoss in neutralLosses
                        select new IonType(baseIonType, neutralLoss, charge)).ToList();
        }

        public IEnumerable<IonType> GetAllKnownIonTypes()
        {
            return ionTypes;
        }

        public static IEnumerable<IonType> GetIonTypesFromDecharged(IEnumerable<IonType> dechargedIonTypes)
        {
            return dechargedIonTypes.Select(ionType => new IonType(ionType.BaseIonType, ionType.NeutralLoss, 1)).ToList();
        }
    }
}

namespace InformedProteomics.Backend.Data.Biology
{
    public class Ion
    {
        public const double ProtonMass = 1.007276;
        public const double C13MinusC12 = 1.003355;

        public Ion(Comp composition, int charge)
        {
            Composition = composition;
            Charge = charge;
        }

        public Comp Composition { get; }
        public int Charge { get; }

        public double GetIsotopeMz(int isotopeIndex)
        {
            return (Composition.Mass + isotopeIndex * C13MinusC12 + Charge * ProtonMass) / Charge;
        }
    }
}
