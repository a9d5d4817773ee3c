/*
 * Builds all inputs from the forty peptides in Peptides. WriteTopDown and WriteBottomUp each get a
 * fresh temp folder from NewFolder, write search results keyed by scan number, and share MzMl for
 * the spectra. Scan numbers are index + 1 throughout, so tsv rows, mzid scan numbers and mzML
 * spectrum ids line up, and GetSequence(i) rebuilds the modified sequence of scan i + 1 for tests
 * to compare against. Fixed formulas and a seeded Random make the content the same on every call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using InformedProteomics.Backend.Data.Biology;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.Data.Spectrometry;

namespace Tests.TopDownTrainer
{
    /// <summary>
    /// Writes small data folders at test time: peptides whose spectra hold their b and y ions'
    /// isotope peaks, the precursor's and lower noise peaks, with the search results beside them.
    /// </summary>
    internal static class TestData
    {
        /// <summary>
        /// Every target carries this one oxidation at position 3, both in the tsv and as the mzid's
        /// Modification location.
        /// </summary>
        internal const string Modifications = "Oxidation 3";

        /// <summary>
        /// Each peptide is PEP, then one residue from a 16-letter cycle repeated 1 + i / 4 times,
        /// then four residues of MKLRESTGA from offset i % 5. Index 5 gives PEP + LL + MKLR =
        /// PEPLLMKLR. Lengths grow from 8 to 17 residues.
        /// </summary>
        internal static readonly string[] Peptides = Enumerable.Range(0, 40)
            .Select(i => "PEPTIDE".Substring(0, 3) + new string("GASVTLNDKEMHFRYW"[i % 16], 1 + i / 4) + "MKLRESTGA".Substring(i % 5, 4))
            .ToArray();

        internal static string NewFolder(string name)
        {
            // The GUID suffix gives each call its own folder, so two calls never share files.
            var path = Path.Combine(Path.GetTempPath(), "TopDownTrainerTests", name + "_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        internal static Sequence GetSequence(int index)
        {
            return Sequence.CreateSequence(Peptides[index], Modifications, AminoAcidSet.GetStandardAminoAcidSet());
        }

        /// <summary>A top-down folder: Sample_IcTda.tsv, Sample_IcDecoy.tsv and Sample.raw holding mzML.</summary>
        internal static string WriteTopDown()
        {
            var folder = NewFolder("TopDown");
            // Sixteen placeholder columns plus QValue make 17 headers, matching the 17 items Row
            // writes.
            var header = string.Join("\t", Enumerable.Range(0, 16).Select(i => "Column" + i)) + "\tQValue";
            var targets = new StringBuilder(header + "\n");
            var decoys = new StringBuilder(header + "\n");
            for (var i = 0; i < Peptides.Length; i++)
            {
                // Scores rise by 0.01 per index, so scan 5 (i = 4) scores 0.54. Q-values run from
                // 0 up to 0.000975.
                targets.Append(Row(i + 1, Peptides[i], Modifications, 0.5 + 0.01 * i, 0.001 * i / Peptides.Length));
                // Each decoy is its target reversed, unmodified, with a lower score of 0.1 and
                // q-value 0.
                var shuffled = new string(Peptides[i].Reverse().ToArray());
                decoys.Append(Row(i + 1, shuffled, "", 0.1, 0));
            }
            File.WriteAllText(Path.Combine(folder, "Sample_IcTda.tsv"), targets.ToString());
            File.WriteAllText(Path.Combine(folder, "Sample_IcDecoy.tsv"), decoys.ToString());
            // The .raw file holds mzML text.
            File.WriteAllText(Path.Combine(folder, "Sample.raw"), MzMl());
            return folder;
        }

        /// <summary>A bottom-up folder: Sample_IcTda.mzid, 21 of its identifications at q-value 0.01 or below, and Sample.mzML.</summary>
        internal static string WriteBottomUp()
        {
            var folder = NewFolder("BottomUp");
            var mzid = new StringBuilder("<?xml version=\"1.0\"?>\n<MzIdentML xmlns=\"http://psidev.info/psi/pi/mzIdentML/1.1\">\n<SequenceCollection>\n");
            for (var i = 0; i < Peptides.Length; i++)
            {
                mzid.Append("<Peptide id=\"Pep_" + i + "\"><PeptideSequence>" + Peptides[i] + "</PeptideSequence>" +
                            "<Modification location=\"3\" monoisotopicMassDelta=\"15.994915\"><cvParam accession=\"UNIMOD:35\" name=\"Oxidation\"/></Modification></Peptide>\n");
            }
            mzid.Append("</SequenceCollection>\n<DataCollection><AnalysisData><SpectrumIdentificationList id=\"SIL_1\">\n");
            for (var i = 0; i < Peptides.Length; i++)
            {
                // spectrumID holds index=i with no scan= for the reader's regex to match. The scan
                // number therefore comes from the result-level scan number(s) cvParam, i + 1,
                // which sits after the item closes. The first 21 items get q-value 0 and the rest
                // 0.05.
                mzid.Append("<SpectrumIdentificationResult id=\"SIR_" + i + "\" spectrumID=\"index=" + i + "\">" +
                            "<SpectrumIdentificationItem id=\"SII_" + i + "\" rank=\"1\" chargeState=\"2\" peptide_ref=\"Pep_" + i + "\">" +
                            "<cvParam name=\"MS-GF:SpecEValue\" value=\"1E-10\"/><cvParam name=\"MS-GF:QValue\" value=\"" + (i < 21 ? "0" : "0.05") + "\"/></SpectrumIdentificationItem>" +
                            "<cvParam name=\"scan number(s)\" value=\"" + (i + 1) + "\"/></SpectrumIdentificationResult>\n");
            }
            mzid.Append("</SpectrumIdentificationList></AnalysisData></DataCollection>\n</MzIdentML>\n");
            File.WriteAllText(Path.Combine(folder, "Sample_IcTda.mzid"), mzid.ToString());
            File.WriteAllText(Path.Combine(folder, "Sample.mzML"), MzMl());
            return folder;
        }

        private static string Row(int scan, string sequence, string modifications, double score, double qValue)
        {
            // Column 0 holds the scan, 2 the sequence, 4 the modifications, 11 the charge 2, 15
            // the score and 16 the q-value. Column 14 gets 12, and every other column stays 0.
            var items = Enumerable.Repeat("0", 17).ToArray();
            items[0] = scan.ToString();
            items[2] = sequence;
            items[4] = modifications;
            items[11] = "2";
            items[14] = "12";
            items[15] = score.ToString(CultureInfo.InvariantCulture);
            items[16] = qValue.ToString(CultureInfo.InvariantCulture);
            return string.Join("\t", items) + "\n";
        }

        private static string MzMl()
        {
            // Seed 7 makes the noise peaks identical on every call.
            var random = new Random(7);
            var xml = new StringBuilder("<?xml version=\"1.0\"?>\n<mzML xmlns=\"http://psi.hupo.org/ms/mzml\"><run id=\"Sample\"><spectrumList count=\"" + Peptides.Length + "\">\n");
            for (var i = 0; i < Peptides.Length; i++)
            {
                var sequence = GetSequence(i);
                var peaks = new SortedDictionary<double, double>();
                var ions = new List<Ion>();
                // Each cleavage adds a singly charged prefix ion and a suffix ion carrying the y
                // offset, so a sequence of n residues gives n - 1 of each.
                for (var cleavage = 1; cleavage < sequence.Count; cleavage++)
                {
                    ions.Add(new Ion(sequence.GetComposition(0, cleavage), 1));
                    ions.Add(new Ion(sequence.GetComposition(cleavage, sequence.Count) + BaseIonType.Y.OffsetComposition, 1));
                }
                // The precursor is the whole sequence with the y offset at charge 2, matching the
                // charge written in the tsv, the mzid and the mzML.
                var precursor = new Ion(sequence.Composition + BaseIonType.Y.OffsetComposition, 2);
                ions.Add(precursor);
                foreach (var ion in ions)
                {
                    // Every isotope peak gets 1000 times its envelope value. An ion landing on an
                    // m/z already present overwrites the earlier intensity.
                    var envelope = ion.Composition.GetIsotopomerEnvelope();
                    for (var isotope = 0; isotope < envelope.Length; isotope++) peaks[ion.GetIsotopeMz(isotope)] = 1000 * envelope[isotope];
                }
                // 200 noise peaks spread over m/z 100 to 2000 with intensities between 10 and 11,
                // well under the strongest ion peaks.
                for (var noise = 0; noise < 200; noise++) peaks[100 + random.NextDouble() * 1900] = 10 + random.NextDouble();
                var precursorMz = precursor.GetIsotopeMz(0);
                // The SortedDictionary yields keys in ascending m/z with values in the same order,
                // so the two arrays pair up and defaultArrayLength fits both. The precursor m/z is
                // written in round-trip format so it parses back to the same double.
                xml.Append("<spectrum index=\"" + i + "\" id=\"controllerType=0 controllerNumber=1 scan=" + (i + 1) + "\" defaultArrayLength=\"" + peaks.Count + "\">" +
                           "<cvParam cvRef=\"MS\" accession=\"MS:1000511\" name=\"ms level\" value=\"2\"/>" +
                           "<precursorList count=\"1\"><precursor><selectedIonList count=\"1\"><selectedIon>" +
                           "<cvParam cvRef=\"MS\" accession=\"MS:1000744\" name=\"selected ion m/z\" value=\"" + precursorMz.ToString("R", CultureInfo.InvariantCulture) + "\"/>" +
                           "<cvParam cvRef=\"MS\" accession=\"MS:1000041\" name=\"charge state\" value=\"2\"/></selectedIon></selectedIonList>" +
                           "<activation><cvParam cvRef=\"MS\" accession=\"MS:1000422\" name=\"beam-type collision-induced dissociation\"/></activation></precursor></precursorList>" +
                           "<binaryDataArrayList count=\"2\">" + Array(peaks.Keys, "MS:1000514") + Array(peaks.Values, "MS:1000515") + "</binaryDataArrayList></spectrum>\n");
            }
            return xml.Append("</spectrumList></run></mzML>\n").ToString();
        }

        private static string Array(IEnumerable<double> values, string accession)
        {
            // BitConverter turns each double into 8 bytes, which are packed in order and base64
            // encoded under the uncompressed 64-bit float cvParams.
            var bytes = values.SelectMany(BitConverter.GetBytes).ToArray();
            return "<binaryDataArray encodedLength=\"0\"><cvParam cvRef=\"MS\" accession=\"MS:1000523\" name=\"64-bit float\"/>" +
                   "<cvParam cvRef=\"MS\" accession=\"MS:1000576\" name=\"no compression\"/><cvParam cvRef=\"MS\" accession=\"" + accession + "\"/>" +
                   "<binary>" + Convert.ToBase64String(bytes) + "</binary></binaryDataArray>";
        }
    }
}
