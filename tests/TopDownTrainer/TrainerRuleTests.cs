/*
 * Checks the trainer's smaller rules on hand-made input. It covers how ScoreHistogram buckets and
 * averages scores, how AnalysisMetrics averages fold results and which results
 * ProbabilisticMetrics refuses. It also covers how OutputIonSetReader parses ion names and counts,
 * and how TrainingFileReader reads a precursor table and stops at its blank line.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using InformedProteomics.Backend.Data.Spectrometry;
using TopDownTrainer;
using Xunit;

namespace Tests.TopDownTrainer
{
	public class TrainerRuleTests
	{
		[Fact]
		public void HistogramPutsTheMaximumInTheLastBucket() {
			// With four buckets over 0 to 1, the maximum 1.0 falls in the last bucket and not past
			// it. The mean is (0 + 0.25 + 0.5 + 1) / 4 = 0.4375.
			var histogram = new ScoreHistogram("t", 4, new[] { 0.0, 0.25, 0.5, 1.0 });
			Assert.Equal(new[] { 1, 1, 1, 1 }, histogram.BucketCounts);
			Assert.Equal(0.4375, histogram.Mean);
		}

		[Fact]
		public void MetricsKeepRunningMeansOverFolds() {
			var metrics = new AnalysisMetrics();
			// Two folds average to error (0.2 + 0.4) / 2 = 0.3, target mean (0.9 + 0.7) / 2 = 0.8
			// and decoy mean (0.1 + 0.3) / 2 = 0.2.
			metrics.Add(new ConcurrentBag<ValidationFoldResult> {
				new LinearCombinationFoldResult(0.2, new List<double> { 0.9 }, new List<double> { 0.1 }, 1, 0),
				new LinearCombinationFoldResult(0.4, new List<double> { 0.7 }, new List<double> { 0.3 }, 1, 0),
			});
			Assert.Equal(2, metrics.Folds);
			Assert.Equal(0.3, metrics.AverageValidationError, 10);
			Assert.Equal(0.8, metrics.TargetHistogram.Mean, 10);
			Assert.Equal(0.2, metrics.DecoyHistogram.Mean, 10);

			var probabilistic = new ProbabilisticMetrics();
			// ProbabilisticMetrics refuses a linear-combination fold result with
			// ArgumentException.
			Assert.Throws<System.ArgumentException>(() => probabilistic.Add(new LinearCombinationFoldResult(0.1, new List<double>(), new List<double>(), 1, 0)));
		}

		[Fact]
		public void IonSetReaderMapsIonNames() {
			// The header's Total_Found=100 turns each proportion of 0.25 into a found count of 25.
			// Rows end in a bare newline while the header ends in a carriage return and newline.
			var table = new StringBuilder("IonType,Offset_Mass,Proportion_Of_Found(Total_Found=100),Found_Over_Looked_For,Avg_Norm_Intensity,\r\n");
			foreach (var name in new[] { "a", "a.", "y", "y-1", "y-1-H2O", "z.-NH3", "x.", "b-H2O" }) table.Append(name + ",0,0.25,0.5,0.1\n");
			var ionSet = OutputIonSetReader.ReadIonSet(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(table + "\r\n"))));
			var types = ionSet.FoundDict.Keys.ToList();
			Assert.Equal(new[] { "a", "a.", "y", "y-1", "y-1-H2O", "z.-NH3", "x.", "b-H2O" }, types.Select(t => t.Name));
			// The mapping gives a. the Ar base type and z.-NH3 the Zr base type, while y-1-H2O
			// gets YM1 with the H2O loss.
			Assert.Same(BaseIonType.Ar, types[1].BaseIonType);
			Assert.Same(BaseIonType.YM1, types[4].BaseIonType);
			Assert.Same(NeutralLoss.H2O, types[4].NeutralLoss);
			Assert.Same(BaseIonType.Zr, types[5].BaseIonType);
			Assert.Equal(25, ionSet.FoundDict[types[0]]);
			Assert.Equal(100, ionSet.TotalFound);

			// An ion name the reader doesn't know, such as q, throws.
			Assert.Throws<System.Exception>(() => OutputIonSetReader.ReadIonSet(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(
				"IonType,Offset_Mass,Proportion_Of_Found(Total_Found=1),x,y,\r\nq,0,1,1,1\n")))));
		}

		[Fact]
		public void PrecursorTableReadsBackWithItsThreshold() {
			// The header's mass offsets -2 to 2 give Daltons 2 and increment 1, and the row labels
			// 0 and -1 give MaxChargeOffset 1. The threshold 0.3 comes from the filtered-columns
			// header. Bins[1, 2] is charge offset -1 at mass offset 0, which holds 0.5. Reading
			// stops at the blank line, so next is still unread.
			var text = ",-2,-1,0,1,2\r\n0,0.1,0.2,0.9,0.2,0.1\r\n-1,0,0,0.5,0,0\r\n" +
					   "Filtered Charge Offset at Threshold Value 0.3,Filtered Mass Offset at Threshold Value 0.3\r\n0,0\r\n-1,0\r\n\r\nnext";
			var reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text)));
			var prePeaks = TrainingFileReader.ReadIntensity_Static(reader);
			Assert.Equal(0.3, prePeaks.Threshold);
			Assert.Equal(2, prePeaks.Daltons);
			Assert.Equal(1, prePeaks.DaltonIncrement);
			Assert.Equal(1, prePeaks.MaxChargeOffset);
			Assert.Equal(0.5, prePeaks.Bins[1, 2]);
			Assert.Equal("next", reader.ReadLine());
		}
	}
}
