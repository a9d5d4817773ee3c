/*
 * ScoreData splits a score array into target and decoy lists by a matching label array.
 * ScoreHistogram counts values into NumBuckets equal-width buckets between Min and Max and keeps a
 * running mean of every value added.
 */
using System.Collections.Generic;

namespace TopDownTrainer {
    /// <summary>
    /// Class for storing target/decoy probs
    /// </summary>
    public class ScoreData {
        public double[] Scores { get; private set; }
        public double[] Labels { get; private set; }
        public List<double> TargetScores { get; private set; }
        public List<double> DecoyScores { get; private set; }

        public ScoreData(double[] probs, double[] areTargets) {
            Scores = probs;
            Labels = areTargets;
            // The capacities guess a roughly even split. Labels must be at least as long as probs.
            TargetScores = new List<double>(probs.Length/2);
            DecoyScores = new List<double>(probs.Length/2);
            Init();
        }

        private void Init() {
            for (int i = 0; i < Scores.Length; i++) {
                // Only a label of exactly 1.0 is a target; every other label, 0 included, goes to
                // the decoys.
                if (Labels[i] == 1.0) { TargetScores.Add(Scores[i]); }
                else { DecoyScores.Add(Scores[i]); }
            }
        }
    }


    public class ScoreHistogram {
        public string Title { get; private set; }
        public int NumBuckets { get; private set; }
        public double Max { get; private set; }
        public double Min { get; private set; }
        public double BucketSize { get; private set; }
        public int[] BucketCounts { get; private set; }
        public int NumPoints { get; private set; }
        public double Mean { get; private set; }

        public ScoreHistogram(string title, int numBuckets=20, IEnumerable<double> data = null, double max = 1.0, double min = 0.0) {
            // Title must not be null, because ToUpper is called on it.
            Title = title.ToUpper();
            NumBuckets = numBuckets;
            SetSize(max, min);
            BucketCounts = new int[numBuckets];
            NumPoints = 0;
            Mean = 0.0;
            Add(data);
        }

        /// <summary>
        /// Only BucketSize is recomputed here. Counts already in BucketCounts are not moved to new
        /// buckets.
        /// </summary>
        public void SetSize(double max, double min) {
            Max = max;
            Min = min;
            BucketSize = (Max - Min) / NumBuckets;
        }

        public void Add(double datum) {
            double t = Mean * NumPoints;
            // With the defaults, BucketSize is 0.05, so 0.37 goes to bucket 7 and 1.0 computes
            // bucket 20, which the next line moves into the last bucket, 19. Values well outside
            // Min to Max give an index outside the array.
            int bucket = (int) ((datum - Min)/BucketSize);
            if (bucket == NumBuckets) { bucket--; }
            BucketCounts[bucket]++;
            NumPoints++;
            Mean = (t + datum)/NumPoints;
        }

        public void Add(IEnumerable<double> data) {
            if (data == null) { return; }
            foreach (double d in data) { Add(d); }
        }

        public void Add(IEnumerable<IEnumerable<double>> listOfLists) {
            if (listOfLists == null) { return; }
            foreach (var list in listOfLists) { Add(list); }
        }
    }
}
