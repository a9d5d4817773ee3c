/*
 * Pairs rows of numbers with their CSV text. Both can be supplied together or built from
 * DataVector objects, one line per vector.
 */
namespace TopDownTrainer
{
    public class DataMatrix
    {
        public string Csv { get; private set; }
        public double[][] Matrix { get; private set; }
        public string Header { get; private set; }

        public DataMatrix(string csv, double[][] matrix, string header = "")
        {
            Csv = csv;
            Matrix = matrix;
            Header = header;
        }

        /// <summary>
        /// Each matrix row is the vector's own array, so later changes to a DataVector's array show
        /// up in the matrix.
        /// </summary>
        public DataMatrix(DataVector[] vectors, string header = "")
        {
            Csv = "";
            Matrix = new double[vectors.Length][];
            SetMatrix(vectors);
            Header = header;
        }

        /// <summary>
        /// Joins vector CSV lines with CRLF in vector order; with no vectors Csv stays empty.
        /// </summary>
        private void SetMatrix(DataVector[] vectors)
        {
            var csv = "";
            for (var i = 0; i < vectors.Length; i++)
            {
                csv += vectors[i].Csv + "\r\n";
                Matrix[i] = vectors[i].Vector;
            }
            // Drops the final line break.
            Csv = csv.TrimEnd('\r', '\n');
        }

    }

    public class DataVector
    {
        public string Csv { get; private set; }
        public double[] Vector { get; private set; }

        public DataVector(string csv, double[] vector)
        {
            Csv = csv;
            Vector = vector; 
        }

        
    }
}
