// Stand-in for InformedProteomics (InformedProteomics.Backend.Utils and .Results), which no registry
// here serves: string shuffling and mutation for decoys, and turning an mzIdentML peptide into a
// Sequence, only the members that TopDownTrainer calls.
using System;
using System.Linq;
using InformedProteomics.Backend.Data.Sequence;
using PSI_Interface.IdentData;

namespace InformedProteomics.Backend.Utils
{
    public static class SimpleStringProcessing
    {
        private const string Residues = "ACDEFGHIKLMNPQRSTVWY";
        private static readonly Random Random = new Random();

        public static string Shuffle(string str)
        {
            lock (Random) return new string(str.OrderBy(c => Random.Next()).ToArray());
        }

        /// <summary>Puts random residues at numMutations random positions.</summary>
        public static string Mutate(string str, int numMutations)
        {
            var residues = str.ToCharArray();
            lock (Random)
            {
                for (var i = 0; i < numMutations && residues.Length > 0; i++) residues[Random.Next(residues.Length)] = Residues[Random.Next(Residues.Length)];
            }
            return new string(residues);
        }
    }
}

namespace InformedProteomics.Backend.Results
{
    public static class MzIdentMlExtensions
    {
        /// <summary>The peptide as a Sequence with its modifications in place (location 0 is the N-terminus).</summary>
        public static Sequence GetIpSequence(this SimpleMZIdentMLReader.PeptideRef peptide)
        {
            var aminoAcidSet = AminoAcidSet.GetStandardAminoAcidSet();
            var aminoAcids = peptide.Sequence.Select(aminoAcidSet.GetAminoAcid).ToList();
            foreach (var mod in peptide.Mods)
            {
                var index = Math.Min(Math.Max(mod.Key - 1, 0), aminoAcids.Count - 1);
                aminoAcids[index] = Sequence.ModifyResidue(aminoAcids[index], mod.Value);
            }
            return new Sequence(aminoAcids);
        }
    }
}
