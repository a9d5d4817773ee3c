// Stand-in for PSI_Interface (PSI_Interface.IdentData), which no registry here serves: reads the
// rank-1 identifications of an mzIdentML file, only the members that TopDownTrainer calls.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace PSI_Interface.IdentData
{
    public class SimpleMZIdentMLReader
    {
        public SimpleMZIdentMLData Read(string path)
        {
            var peptides = new Dictionary<string, PeptideRef>();
            var data = new SimpleMZIdentMLData();
            using (var reader = XmlReader.Create(path))
            {
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element) continue;
                    if (reader.LocalName == "Peptide") peptides[reader.GetAttribute("id")] = ReadPeptide(reader.ReadSubtree());
                    else if (reader.LocalName == "SpectrumIdentificationResult") ReadResult(reader.ReadSubtree(), reader.GetAttribute("spectrumID"), peptides, data);
                }
            }
            return data;
        }

        private static PeptideRef ReadPeptide(XmlReader reader)
        {
            var peptide = new PeptideRef();
            var location = 0;
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element) continue;
                if (reader.LocalName == "PeptideSequence") peptide.Sequence = reader.ReadElementContentAsString().Trim();
                else if (reader.LocalName == "Modification") location = int.Parse(reader.GetAttribute("location") ?? "0");
                else if (reader.LocalName == "cvParam") peptide.Mods[location] = reader.GetAttribute("name");
            }
            return peptide;
        }

        private static void ReadResult(XmlReader reader, string spectrumId, Dictionary<string, PeptideRef> peptides, SimpleMZIdentMLData data)
        {
            var match = Regex.Match(spectrumId ?? "", @"scan=(\d+)");
            var scanNum = match.Success ? int.Parse(match.Groups[1].Value) : -1;
            SpectrumIdItem item = null;
            var inItem = false;
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "SpectrumIdentificationItem") inItem = false;
                if (reader.NodeType != XmlNodeType.Element) continue;
                if (reader.LocalName == "SpectrumIdentificationItem")
                {
                    inItem = reader.GetAttribute("rank") == "1" && item == null;
                    if (inItem) item = new SpectrumIdItem { Charge = int.Parse(reader.GetAttribute("chargeState")), Peptide = peptides[reader.GetAttribute("peptide_ref")] };
                }
                else if (reader.LocalName == "cvParam")
                {
                    var name = reader.GetAttribute("name");
                    var value = reader.GetAttribute("value");
                    if (inItem && name == "MS-GF:SpecEValue") item.SpecEv = double.Parse(value, CultureInfo.InvariantCulture);
                    else if (inItem && name == "MS-GF:QValue") item.QValue = double.Parse(value, CultureInfo.InvariantCulture);
                    else if (name == "scan number(s)") scanNum = int.Parse(value);
                }
            }
            if (item == null) return;
            item.ScanNum = scanNum;
            data.Identifications.Add(item);
        }

        public class SimpleMZIdentMLData
        {
            public List<SpectrumIdItem> Identifications { get; } = new List<SpectrumIdItem>();
        }

        public class SpectrumIdItem
        {
            public int ScanNum { get; set; }
            public int Charge { get; set; }
            public double SpecEv { get; set; }
            public double QValue { get; set; }
            public PeptideRef Peptide { get; set; }
        }

        public class PeptideRef
        {
            public string Sequence { get; set; }
            public Dictionary<int, string> Mods { get; } = new Dictionary<int, string>();
        }
    }
}
