using System;
using CrtImplementationDetails;

// Does what a caller elsewhere in the module does: checks a destination array before a copy,
// keeps a managed object in a native handle slot, and loads the module and runs its exit.
internal static class Program
{
	private static unsafe void Main() {
		Check("array of 4, count 3", () => Module1.ValidateCopyToDoubles(new double[4], 0, 3UL));
		Check("array of 2, count 3", () => Module1.ValidateCopyToDoubles(new double[2], 0, 3UL));

		var reader = new Shimadzu.LabSolutions.DataReader.MassDataReader();
		MassDataReaderHandle handle;
		Module1.AllocMassDataReaderHandle(&handle);
		Module1.SetMassDataReader(&handle, reader);
		Console.WriteLine("handle slot gives back the reader: " + ReferenceEquals(Module1.GetMassDataReader(&handle), reader));
		Module1.FreeMassDataReaderHandle(&handle);

		LanguageSupport languageSupport;
		Module1.AllocateLanguageSupportHandle(&languageSupport);
		Module1.LoadNativeModule(&languageSupport);
		Console.WriteLine("module loaded: " + Module1.isLoaded + ", native start-up pending: " + Module1.IsStartupPending());
		Module1.OnProcessExit(null, EventArgs.Empty);
		Console.WriteLine("after exit, native start-up pending: " + Module1.IsStartupPending());
		Module1.FreeLanguageSupportHandle(&languageSupport);
	}

	private static void Check(string what, Action copyCheck) {
		try {
			copyCheck();
			Console.WriteLine(what + ": fits");
		}
		catch (ArgumentException e) {
			Console.WriteLine(what + ": " + e.Message);
		}
	}
}
