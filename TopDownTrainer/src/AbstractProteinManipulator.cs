/*
 * Turns a ProteinScan into a deconvoluted spectrum and passes it, with the scan's sequence and
 * charge, to the subclass's abstract AddSequence. The raw spectrum is read from the scan's run,
 * noise-filtered and deconvoluted first. AddSequenceList repeats this for each scan in order,
 * using the same tolerance and score.
 */
using System.Collections.Generic;
using InformedProteomics.Backend.Data.Spectrometry;
using InformedProteomics.Backend.Data.Sequence;

// ReSharper disable once CheckNamespace

namespace TopDownTrainer
{

    public abstract class AbstractProteinManipulator
    {
        public abstract void AddSequence(Spectrum spectrum, Sequence sequence, int charge);

        public void AddSequence(ProteinScan proteinScan, Tolerance tolerance = null, double minScore = 0.7)
        {
            var spec = proteinScan.Lcmsrun.GetSpectrum(proteinScan.Scan);
            
            tolerance = tolerance ?? new Tolerance(10);
            // The return value is not used, so the filtering acts on spec itself before
            // deconvolution reads it.
            spec.FilterNosieByIntensityHistogram();
            var deconvSpec = 
                Deconvoluter.GetCombinedDeconvolutedSpectrum(spec, 1, proteinScan.Charge, 2, tolerance, minScore);
            AddSequence(deconvSpec, proteinScan.Sequence, proteinScan.Charge);
        }

        public void AddSequenceList(IEnumerable<ProteinScan> proteinScanList, Tolerance tolerance = null, double minScore = 0.7)
        {
            foreach (var proteinScan in proteinScanList)
                AddSequence(proteinScan, tolerance, minScore);
        }
    }
}
