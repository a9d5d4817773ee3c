/*
 * Tallies matched ions against possible ions, so tallies from many spectra can be summed with Add
 * and read back as one fraction.
 */
namespace TopDownTrainer
{
    public class IonProportion
    {
        public int FoundIons { get; private set; }
        public int AllIons { get; private set; }

        public IonProportion(int foundIons, int allIons)
        {
            FoundIons = foundIons;
            AllIons = allIons;
        }

        public IonProportion()
        {
            FoundIons = 0;
            AllIons = 0;
        }

        public void Add(IonProportion added)
        {
            FoundIons += added.FoundIons;
            AllIons += added.AllIons;
        }

        public double GetProportion()
        {
            // Gives 0 when nothing was counted, so there is no division by zero; 3 found of 12
            // gives 0.25.
            return AllIons != 0 ? (double)FoundIons/AllIons : 0;
        }
    }
}
