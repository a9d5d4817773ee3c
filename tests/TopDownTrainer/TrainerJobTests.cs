/*
 * Drives the TopDownTrainer program end to end on folders from TestData and checks the bins and
 * files it writes. It also reads the training file back to score fragments and tests argument
 * errors, comparison plots, the SVM model and the per-scan ion and precursor statistics. A Lazy
 * top-down run is made once, and its data and output folders are shared by the first two tests.
 * The second test copies the training file into the TrainingFiles folder under the app base
 * directory, where TrainingFileReader.Create looks for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InformedProteomics.Backend.Data.Composition;
using InformedProteomics.Backend.Data.Spectrometry;
using InformedProteomics.Backend.MassSpecData;
using TopDownTrainer;
using Xunit;

namespace Tests.TopDownTrainer
{
	/// <summary>
	/// Tests in one xUnit collection don't run in parallel, which keeps the Program runs and the
	/// shared TrainingFiles copy from overlapping.
	/// </summary>
	[Collection("Trainer")]
	public class TrainerJobTests
	{
		private static readonly string[] BinFiles =
		{
			"Proportions.csv", "Feature_Array.csv", "Training_Output_Logit.csv", "Cross_Validation_Analysis_Logit.csv",
			"Probability_Histogram.png", "Cross_Validation_Histogram_Logit.png", "ROC_Curves.png", "Regularization_Error_Logit.png",
		};

		private static readonly string[] TopFiles = { "All_Proportions.csv", "Total_Output.csv", "Training_Output_File.csv", "Binned_Regularization_Error.png" };

		// One top-down training run, shared by the tests that read its output.
		private static readonly Lazy<Tuple<string, string>> Trained = new Lazy<Tuple<string, string>>(() => {
			var data = TestData.WriteTopDown();
			var output = TestData.NewFolder("Out");
			Program.Main(new[] { "-dir", data, "-out", output });
			return Tuple.Create(data, output);
		});

		[Fact]
		public void TrainsFromTopDownFolderThenReusesItsFeatures() {
			var data = Trained.Value.Item1;
			var output = Trained.Value.Item2;

			var bins = Directory.GetDirectories(output, "Bin_*");
			// Forty targets cut into ten bins of four, the lowest two merged: nine bins.
			Assert.Equal(9, bins.Length);
			foreach (var bin in bins) {
				Assert.All(BinFiles, file => Assert.True(File.Exists(Path.Combine(bin, file)), bin + " lacks " + file));
				Assert.Equal(3, Directory.GetFiles(Path.Combine(bin, "Comparison_Plots"), "*.png").Length);
			}
			Assert.All(TopFiles, file => Assert.True(File.Exists(Path.Combine(output, file)), file));
			// The header is a line of its own, as wide as every ion type's row.
			var allProportions = File.ReadAllLines(Path.Combine(output, "All_Proportions.csv"));
			Assert.Single(allProportions.Select(line => line.Split(',').Length).Distinct());

			// Only the model output is deleted before rerunning. It must be rebuilt while
			// Feature_Array.csv keeps its write time, which shows a second run reuses existing
			// features instead of extracting them again.
			var features = Path.Combine(bins[0], "Feature_Array.csv");
			var written = File.GetLastWriteTimeUtc(features);
			File.Delete(Path.Combine(bins[0], "Training_Output_Logit.csv"));
			Program.Main(new[] { "-dir", data, "-out", output });
			Assert.Equal(written, File.GetLastWriteTimeUtc(features));
			Assert.True(File.Exists(Path.Combine(bins[0], "Training_Output_Logit.csv")));
		}

		[Fact]
		public void ScoresFragmentsWithTheTrainedModel() {
			// TrainingFileReader.Create reads HCD_TopDown.csv from this folder, so the trained
			// output is copied there, replacing any earlier copy.
			var trainingFiles = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TrainingFiles");
			Directory.CreateDirectory(trainingFiles);
			var trainingFile = Path.Combine(trainingFiles, "HCD_TopDown.csv");
			File.Copy(Path.Combine(Trained.Value.Item2, "Training_Output_File.csv"), trainingFile, true);

			var reader = TrainingFileReader.Create(ActivationMethod.HCD, true);
			// The file holds one model per mass bin, in ascending mass order. Each logistic model
			// has one weight plus four per ion type, and each precursor table has 61 columns.
			Assert.Equal(9, reader.MassBins.Count);
			Assert.Equal(reader.MassBins.OrderBy(m => m), reader.MassBins);
			for (var bin = 0; bin < 9; bin++) {
				Assert.IsType<LogisticRegressionModel>(reader.Models[bin]);
				Assert.Equal(1 + 4 * reader.IonTypes[bin].Count, reader.Models[bin].Weights.Length);
				Assert.Equal(61, reader.PrePeaks[bin].Bins.GetLength(1));
			}
			Assert.Contains(reader.IonTypes[0], ionType => ionType.Name == "y");

			// Scan 5 holds the spectrum of TestData's peptide 4, since scan numbers are index + 1.
			var run = PbfLcMsRun.GetLcMsRun(Path.Combine(Trained.Value.Item1, "Sample.raw"));
			IFragmentScorerFactory factory = new CompositionScorerFactory(run, true);
			var sequence = TestData.GetSequence(4);
			var scorer = factory.GetScorer(5);
			// Every cleavage, given as its prefix and suffix compositions, must score a number and
			// not NaN.
			var scores = Enumerable.Range(1, sequence.Count - 1)
				.Select(i => scorer.GetFragmentScore(sequence.GetComposition(0, i), sequence.GetComposition(i, sequence.Count))).ToList();
			Assert.All(scores, score => Assert.False(double.IsNaN(score)));
			// A model weighing only the y ions' normalized intensity scores a cleavage whose y ion is
			// in the spectrum above its intercept of 0.
			var yScorer = new CompositionScorer(new LogisticRegressionModel(new[] { 0.0, 1, 0, 0, 0 }), reader.IonTypes[0].Where(ionType => ionType.Name == "y").ToList(),
				run.GetSpectrum(5), reader.PrePeaks[0], sequence.Mass + Composition.H2O.Mass, 2);
			Assert.True(yScorer.GetFragmentScore(sequence.GetComposition(0, 4), sequence.GetComposition(4, sequence.Count)) > 0);
			// Scan 999 isn't in the 40-spectrum run, so the factory gives null.
			Assert.Null(factory.GetScorer(999));

			// With the file gone, Create throws FileNotFoundException whose message names the
			// missing path.
			File.Delete(trainingFile);
			Assert.Contains(trainingFile, Assert.Throws<FileNotFoundException>(() => TrainingFileReader.Create(ActivationMethod.HCD, true)).Message);
		}

		[Fact]
		public void TrainsFromBottomUpFolder() {
			var data = TestData.WriteBottomUp();
			var output = TestData.NewFolder("Out");
			// This run sets the tolerance and the neutral loss explicitly on the command line.
			Program.Main(new[] { "-dir", data, "-out", output, "-tol", "10", "-nl", "no_loss" });
			// Twenty-one targets: bins of two, the lowest two merged and the last one folded in.
			var bins = Directory.GetDirectories(output, "Bin_*");
			Assert.Equal(9, bins.Length);
			foreach (var bin in bins) {
				Assert.All(BinFiles, file => Assert.True(File.Exists(Path.Combine(bin, file)), bin + " lacks " + file));
				// The mzid holds no decoys, so each target gets one made from it.
				var labels = File.ReadAllLines(Path.Combine(bin, "Feature_Array.csv")).Skip(1).Select(line => line.Split(',').Last()).ToList();
				// The last column of each feature row is its label, and the 1 and 0 labels must be
				// equal in number.
				Assert.Equal(labels.Count(label => label == "1"), labels.Count(label => label == "0"));
			}
			Assert.All(TopFiles, file => Assert.True(File.Exists(Path.Combine(output, file)), file));
		}

		[Theory]
		[InlineData(new[] { "-dir" }, "Follow directions!")]
		[InlineData(new[] { "-dir", "a", "-colour", "red" }, "Spell check?")]
		[InlineData(new[] { "-out", "a", "-dir" }, "You never specified the directory path.")]
		[InlineData(new[] { "-dir", "a", "-tol" }, "You never specified the tolerance level.")]
		[InlineData(new[] { "-dir", "a", "-nl" }, "You never specified the neutral loss.")]
		public void RefusesBadArguments(string[] args, string message) {
			// Each malformed command line must throw a plain Exception with its exact message.
			// Examples are a trailing -dir, -tol or -nl with no value, and the unknown flag
			// -colour.
			Assert.Equal(message, Assert.Throws<Exception>(() => Program.Main(args)).Message);
		}

		[Fact]
		public void ComparesIonTypesOverFolders() {
			var data = TestData.WriteTopDown();
			var output = TestData.NewFolder("Out");
			var ionTypes = new IonTypeFactory(new[] { BaseIonType.B, BaseIonType.Y, BaseIonType.Z }, new[] { NeutralLoss.NoLoss }).GetAllKnownIonTypes().ToList();
			// Comparing the same folder twice under two labels still writes three plots to
			// Comparison_Plots.
			ComparisonPlots.CompareIonTypes(new List<string> { data, data }, output, new List<string> { "First", "Second" }, ionTypes, true, 0.2, 0.7, new Tolerance(10));
			Assert.Equal(3, Directory.GetFiles(Path.Combine(output, "Comparison_Plots"), "*.png").Length);
		}

		[Fact]
		public void SvmSeparatesTargetsFromDecoys() {
			var random = new Random(3);
			// The first 20 points have x between 2 and 3 and the last 20 between -2 and -1, with y
			// random in both, so x alone separates the classes.
			var input = Enumerable.Range(0, 40).Select(i => new[] { (i < 20 ? 2.0 : -2.0) + random.NextDouble(), random.NextDouble() }).ToArray();
			var output = Enumerable.Range(0, 40).Select(i => i < 20 ? 1.0 : 0.0).ToArray();
			var model = new SVMModel(input, output);
			model.Compute();
			// Two features give three weights.
			Assert.Equal(3, model.Weights.Length);
			Assert.True(model.GetLinearCombination(new[] { 2.5, 0.5 }) > 0);
			Assert.True(model.GetLinearCombination(new[] { -1.5, 0.5 }) < 0);
			// Four-fold cross-validation of this separable data misclassifies nothing.
			var metrics = (LinearCombinationMetrics) model.Analyze(4);
			Assert.Equal(4, metrics.Folds);
			Assert.Equal(0.0, metrics.AverageValidationError);
		}

		[Fact]
		public void LooksUpOneScanAndAddsItToIonSetAndPrecursorPeaks() {
			var data = TestData.WriteTopDown();
			// Scan 5 is row i = 4 of the top-down tsv. Its sequence matches GetSequence(4), its
			// charge is 2 and its score is 0.5 + 0.01 * 4.
			var scan = new ProteinScan(Path.Combine(data, "Sample_IcTda.tsv"), Path.Combine(data, "Sample.raw"), 5);
			Assert.Equal(TestData.GetSequence(4).Mass, scan.Sequence.Mass, 6);
			Assert.Equal(2, scan.Charge);
			Assert.Equal(0.54, scan.Score);

			var ionSet = new IonSet(new[] { BaseIonType.B, BaseIonType.Y, BaseIonType.Z }, new[] { NeutralLoss.NoLoss });
			// The same scan is added twice. Every y ion is in the spectrum, so y's proportion is
			// 1.0, and b outranks z because TestData writes no z ions.
			ionSet.AddSequenceList(new[] { scan, scan });
			var found = ionSet.GetFoundProportionsDictionary();
			Assert.True(found.Single(p => p.Key.Name == "b").Value > found.Single(p => p.Key.Name == "z").Value);
			Assert.Equal(1.0, ionSet.TotalProps.Single(p => p.Key.Name == "y").Value);
			// A set rebuilt from saved proportions keeps its counts and adds further spectra.
			var restored = new IonSet(ionSet.TotalProps, found, ionSet.TotalFound, ionSet.IntensityDict);
			restored.AddSequence(scan);
			Assert.Equal(ionSet.TotalFound * 3 / 2, restored.TotalFound);

			// Two copies of the scan count as two spectra.
			var prePeaks = new PrecursorPeaks();
			prePeaks.AddSequence(scan);
			prePeaks.AddSequence(scan);
			Assert.Equal(2, prePeaks.NumSpectra);
			// It bins the deconvoluted spectrum: the neutral precursor mass sits one proton below the
			// singly charged m/z, so charge offset 1, mass offset -1 holds the most intense peak.
			Assert.Equal(1.0, prePeaks.Bins[1, 29]);
			Assert.Equal(1.0, prePeaks.GetBinPercentages()[1, 29]);
		}
	}
}
