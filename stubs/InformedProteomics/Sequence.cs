// Stand-in for InformedProteomics (InformedProteomics.Backend.Data.Sequence), which no registry
// here serves: amino acids, the standard residue set and sequences with their modifications, only
// the members that TopDownTrainer calls.
using System;
using System.Collections.Generic;
using System.Linq;
using InformedProteomics.Backend.Data.Composition;

namespace InformedProteomics.Backend.Data.Sequence
{
    public class AminoAcid
    {
        public AminoAcid(char residue, Composition.Composition composition)
        {
            Residue = residue;
            Composition = composition;
        }

        public char Residue { get; }
        public Composition.Composition Composition { get; }
        public double Mass => Composition.Mass;
    }

    public class AminoAcidSet
    {
        private static readonly AminoAcidSet Standard = new AminoAcidSet();
        private readonly Dictionary<char, AminoAcid> residues;

        /// <summary>
        /// The standard set here is a fixed table of unmodified residue compositions that cannot be
        /// changed. The library's AminoAcidSet also has constructors that take search
        /// modifications.
        /// </summary>
        public AminoAcidSet()
        {
            residues = new Dictionary<char, AminoAcid>
            {
                ['G'] = new AminoAcid('G', new Composition.Composition(2, 3, 1, 1, 0)),
                ['A'] = new AminoAcid('A', new Composition.Composition(3, 5, 1, 1, 0)),
                ['S'] = new AminoAcid('S', new Composition.Composition(3, 5, 1, 2, 0)),
                ['P'] = new AminoAcid('P', new Composition.Composition(5, 7, 1, 1, 0)),
                ['V'] = new AminoAcid('V', new Composition.Composition(5, 9, 1, 1, 0)),
                ['T'] = new AminoAcid('T', new Composition.Composition(4, 7, 1, 2, 0)),
                ['C'] = new AminoAcid('C', new Composition.Composition(3, 5, 1, 1, 1)),
                ['L'] = new AminoAcid('L', new Composition.Composition(6, 11, 1, 1, 0)),
                ['I'] = new AminoAcid('I', new Composition.Composition(6, 11, 1, 1, 0)),
                ['N'] = new AminoAcid('N', new Composition.Composition(4, 6, 2, 2, 0)),
                ['D'] = new AminoAcid('D', new Composition.Composition(4, 5, 1, 3, 0)),
                ['Q'] = new AminoAcid('Q', new Composition.Composition(5, 8, 2, 2, 0)),
                ['K'] = new AminoAcid('K', new Composition.Composition(6, 12, 2, 1, 0)),
                ['E'] = new AminoAcid('E', new Composition.Composition(5, 7, 1, 3, 0)),
                ['M'] = new AminoAcid('M', new Composition.Composition(5, 9, 1, 1, 1)),
                ['H'] = new AminoAcid('H', new Composition.Composition(6, 7, 3, 1, 0)),
                ['F'] = new AminoAcid('F', new Composition.Composition(9, 9, 1, 1, 0)),
                ['R'] = new AminoAcid('R', new Composition.Composition(6, 12, 4, 1, 0)),
                ['Y'] = new AminoAcid('Y', new Composition.Composition(9, 9, 1, 2, 0)),
                ['W'] = new AminoAcid('W', new Composition.Composition(11, 10, 2, 1, 0)),
            };
        }

        public static AminoAcidSet GetStandardAminoAcidSet()
        {
            return Standard;
        }

        public AminoAcid GetAminoAcid(char residue)
        {
            AminoAcid aminoAcid;
            if (!residues.TryGetValue(residue, out aminoAcid)) throw new ArgumentException("Unknown residue " + residue);
            return aminoAcid;
        }
    }

    public class Sequence : List<AminoAcid>
    {
        /// <summary>
        /// This stub knows only these seven modification names, and CreateSequence and
        /// ModifyResidue throw on any other name. The library resolves modification names through
        /// its own Modification class, which knows many more.
        /// </summary>
        private static readonly Dictionary<string, Composition.Composition> Modifications = new Dictionary<string, Composition.Composition>
        {
            ["Oxidation"] = new Composition.Composition(0, 0, 0, 1, 0),
            ["Carbamidomethyl"] = new Composition.Composition(2, 3, 1, 1, 0),
            ["Acetyl"] = new Composition.Composition(2, 2, 0, 1, 0),
            ["Phospho"] = new Composition.Composition(0, 1, 0, 3, 0, 1),
            ["Deamidated"] = new Composition.Composition(0, -1, -1, 1, 0),
            ["Methyl"] = new Composition.Composition(1, 2, 0, 0, 0),
            ["Dimethyl"] = new Composition.Composition(2, 4, 0, 0, 0),
        };

        public Sequence(IEnumerable<AminoAcid> aminoAcids) : base(aminoAcids)
        {
        }

        public Sequence(string sequence, AminoAcidSet aminoAcidSet) : base(sequence.Select(aminoAcidSet.GetAminoAcid))
        {
        }

        /// <summary>Sum of the residues, without water.</summary>
        public double Mass => Composition.Mass;

        public Composition.Composition Composition => GetComposition(0, Count);

        /// <summary>Composition of the residues from index from up to, not including, index to.</summary>
        public Composition.Composition GetComposition(int from, int to)
        {
            var composition = InformedProteomics.Backend.Data.Composition.Composition.Zero;
            for (var i = from; i < to; i++) composition += this[i].Composition;
            return composition;
        }

        /// <summary>
        /// modifications reads as "Oxidation 7,Carbamidomethyl 3": 1-based residue positions, 0 for
        /// the N-terminus; empty for none.
        /// </summary>
        public static Sequence CreateSequence(string sequence, string modifications, AminoAcidSet aminoAcidSet)
        {
            var aminoAcids = sequence.Select(aminoAcidSet.GetAminoAcid).ToList();
            foreach (var entry in (modifications ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Trim().Split(' ');
                var index = Math.Max(Convert.ToInt32(parts[1]) - 1, 0);
                aminoAcids[index] = ModifyResidue(aminoAcids[index], parts[0]);
            }
            return new Sequence(aminoAcids);
        }

        internal static AminoAcid ModifyResidue(AminoAcid aminoAcid, string modification)
        {
            Composition.Composition delta;
            if (!Modifications.TryGetValue(modification, out delta)) throw new ArgumentException("Unknown modification " + modification);
            return new AminoAcid(aminoAcid.Residue, aminoAcid.Composition + delta);
        }
    }
}
