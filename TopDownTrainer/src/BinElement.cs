using InformedProteomics.Backend.Data.Spectrometry;

namespace TopDownTrainer
{
    /// <summary>
    /// Contains information about about a peak within a spectrum.
    /// </summary>
    public class BinElement
    {
        public int ChargeOffset { get; private set; }

        public int Bucket { get; private set; }

        public Peak PeakElement { get; private set; }
        /// <summary>
        /// Stores a peak together with its charge offset and bucket index.
        /// </summary>
        public BinElement(int chargeOffset, int bucket, Peak peakElement)
        {
            ChargeOffset = chargeOffset;
            Bucket = bucket;
            PeakElement = peakElement;
        }
    }
}
