/*
 * xUnit tests import and export the destination list of the LAN panel on the HGP platform as CSV.
 * Each test opens that panel in list mode and fires the import and export links through
 * LinkLabel's non-public click handler. Modal answers the file dialogs and message boxes that
 * follow, in order. Files are written in code page 932.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class CsvTests
{
	const string Hgp = Editor.Hgp;
	const string List = Editor.List;

	static void ClickLink(Editor editor, string name)
	{
		LinkLabel link = editor.Find<LinkLabel>(name);
		// OnLinkClicked is protected, so reflection calls it with the label's first link, which
		// raises LinkClicked as a real click would.
		typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
						 .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
	}

	static string Write(params string[] lines)
	{
		// Code page 932 is what the import reads; a big-endian UTF-16 file is refused further
		// down.
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, lines, Encoding.GetEncoding(932));
		return file;
	}

	[Fact]
	public void ImportFillsTheListFromTheHeadedColumns()
	{
		string file = Write("Port No.,id,IP ADDRESS,", "9000,5,192.168.0.1,", "", "1024,6,10.0.0.2,");
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		using (Modal modal = new Modal(file))
		{
			ClickLink(editor, "linkImport");
			Assert.Equal(new[] { new[] { "5", "192.168.000.001", "9000" }, new[] { "6", "010.000.000.002", "1024" } }, editor.Rows());
			editor.Panel.DoDataExchange(true);
			// A save after the import stays in list mode.
			Assert.Equal("1", editor.Node("ListReg"));
		}
	}

	[Fact]
	public void ExportedListImportsBackToTheSameRows()
	{
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
		using (Editor editor = new Editor(Hgp, List, "[node],CustomCnt=02", "[node],C0=01,C0A80001,2135,0A,0A000002,0400").Open("guimachinelan"))
		using (Modal modal = new Modal(file, file))
		{
			string[][] rows = editor.Rows();
			ClickLink(editor, "linkExport");
			Assert.Equal(new[] { "id,IP Address,Port No.", "1,192.168.000.001,8501", "10,010.000.000.002,1024" },
						 File.ReadAllLines(file, Encoding.GetEncoding(932)));
			// The first ID is changed before the import, so the rows can match again only if the
			// file replaced the grid.
			editor.Find<DataGrid>("dataGridDesSet")[0, 0] = "2";
			ClickLink(editor, "linkImport");
			Assert.Equal(rows, editor.Rows());
		}
		File.Delete(file);
	}

	[Fact]
	public void ExportIsRefusedForAnEmptyListOrARepeatedId()
	{
		// Setting row 1's ID to "1" repeats the first row's ID, and clearing the table leaves an
		// empty list.
		using (Editor editor = new Editor(Hgp, List, "[node],CustomCnt=02", "[node],C0=01,C0A80001,2135,02,0A000002,0400").Open("guimachinelan"))
		using (Modal modal = new Modal("OK", "OK"))
		{
			DataGrid grid = editor.Find<DataGrid>("dataGridDesSet");
			grid[1, 0] = "1";
			ClickLink(editor, "linkExport");
			((DataTable)grid.DataSource).Clear();
			ClickLink(editor, "linkExport");
			// No file dialog opens for either refusal, so both "OK" answers go to message boxes.
			Assert.Equal(new[] { "ID 1 is used more than once.", "The destination list could not be exported." }, modal.Messages);
		}
	}

	[Fact]
	public void ImportRefusesABadFileAndKeepsTheGrid()
	{
		string unicode = Path.GetTempFileName();
		File.WriteAllText(unicode, "ID,IP Address,Port No.\n1,10.0.0.1,8501\n", Encoding.BigEndianUnicode);
		// Each file differs from a good one: UTF-16 text, a header without rows, no port column,
		// headers below a first line and shifted three columns, port 80, and a repeated ID 1.
		string[] files = {
			unicode,
			Write("ID,IP Address,Port No."),
			Write("ID,IP Address", "1,10.0.0.1"),
			Write("destinations", ",,,ID,IP Address,Port No.", ",,,1,10.0.0.1,8501"),
			Write("ID,IP Address,Port No.", "1,10.0.0.1,80"),
			Write("ID,IP Address,Port No.", "1,10.0.0.1,8501", "1,10.0.0.2,8501"),
		};
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		{
			string[][] rows = editor.Rows();
			foreach (string file in files)
			{
				// The path answers the open dialog and "OK" answers the error box after it.
				using (Modal modal = new Modal(file, "OK"))
				{
					ClickLink(editor, "linkImport");
					Assert.Equal("The file could not be imported.", modal.Messages.Last());
				}
				Assert.Equal(rows, editor.Rows());
			}
		}
	}
}
