/*
 * Parses a comma-separated stream into an IonSet. The tolerance comes from the header's third
 * field. Each following line, up to a blank line or the end of the stream, names an ion type and
 * gives its variance, mean and weight. Any failure is printed and then rethrown as a generic
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InformedProteomics.Backend.Data.Spectrometry;

namespace TopDownTrainer
{
    public static class OutputIonSetReader
    {

        public static IonSet ReadIonSet(StreamReader sr)
        {
            var ionMeans = new Dictionary<IonType, double>();
            var ionVariances = new Dictionary<IonType, double>();
            var ionWeights = new Dictionary<IonType, double>();

            try
            {
                string firstLine = sr.ReadLine();
                // The value after '=' in the third header field loses its last character and must
                // then parse as an integer; a value "15X" becomes "15" and gives 15.
                string ionTypeString = firstLine.Split(',')[2];
                string[] ionTypeLine = ionTypeString.Split('=');
                var tolerance = ionTypeLine[1].Substring(0, ionTypeLine[1].Length - 1);
                var tolInt = Convert.ToInt32(tolerance);

                string line;
                while ((line = sr.ReadLine()) != null)
                {

                    // A blank line ends the records, so any lines after it are never read.
                    if (line == "") break;
                    var splitLine = line.Split(',');

                    var splitFragment = splitLine[0].Split('-');
                    var splitFragBase = splitFragment[0];
                    BaseIonType baseIonType;

                    // The first character picks the base type. For a, x and z, any further
                    // character before the first '-' selects the r variant. For y, a second
                    // '-'-separated part equal to "1" selects YM1: the name "y-1" gives YM1.
                    switch (splitFragBase[0])
                    {
                        case 'a':
                            baseIonType = splitFragBase.Length == 1 ? BaseIonType.A : BaseIonType.Ar;
                            break;
                        case 'b':
                            baseIonType = BaseIonType.B;
                            break;
                        case 'c':
                            baseIonType = BaseIonType.C;
                            break;
                        case 'd':
                            baseIonType = BaseIonType.D;
                            break;
                        case 'v':
                            baseIonType = BaseIonType.V;
                            break;
                        case 'w':
                            baseIonType = BaseIonType.W;
                            break;
                        case 'x':
                            baseIonType = splitFragBase.Length == 1 ? BaseIonType.X : BaseIonType.Xr;
                            break;
                        case 'y':
                            if (splitFragment.Length >= 2 && splitFragment[1].Equals("1"))
                            {
                                baseIonType = BaseIonType.YM1;
                                break;
                            }
                            baseIonType = BaseIonType.Y;
                            break;
                        case 'z':
                            baseIonType = splitFragBase.Length == 1 ? BaseIonType.Z : BaseIonType.Zr;
                            break;
                        default:
                            throw new Exception("Couldn't read IonType");
                    }
                    NeutralLoss neutralLoss = null;
                    if (splitLine.Length > 1) {
                        // The name loses its first character before the search, and H2O is checked
                        // before NH3. A line with more than one field but neither loss gets
                        // NoLoss.
                        string neutralLossString = splitLine[0].Substring(1);
                        if (neutralLossString.Contains("H2O")) {
                            neutralLoss = NeutralLoss.H2O;
                        } else if (neutralLossString.Contains("NH3")) {
                            neutralLoss = NeutralLoss.NH3;
                        } else {
                            neutralLoss = NeutralLoss.NoLoss;
                        }
                    }
                    var baseIonTypes = new List<BaseIonType> { baseIonType };
                    var neutralLosses = new List<NeutralLoss> { neutralLoss };
                    // The factory gets only this one base type and loss, and every ion type it
                    // returns receives the same three values from this line.
                    var ionTypeFactory = new IonTypeFactory(baseIonTypes, neutralLosses, 1, true);
                    var allIonTypes = ionTypeFactory.GetAllKnownIonTypes();

                    // Columns are read out of order: index 3 is the mean, 2 the variance and 4 the
                    // weight, while index 1 is not read.
                    var mean = Convert.ToDouble(splitLine[3]);
                    var variance = Convert.ToDouble(splitLine[2]);
                    var weight = Convert.ToDouble(splitLine[4]);
                    foreach (var ionType in allIonTypes)
                    {
                        // Dictionary.Add throws on a duplicate key, so an ion type produced twice
                        // across lines makes the whole read fail.
                        ionMeans.Add(ionType, mean);
                        ionVariances.Add(ionType, variance);
                        ionWeights.Add(ionType, weight);
                    }
                }

                return new IonSet(ionMeans, ionVariances, tolInt, ionWeights);
            }
            catch (Exception e)
            {
                // Let the user know what went wrong.
                Console.WriteLine(e.Message);
                // Parse, index and duplicate-key errors all end here. Only the original message is
                // printed, and the new exception does not carry the original as its inner
                // exception.
                throw new Exception("Could not read training file");
            }
        }
    }
}
