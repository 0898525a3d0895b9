// Stands in for the screen editor's driver SDK: one line of a CSV file.
namespace EditDriver
{
	public class CsvRecord
	{
		public string[] Cols;

		/// <summary>Splits on commas; empty fields are kept.</summary>
		public CsvRecord(string line)
		{
			Cols = line.Split(',');
		}
	}
}
