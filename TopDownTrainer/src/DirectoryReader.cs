/*
 * Scans a directory to decide which pair of file formats it holds: tab-separated search results
 * with .raw spectra, or .mzid results with .mzML spectra. It then pairs each result file with a
 * spectrum file by sorted path and merges the protein scans that ProteinScanGenerator builds from
 * each pair. Every public read calls GetInfo first. ReadTarget keeps only result files whose
 * lowercased path contains "ictda" and not "decoy". ReadDecoy dispatches on the detected result
 * extension, and the .mzid branch returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace TopDownTrainer
{
    /// <summary>
    /// Reads a folder to create tuples containing the sequence and spectrum to compare.
    /// Obviously needs to be extended to encompass other directories and file types.
    /// </summary>
    public class DirectoryReader
    {
       
        /// <summary>
        /// Returns (result extension, spectrum extension, isGeneric). The format is set by the
        /// first file, in GetFiles order, whose full path contains one of the four extensions
        /// (case-sensitive substring match anywhere in the path).
        /// </summary>
        protected static Tuple<String,String,Boolean> GetInfo(string directoryPath)
        {
            var ms2 = "";
            var raw = "";
            Boolean isGeneric = false;
            var files = Directory.GetFiles(directoryPath);

            // Quit if no directory was selected
            if (files.Length == 0) throw new ArgumentException("No directory specified.");

            // Get file types
            for (var i = 0; i < files.Length; ++i)
            {
                var fileName = files[i];
                // The first match wins, so a directory holding both kinds of files takes whichever
                // kind GetFiles lists first.
                if (fileName.Contains(".tsv") || fileName.Contains(".raw"))
                {
                    ms2 = ".tsv";
                    raw = ".raw";
                    isGeneric = false;
                    break;
                }
                if (fileName.Contains(".mzid") || fileName.Contains(".mzML"))
                {
                    ms2 = ".mzid";
                    raw = ".mzML";
                    isGeneric = true;
                    break;
                }

                // Reached only when the last file also failed both checks; with three unmatched
                // files the throw happens at i = 2.
                if (i >= files.Length - 1)
                {
                    Console.WriteLine("Cannot read files in this directory");
                    throw new ArgumentException();
                }
            }
            return Tuple.Create<string, string, bool>(ms2, raw, isGeneric);
        }


        // Reads target proteins
        public static List<ProteinScan> ReadTarget(string directoryPath)
        {
            Tuple<String, String, Boolean> info = GetInfo(directoryPath);
            var ms2 = info.Item1;
            var raw = info.Item2;
            var isGeneric = info.Item3;

            // Declare variables
            var globalProteinList = new List<ProteinScan>();
            // Get file names
            var labeledFiles = (Directory.GetFiles(directoryPath, "*" + ms2)).Where(path =>
                    (!(path.ToLower().Contains("decoy")) && path.ToLower().Contains("ictda"))
                    ).OrderBy(path => path).ToArray();
            // Only choose files that actually come from the search of interest; in our case 'ictda'
            var rawFiles = Directory.GetFiles(directoryPath, "*" + raw).OrderBy(path => path).ToArray();

            // Pairing is purely positional after sorting, so the counts must agree and the i-th
            // result file must sort into the same position as its spectrum file.
            if (labeledFiles.Length != rawFiles.Length) throw new System.ArgumentException(); // throw exception if raw and pi files don't match

            for (var i=0; i < labeledFiles.Length; i++)
            {
                var ms2File = labeledFiles[i];
                var rawFile = rawFiles[i];
                // The decoy reader passes false for the same flag that is true here.
                var pG = new ProteinScanGenerator(ms2File, rawFile, isGeneric, true, 0.01);
                globalProteinList.AddRange(pG.ProteinScans);
            }

            return globalProteinList;
        }

        public static List<ProteinScan> ReadDecoy (string directoryPath)
        {
            Tuple<String, String, Boolean> info = GetInfo(directoryPath);
            var ms2 = info.Item1;
            var raw = info.Item2;
            var isGeneric = info.Item3;

            // Dispatch uses the result extension that GetInfo detected, so the checks here must
            // use the same strings GetInfo returns.
            if (ms2.Equals(".tsv"))
            {
                return ReadDecoyTopDown(directoryPath);
            }
            if (ms2.Equals(".mzid"))
            {
                return ReadDecoyBottomUp(directoryPath);
            }
            throw new ArgumentException();
        }

        private static List<ProteinScan> ReadDecoyTopDown(string directoryPath)
        {
            // Initialize variables
            var globalProteinList = new List<ProteinScan>();
            // Decoy results are found by the "Decoy.tsv" suffix, while spectrum files are always
            // taken as .raw.
            var decoyFiles = Directory.GetFiles(directoryPath, "*Decoy.tsv").OrderBy(path => path).ToArray();
            var rawFiles = Directory.GetFiles(directoryPath, "*.raw").OrderBy(path => path).ToArray();
            // With no decoy files, an empty list is returned before the count check, so spectrum
            // files with no decoy results are not treated as an error.
            if (decoyFiles.Length == 0)
            {
                return globalProteinList;
            }
            if (decoyFiles.Length != rawFiles.Length) throw new ArgumentException();

            for (var i = 0; i < decoyFiles.Length; ++i)
            {
                var decoyFile = decoyFiles[i];
                var rawFile = rawFiles[i];
                var pG = new ProteinScanGenerator(decoyFile, rawFile, false, false, 0.01);
                globalProteinList.AddRange(pG.ProteinScans);
            }

            return globalProteinList;
        }
        private static List<ProteinScan> ReadDecoyBottomUp(string directoryPath)
        {
            // This always returns an empty list, so bottom-up directories contribute no decoys.
            return new List<ProteinScan>();
        }

    }
}
