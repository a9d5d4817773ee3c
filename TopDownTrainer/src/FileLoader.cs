/*
 * Opens a text file for reading and keeps the reader in sr; callers read from it and close it
 * themselves, as the identification readers do in their finally blocks.
 */
using System;

namespace TopDownTrainer
{
    public class FileLoader
    {
        public System.IO.StreamReader sr { get; private set; }
        public FileLoader(string filename)
        {
            LoadFile(filename);
        }

        private void LoadFile(string filename)
        {
            try
            {
                // On failure the error is printed and passed on to the caller.
                sr = new System.IO.StreamReader(filename);
            }
            catch (Exception e)
            {
                Console.WriteLine("The file coud not be read: ");
                Console.WriteLine(e.Message);
                throw;
            }
        }
   }
}
