/*
 * Counts, for each ion type, how many cleavage sites of identified sequences have matching peaks
 * in their spectra. Every constructor sets up the per-type dictionaries through Init, and
 * AddSequence then walks each ion type and each cleavage site. It adds into IonToProp, which holds
 * found over possible sites, and into FoundDict, whose counts share the TotalFound denominator.
 * These give two views: a per-type hit rate, and each type's share of all hits. The query methods
 * filter or export either view as proportions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InformedProteomics.Backend.Data.Sequence;
using InformedProteomics.Backend.Data.Spectrometry;

namespace TopDownTrainer
{
    public class IonSet : AbstractIonSequence
    {
        /// <summary>
        /// Running found and possible tallies per ion type; its keys also decide which types
        /// AddSequence scores.
        /// </summary>
        public Dictionary<IonType, IonProportion> IonToProp { get; private set; }
        /// <summary>
        /// Holds each type's IonToProp ratio, updated after every AddSequence.
        /// </summary>
        public Dictionary<IonType, double> TotalProps { get; private set; }
        /// <summary>
        /// Matched-site counts per ion type; divided by TotalFound they give each type's share of
        /// all matches.
        /// </summary>
        public Dictionary<IonType, int> FoundDict { get; private set;  }
        /// <summary>
        /// Assigned, not summed, in AddSequence, so each entry holds the value from the latest
        /// sequence only.
        /// </summary>
        public Dictionary<IonType, double> IntensityDict { get; private set; } // it's OK to have doubles here because we're only using this to print summary results.
        /// <summary>
        /// Sum of all matches over all types; while it is 0 the share methods divide a double by
        /// zero and yield NaN rather than throwing.
        /// </summary>
        public int TotalFound { get; private set; }

        public IonProportion Stores_ion_proportions
        {
            get
            {
                throw new NotImplementedException();
            }
            set { }
        }

        /// <summary>
        /// Rebuilds a set from saved proportions. Counts are recovered as proportion times total,
        /// rounded. For example, 0.333 × 10 gives 3. The per-spectrum counts are not saved, so
        /// IonToProp starts empty and counts only sequences added afterwards.
        /// </summary>
        public IonSet(Dictionary<IonType, double> totalProps, Dictionary<IonType, double> foundProps, int totalFound, Dictionary<IonType, double> intensityDict) : base(totalProps.Keys.ToList())
        {
            // Init gives IonToProp a zero entry for each saved type; the next assignments replace
            // the other dictionaries that Init created, and FoundDict takes its keys from
            // foundProps.
            Init(totalProps.Keys);
            TotalProps = totalProps;
            FoundDict = GetFoundDictFromProportions(foundProps, totalFound);
            IntensityDict = intensityDict;
            TotalFound = totalFound;
        }

        public IonSet(IEnumerable<BaseIonType> baseIonTypes, IEnumerable<NeutralLoss> neutralLosses, Tolerance tol = null, double minScore = 0.7) : base(baseIonTypes, neutralLosses, tol, minScore)
        {
            Init(baseIonTypes, neutralLosses);
        }

        public IonSet(IEnumerable<IonType> ionTypes, Tolerance tol = null, double minScore = 0.7) : base(ionTypes, tol, minScore)
        {
            Init(ionTypes);
        }

        private void Init(IEnumerable<BaseIonType> baseIonTypes, IEnumerable<NeutralLoss> neutralLosses)
        {
            // Expands the base ion types and neutral losses into the full list of combined ion
            // types.
            var ionTypeFactory = new IonTypeFactory(baseIonTypes, neutralLosses, 1, true);
            var ionTypes = ionTypeFactory.GetAllKnownIonTypes();
            Init(ionTypes);
        }

        private void Init(IEnumerable<IonType> ionTypes)
        {
            IonToProp = new Dictionary<IonType, IonProportion>();
            TotalProps = new Dictionary<IonType, double>();
            FoundDict = new Dictionary<IonType, int>();
            IntensityDict = new Dictionary<IonType, double>();
            TotalFound = 0;
            // Repeated ion types are skipped, so each type gets exactly one entry in all four
            // dictionaries.
            foreach(var ionType in ionTypes)
                if (!IonToProp.ContainsKey(ionType))
                {
                    IonToProp.Add(ionType, new IonProportion());
                    TotalProps.Add(ionType,0);
                    FoundDict.Add(ionType, 0);
                    IntensityDict.Add(ionType, 0.0);
                }

        }

        public override void AddSequence(Spectrum spectrum, Sequence seq, int charge)
        {
            foreach (var ionType in IonToProp.Keys)
            {
                var matched = 0;
                var allMatched = 0;
                // Sites run from 1 to Count-1, one between each pair of adjacent residues; a
                // 10-residue sequence gives 9 sites, so allMatched ends at 9.
                for (var i = 1; i < seq.Count; i++)
                {
                    var theoPeakMzs = GetIonListAtCleavage(seq, ionType.BaseIonType, ionType.NeutralLoss, charge, i);
                    allMatched++;
                    // Adds whatever count FindIons returns for this site's theoretical peaks.
                    matched += FindIons(theoPeakMzs, spectrum);
                }
                // Adding to the running tally weights the ratio by sites: 3 of 9, then 6 of 11,
                // gives 9 of 20, which is 0.45, not the mean of the two ratios.
                IonToProp[ionType].Add(new IonProportion(matched, allMatched));
                TotalProps[ionType] = IonToProp[ionType].GetProportion();
                FoundDict[ionType] += matched;
                TotalFound += matched;
                IntensityDict[ionType] = GetIntensityValue(ionType, seq, charge, spectrum, Tol);
            }
        }

        public List<IonType> GetIonToPropKeysAboveThreshold(double threshold)
        {
            // Keeps types whose hit rate is at or above the threshold.
            return IonToProp.Keys.Where(ionType => IonToProp[ionType].GetProportion() >= threshold).ToList();
        }

        public List<IonType> GetIonTypesAboveThreshold(double threshold)
        {
            // Uses each type's share of all matches instead; 30 of 120 gives 0.25.
            return FoundDict.Keys.Where(ionType => (double)FoundDict[ionType]/TotalFound >= threshold).ToList();
        }

        public Dictionary<IonType, double> GetIonToPropDictionaryProportions()
        {
            var ionDict = new Dictionary<IonType, double>();
            foreach(var ionType in IonToProp.Keys)
                ionDict.Add(ionType, IonToProp[ionType].GetProportion());
            return ionDict;
        }

        public Dictionary<IonType, double> GetFoundProportionsDictionary()
        {
            var ionDict = new Dictionary<IonType, double>();
            foreach(var ionType in FoundDict.Keys)
                ionDict.Add(ionType, (double)FoundDict[ionType]/TotalFound);
            return ionDict;
        }

        public Dictionary<IonType, int> GetFoundDictFromProportions(Dictionary<IonType, double> foundProps, int totalFound)
        {
            var ionDict = new Dictionary<IonType, int>();
            foreach (var ionType in foundProps.Keys)
                ionDict.Add(ionType, (int) Math.Round(foundProps[ionType]*totalFound));
            return ionDict;
        }

        public IEnumerable<double> GetFoundProportions()
        {
            // Computed lazily, so the values reflect FoundDict and TotalFound as they stand when
            // the sequence is enumerated.
            return FoundDict.Keys.Select(x => (double)FoundDict[x]/TotalFound);
        }
    }
}
