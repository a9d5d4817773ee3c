// Stand-in for InformedProteomics (InformedProteomics.Backend.MassSpecData), which no registry here
// serves: a run of spectra read from mzML, only the members that TopDownTrainer calls. Thermo's
// .raw reader is vendor code that no registry serves, so every path is read as mzML: a .raw here
// holds mzML, and a file that isn't mzML is an error that says so.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using InformedProteomics.Backend.Data.Spectrometry;

namespace InformedProteomics.Backend.MassSpecData
{
    public interface ILcMsRun
    {
        Spectrum GetSpectrum(int scanNum, bool getPeaks = true);
    }

    public class LcMsRun : ILcMsRun
    {
        private readonly Dictionary<int, ScanData> scans = new Dictionary<int, ScanData>();

        protected LcMsRun(string specFilePath)
        {
            using (var reader = XmlReader.Create(specFilePath))
            {
                try
                {
                    if (reader.MoveToContent() != XmlNodeType.Element || (reader.LocalName != "mzML" && reader.LocalName != "indexedmzML"))
                        throw new InvalidDataException(specFilePath + " is not an mzML file.");
                    while (reader.ReadToFollowing("spectrum"))
                    {
                        var scan = ReadSpectrum(reader.ReadSubtree(), reader.GetAttribute("id"), reader.GetAttribute("index"));
                        scans[scan.ScanNum] = scan;
                    }
                }
                catch (XmlException e)
                {
                    throw new InvalidDataException(specFilePath + " is not an mzML file.", e);
                }
            }
        }

        /// <summary>A new spectrum on each call; a ProductSpectrum for MS2; null for a scan the run lacks.</summary>
        public Spectrum GetSpectrum(int scanNum, bool getPeaks = true)
        {
            ScanData scan;
            if (!scans.TryGetValue(scanNum, out scan)) return null;
            var peaks = getPeaks ? scan.Mzs.Select((mz, i) => new Peak(mz, scan.Intensities[i])).ToList() : new List<Peak>();
            if (scan.MsLevel < 2) return new Spectrum(peaks, scanNum);
            return new ProductSpectrum(peaks, scanNum)
            {
                ActivationMethod = scan.Activation,
                IsolationWindow = new IsolationWindow
                {
                    Charge = scan.Charge,
                    MonoisotopicMass = scan.Charge.HasValue && scan.PrecursorMz.HasValue ? (scan.PrecursorMz - 1.007276) * scan.Charge : null,
                },
            };
        }

        private static ScanData ReadSpectrum(XmlReader reader, string id, string index)
        {
            var match = Regex.Match(id ?? "", @"scan=(\d+)");
            var scan = new ScanData { ScanNum = match.Success ? int.Parse(match.Groups[1].Value) : int.Parse(index) + 1, MsLevel = 1, Activation = ActivationMethod.Unknown };
            double[] array = null;
            bool is64 = false, zlib = false, isMz = false, isIntensity = false;
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element) continue;
                if (reader.LocalName == "binaryDataArray")
                {
                    is64 = zlib = isMz = isIntensity = false;
                }
                else if (reader.LocalName == "cvParam")
                {
                    var value = reader.GetAttribute("value");
                    switch (reader.GetAttribute("accession"))
                    {
                        case "MS:1000511": scan.MsLevel = int.Parse(value); break;
                        case "MS:1000744": scan.PrecursorMz = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                        case "MS:1000041": scan.Charge = int.Parse(value); break;
                        case "MS:1000422": scan.Activation = ActivationMethod.HCD; break;
                        case "MS:1000133": scan.Activation = ActivationMethod.CID; break;
                        case "MS:1000598": scan.Activation = ActivationMethod.ETD; break;
                        case "MS:1000523": is64 = true; break;
                        case "MS:1000521": is64 = false; break;
                        case "MS:1000574": zlib = true; break;
                        case "MS:1000514": isMz = true; break;
                        case "MS:1000515": isIntensity = true; break;
                    }
                }
                else if (reader.LocalName == "binary")
                {
                    array = Decode(reader.ReadElementContentAsString(), is64, zlib);
                    if (isMz) scan.Mzs = array;
                    if (isIntensity) scan.Intensities = array;
                }
            }
            scan.Mzs = scan.Mzs ?? new double[0];
            scan.Intensities = scan.Intensities ?? new double[scan.Mzs.Length];
            return scan;
        }

        private static double[] Decode(string base64, bool is64, bool zlib)
        {
            var bytes = Convert.FromBase64String(base64.Trim());
            if (zlib && bytes.Length > 2)
            {
                // A zlib stream is a two-byte header around a deflate stream.
                using (var deflate = new DeflateStream(new MemoryStream(bytes, 2, bytes.Length - 2), CompressionMode.Decompress))
                using (var output = new MemoryStream())
                {
                    deflate.CopyTo(output);
                    bytes = output.ToArray();
                }
            }
            var size = is64 ? 8 : 4;
            var values = new double[bytes.Length / size];
            for (var i = 0; i < values.Length; i++) values[i] = is64 ? BitConverter.ToDouble(bytes, i * size) : BitConverter.ToSingle(bytes, i * size);
            return values;
        }

        private class ScanData
        {
            public int ScanNum;
            public int MsLevel;
            public double? PrecursorMz;
            public int? Charge;
            public ActivationMethod Activation;
            public double[] Mzs;
            public double[] Intensities;
        }
    }

    public class PbfLcMsRun : LcMsRun
    {
        private PbfLcMsRun(string specFilePath) : base(specFilePath)
        {
        }

        /// <summary>
        /// In this stub, each call parses the whole mzML file into memory and writes nothing to
        /// disk. The library's PbfLcMsRun instead builds a .pbf file beside the dataset, or reuses
        /// an existing one, and reads spectra from that file.
        /// </summary>
        public static LcMsRun GetLcMsRun(string specFilePath)
        {
            return new PbfLcMsRun(specFilePath);
        }
    }

    public static class MassSpecDataReaderFactory
    {
        public static string NormalizeDatasetPath(string path)
        {
            return Path.GetFullPath(path);
        }
    }
}
