using System;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.MassSpecData;
using TopDownTrainer;

namespace TopDownTrainer.Example
{
    /// <summary>
    /// Does the search engine's part: scores each cleavage of a sequence in one scan with the trained
    /// model in TrainingFiles/HCD_TopDown.csv beside this program.
    /// Usage: TopDownTrainer.Example.exe [mzML file] [scan] [sequence]
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var run = PbfLcMsRun.GetLcMsRun(args[0]);
            var factory = new CompositionScorerFactory(run, true);
            var scorer = factory.GetScorer(Convert.ToInt32(args[1]), 0.0, 0);
            if (scorer == null)
            {
                Console.WriteLine("Scan " + args[1] + " is not a product spectrum of " + args[0]);
                return;
            }
            var sequence = new Sequence(args[2], AminoAcidSet.GetStandardAminoAcidSet());
            for (var cleavage = 1; cleavage < sequence.Count; cleavage++)
            {
                var score = scorer.GetFragmentScore(sequence.GetComposition(0, cleavage), sequence.GetComposition(cleavage, sequence.Count));
                Console.WriteLine(args[2].Substring(0, cleavage) + "|" + args[2].Substring(cleavage) + "," + score);
            }
        }
    }
}
