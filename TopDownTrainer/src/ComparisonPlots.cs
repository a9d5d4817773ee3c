/*
 * Draws side-by-side bar charts of per-ion-type statistics, with one bar series per data set, and
 * saves them as PNG files. Each public CompareIonTypes overload builds three dictionary lists:
 * total proportion, found proportion and average normalized intensity. The first reads saved
 * ion-set files, and the second scores target scans through GetIonTypeComparisons. Each list is
 * then passed to GetComparisonPlots, which draws one plot per call. PrintProportions writes
 * proportions per mass bin as a CSV table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using InformedProteomics.Backend.Data.Spectrometry;
using InformedProteomics.Backend.MassSpecData;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using LineSeries = OxyPlot.Series.LineSeries;
using ColumnSeries = OxyPlot.Series.ColumnSeries;
using CategoryAxis = OxyPlot.Axes.CategoryAxis;
using LinearAxis = OxyPlot.Axes.LinearAxis;
using LineAnnotation = OxyPlot.Annotations.LineAnnotation;
using TextAnnotation = OxyPlot.Annotations.TextAnnotation;
using System.Xml.Serialization;
using System.Collections.Concurrent;
using Accord.Math;


namespace TopDownTrainer
{
    public class ComparisonPlots
    {
        /// <summary>
        /// Each value becomes a column at a category index equal to its list position, so the i-th
        /// value sits under the i-th label of the category axis.
        /// </summary>
        private static ColumnSeries GetBarChart(string title, List<double> props)
        {
            var cs = new ColumnSeries() { Title = title, StrokeThickness = 1 };
            cs.ItemsSource = props.Select((prop, index) => new ColumnItem(prop, index));
            return cs;
        }

        /// <summary>
        /// Chooses the file prefix and axis title of a plot; Intensity also turns off the threshold
        /// line and the labels.
        /// </summary>
        public enum Values
        {
            Total = 2,
            Found = 3,
            Intensity = 4
        }

        /// <summary>
        /// Exports one 1100 by 1100 plot into a Comparison_Plots folder under outPath. minMass and
        /// maxMass only name the file and are truncated to int, so the defaults give a name ending
        /// in _-1_to_-1.png.
        /// </summary>
        private static void GetComparisonPlots(string outPath, List<string> titles, List<Dictionary<IonType, double>> ionValueList, Values type, double threshold, double minMass = -1, double maxMass = -1)
        {
            // Needs at least one title, one dictionary per title, and dictionaries of equal size;
            // only counts are compared, not which ion types are present.
            if (titles.Count == 0 || titles.Count != ionValueList.Count || ionValueList.Where(d => d.Count != ionValueList[0].Count).Count() != 0)
            {
                throw new Exception("Cannot compare these proportions");
            }
            string plotPath;
            string valueTitle;
            // With titles "A" and "B" this gives " Comparisons for A Vs. B".
            string title = " Comparisons for " + titles.Aggregate((t1, t2) => t1 + " Vs. " + t2);
            var com = outPath + "\\Comparison_Plots";
            Directory.CreateDirectory(com);
            switch (type)
            {
                case Values.Total:
                    {
                        plotPath = com + "\\Total_Proportions_With_Mass_";
                        valueTitle = "Total IonType Proportion";
                        break;
                    }
                case Values.Found:
                    {
                        plotPath = com + "\\Found_Proportions_With_Mass_";
                        valueTitle = "Found IonType Proportion";
                        break;
                    }
                case Values.Intensity:
                    {
                        plotPath = com + "\\Average_Normalized_Intensity_With_Mass_";
                        valueTitle = "Average Normalized Intensity";
                        break;
                    }
                default:
                    {
                        plotPath = com + "\\IonType_Plot_With_Mass_";
                        valueTitle = "IonType";
                        break;
                    }
            }
            var model = new PlotModel { Title = valueTitle + title, LegendPlacement = LegendPlacement.Outside, LegendPosition = LegendPosition.BottomCenter, LegendOrientation = LegendOrientation.Horizontal, IsLegendVisible = true };

            // Labels follow the first dictionary's key order while each series uses its own value
            // order, so every dictionary must list ion types in the same order.
            var cataxis = new CategoryAxis { Title = "IonType", Position = AxisPosition.Bottom, ItemsSource = ionValueList[0].Select(pair => pair.Key.Name) };
            model.Axes.Add(cataxis);
            // The axis top is the largest value in any data set plus 0.025, which leaves room for
            // the labels drawn just below it.
            var lx = new LinearAxis { Title = valueTitle, Position = AxisPosition.Left, MajorStep = 0.025, Maximum = ionValueList.Max(pair => pair.Values.Max()) + 0.025 };
            model.Axes.Add(lx);

            if (type != Values.Intensity)
            {
                // A negative threshold means an even share per ion type: with 20 ion types it
                // becomes 1/20 = 0.05.
                threshold = threshold >= 0 ? threshold : 1.0 / ionValueList[0].Count;
                var lineAnnot = new LineAnnotation { Type = LineAnnotationType.Horizontal, Y = threshold };
                model.Annotations.Add(lineAnnot);
            }

            for (var i = 0; i < ionValueList.Count; i++)
            {
                var setTitle = titles[i];
                model.Series.Add(GetBarChart(setTitle, ionValueList[i].Values.ToList()));
                if (type != Values.Intensity)
                {
                    // Lists the ion types whose value is at or above the threshold.
                    var aboveThreshold = ionValueList[i].Where(pair => pair.Value >= threshold).Select(pair => pair.Key.Name);
                    if (aboveThreshold.Count() > 0)
                    {
                        // Labels stack at category 1, each data set 0.02 lower: with an axis
                        // maximum of 0.325, set 0 sits at 0.315 and set 1 at 0.295. A set with
                        // nothing at or above the threshold gets no label.
                        var text = new TextAnnotation
                        {
                            TextPosition = new DataPoint(1, lx.Maximum - 0.01 - (0.02 * i)),
                            Text = setTitle + ": " + aboveThreshold.Aggregate((a, b) => a + ", " + b),
                            TextHorizontalAlignment = HorizontalAlignment.Left
                        };
                        model.Annotations.Add(text);
                    }
                }
            }

            var pngExporter = new PngExporter { Width = 1100, Height = 1100, Background = OxyPlot.OxyColors.White };
            pngExporter.ExportToFile(model, plotPath + (int)minMass + "_to_" + (int)maxMass + ".png");
        }

        /// <summary>
        /// The CSV's first two rows give each bin's first and last scan mass, so every bin must be
        /// non-empty. After a blank line comes one row per ion type, with values taken by position
        /// from each dictionary and names from the first.
        /// </summary>
        private static void PrintProportions(string outputPath, string title, List<List<ProteinScan>> scanBins, List<Dictionary<IonType, double>> ionPropList)
        {
            var csv = "Min Mass" + scanBins.Select(scans => "," + scans.First().Sequence.Mass).Aggregate((a, b) => a + b);
            csv += "\r\nMax Mass" + scanBins.Select(scans => "," + scans.Last().Sequence.Mass).Aggregate((a, b) => a + b);
            csv += "\r\n\r\n";
            for (var ionIndex = 0; ionIndex < ionPropList[0].Count; ionIndex++)
            {
                var ion = ionPropList[0].Keys.ElementAt(ionIndex);
                csv += ion.Name + ionPropList.Select(d => "," + d.Values.ElementAt(ionIndex)).Aggregate((a, b) => a + b);
                csv += "\r\n";
            }

            File.WriteAllText(outputPath + "\\Total_Proportions_For_" + title + ".csv", csv);
        }

        /// <summary>
        /// Each scan's spectrum is fetched from its own run, deconvoluted with the scan's charge,
        /// tolerance and minimum score, and added to one IonSet with its sequence. The tuple holds
        /// total proportions, found proportions and intensities, in that order.
        /// </summary>
        private static Tuple<Dictionary<IonType, double>, Dictionary<IonType, double>, Dictionary<IonType, double>> GetIonTypeComparisons(List<ProteinScan> targetScans, List<IonType> ionTypes, bool found, double minScore, Tolerance tolerance)
        {
            var targetIonSet = new IonSet(ionTypes, tolerance, minScore);
            foreach (var scan in targetScans)
            {
                var deconv = Deconvoluter.GetCombinedDeconvolutedSpectrum(scan.Lcmsrun.GetSpectrum(scan.Scan, true), 1, scan.Charge, 2, tolerance, minScore);
                targetIonSet.AddSequence(deconv, scan.Sequence, scan.Charge);
            }
            var targetFoundProps = targetIonSet.GetFoundProportionsDictionary();
            return Tuple.Create(targetIonSet.TotalProps, targetFoundProps, targetIonSet.IntensityDict);
        }

        /// <summary>
        /// Each file is read with OutputIonSetReader and titled by the part of its path after the
        /// last backslash.
        /// </summary>
        public static void CompareIonTypes(string outPath, List<string> trainingFiles, double threshold = -1, double minMass = -1, double maxMass = -1)
        {
            var totalPropList = new List<Dictionary<IonType, double>>(trainingFiles.Count);
            var foundPropList = new List<Dictionary<IonType, double>>(trainingFiles.Count);
            var intensityList = new List<Dictionary<IonType, double>>(trainingFiles.Count);
            var titles = new List<string>(trainingFiles.Count);
            for (int i = 0; i < trainingFiles.Count; i++)
            {
                titles.Add(trainingFiles[i].Split('\\').Last());
                var ionSet = OutputIonSetReader.ReadIonSet(new StreamReader(trainingFiles[i]));
                totalPropList.Add(ionSet.TotalProps);
                foundPropList.Add(ionSet.GetFoundProportionsDictionary());
                intensityList.Add(ionSet.IntensityDict);
            }
            // The default is computed once from the first file's ion-type count and shared by all
            // three plots, though the intensity plot ignores it.
            threshold = threshold >= 0 ? threshold : 1.0 / foundPropList[0].Count;

            GetComparisonPlots(outPath, titles, totalPropList, Values.Total, threshold, minMass, maxMass);
            GetComparisonPlots(outPath, titles, foundPropList, Values.Found, threshold, minMass, maxMass);
            GetComparisonPlots(outPath, titles, intensityList, Values.Intensity, threshold, minMass, maxMass);
        }

        /// <summary>
        /// dataTypes gives one title per directory, in the same order. The mass range in the file
        /// names comes only from the first directory's first and last scan.
        /// </summary>
        public static void CompareIonTypes(List<string> directoryPaths, string outputPath, List<string> dataTypes, List<IonType> ionTypes, bool found, double threshold, double minScore, Tolerance tolerance)
        {
            var targetScans = directoryPaths.Select(x => DirectoryReader.ReadTarget(x)).ToList();
            var totalPropList = new List<Dictionary<IonType, double>>();
            var foundPropList = new List<Dictionary<IonType, double>>();
            var intensityList = new List<Dictionary<IonType, double>>();
            foreach (var targetSet in targetScans)
            {
                var tuple = GetIonTypeComparisons(targetSet, ionTypes, found, minScore, tolerance);

                var foundProps = tuple.Item2;
                var props = tuple.Item1;
                var intensities = tuple.Item3;
                totalPropList.Add(props);
                foundPropList.Add(foundProps);
                intensityList.Add(intensities);
            }
            GetComparisonPlots(outputPath, dataTypes, totalPropList, Values.Total, threshold, targetScans[0].First().Sequence.Mass, targetScans[0].Last().Sequence.Mass);
            GetComparisonPlots(outputPath, dataTypes, foundPropList, Values.Found, threshold, targetScans[0].First().Sequence.Mass, targetScans[0].Last().Sequence.Mass);
            GetComparisonPlots(outputPath, dataTypes, intensityList, Values.Intensity, threshold, targetScans[0].First().Sequence.Mass, targetScans[0].Last().Sequence.Mass);
        }

    }
}
