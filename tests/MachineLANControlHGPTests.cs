/*
 * xUnit tests cover the LAN panel on the HGP platform. Its grid holds one destination, as IP and
 * port, or, with the list box checked, up to 64 rows of ID, IP and port. The store keeps the list
 * as hex triples, 16 to a block in C0 to C3, with the decimal count in CustomCnt and the mode in
 * ListReg. Helpers edit the grid's DataTable directly and send keys and mouse clicks through
 * non-public handlers by reflection, and Modal answers the message boxes.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.Drivers.KEY_KETH;
using Xunit;

public class MachineLANControlHGPTests
{
	const string Hgp = Editor.Hgp;
	const string List = Editor.List;
	const string ThreeRows = "[node],C0=00,C0A8010A,1388,01,C0A8010B,1389,02,C0A8010C,138A";

	static DataGrid Grid(Editor editor)
	{
		return editor.Find<DataGrid>("dataGridDesSet");
	}

	static DataTable Table(Editor editor)
	{
		return (DataTable)Grid(editor).DataSource;
	}

	static string[] Row(Editor editor, int row)
	{
		return editor.Rows()[row];
	}

	static void Fill(Editor editor, int rows)
	{
		DataTable table = Table(editor);
		// Rows are added to the DataTable directly, not typed into cells.
		table.Clear();
		for (int i = 0; i < rows; i++)
		{
			// Row i gets ID i, IP 010.000.000.i and port 8501. Saved in a block, i = 16 becomes
			// "10,0A000010,2135".
			table.Rows.Add(i.ToString(), string.Format("010.000.000.{0:000}", i), "8501");
		}
	}

	static bool Key(Editor editor, Keys keys)
	{
		Message msg = new Message();
		object[] args = { msg, keys };
		// ProcessCmdKey is protected, so it is called with an empty Message; a true result means
		// the panel handled the key.
		return (bool)typeof(MachineLANControlHGP).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
												  .Invoke(editor.Panel, args);
	}

	static void Click(Editor editor, MouseButtons button, int row)
	{
		DataGrid grid = Grid(editor);
		System.Drawing.Rectangle cell = grid.GetCellBounds(0, 0);
		// Each row is taken to be as tall as the first cell, so the point lies row heights below
		// the top-left cell, 5 pixels inside. Row 1 of a one-row grid is just below the last row.
		MouseEventArgs e = new MouseEventArgs(button, 1, cell.X + 5, cell.Y + row * cell.Height + 5, 0);
		// Invoking Control's OnMouseDown still runs the grid's own override, because the call is
		// virtual.
		typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
	}

	[Fact]
	public void SingleDestinationLoadsAndSavesOneRow()
	{
		using (Editor editor = new Editor(Hgp, "[node],IPAddress=192.168.0.1", "[node],PortNo=09000").Open("guimachinelan"))
		{
			// The stored port "09000" shows as "9000". In single mode the third column stays
			// empty.
			Assert.Equal(new[] { "192.168.000.001", "9000", "" }, Row(editor, 0));
			Assert.Equal(1, Grid(editor).VisibleRowCount);
			Grid(editor)[0, 0] = "10.0.0.2";
			Grid(editor)[0, 1] = "1500";
			Assert.Equal(0u, editor.Panel.DoDataExchange(true));
			Assert.Equal("0", editor.Node("ListReg"));
			Assert.Equal("010.000.000.002", editor.Node("IPAddress"));
			// A saved port is padded to five digits, so 1500 becomes "01500".
			Assert.Equal("01500", editor.Node("PortNo"));
			Assert.Equal("01", editor.Node("CustomCnt"));
			// C0 also gets the single destination as ID 00, IP 0A000002 and port 05DC (1500), then
			// empty slots. The unused blocks, such as C3, are fully empty.
			Assert.Equal("00,0A000002,05DC," + MachineLANControlTests.EmptySlots.Substring(17), editor.Node("C0"));
			Assert.Equal(MachineLANControlTests.EmptySlots, editor.Node("C3"));
		}
	}

	[Fact]
	public void SingleDestinationShowsDefaultsForAnInvalidPair()
	{
		using (Editor editor = new Editor(Hgp, "[node],IPAddress=192.168.0.300", "[node],PortNo=09000").Open("guimachinelan"))
		{
			Assert.Equal(new[] { "000.000.000.000", "8501", "" }, Row(editor, 0));
		}
	}

	[Fact]
	public void SingleDestinationSummaryListsSeriesIpAndPort()
	{
		using (Editor editor = new Editor(Hgp, "[node],IPAddress=192.168.0.1", "[node],PortNo=09000"))
		{
			// No panel is opened here; the summary is built from the store alone.
			Assert.Equal("Series=Series 1,IP Address=192.168.000.001,Port No.=9000",
						 editor.Driver.GetPropertySummary(1, "[node,summary]"));
		}
	}

	[Fact]
	public void ListLoadsValidEntriesAndDropsMalformedOnes()
	{
		using (Editor editor = new Editor(Hgp, List, "[node],CustomCnt=04",
										  "[node],C0=01,C0A80001,2135,02,ZZ000002,2135,03,C0A80003,0010,04,C0A80004,0400").Open("guimachinelan"))
		{
			Assert.True(editor.Find<CheckBox>("cbListReg").Checked);
			Assert.Equal(2, Table(editor).Rows.Count);
			Assert.Equal(new[] { "1", "192.168.000.001", "8501" }, Row(editor, 0));
			Assert.Equal(new[] { "4", "192.168.000.004", "1024" }, Row(editor, 1));
		}
	}

	[Fact]
	public void ListLoadReadsNoMoreThan64Entries()
	{
		// Each block holds IDs 00–0F. Four blocks give 64 rows, although CustomCnt says 99.
		string block = string.Join(",", Enumerable.Range(0, 16).Select(i => string.Format("{0:X2},0A0000{0:X2},2135", i)));
		using (Editor editor = new Editor(Hgp, List, "[node],CustomCnt=99", "[node],C0=" + block, "[node],C1=" + block,
										  "[node],C2=" + block, "[node],C3=" + block).Open("guimachinelan"))
		{
			Assert.Equal(64, Table(editor).Rows.Count);
		}
	}

	[Fact]
	public void ListSaveWritesSixteenEntriesPerBlock()
	{
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		{
			Fill(editor, 17);
			Assert.Equal(0u, editor.Panel.DoDataExchange(true));
			Assert.Equal("1", editor.Node("ListReg"));
			Assert.Equal("17", editor.Node("CustomCnt"));
			// The single-destination keys take the first row's IP and port.
			Assert.Equal("010.000.000.000", editor.Node("IPAddress"));
			Assert.Equal("08501", editor.Node("PortNo"));
			Assert.Equal(string.Join(",", Enumerable.Range(0, 16).Select(i => string.Format("{0:X2},0A0000{0:X2},2135", i))),
						 editor.Node("C0"));
			// The 17th row, ID 16 (hex 10), starts C1, and the rest of C1 is empty slots.
			Assert.Equal("10,0A000010,2135," + MachineLANControlTests.EmptySlots.Substring(17), editor.Node("C1"));
			Assert.Equal(MachineLANControlTests.EmptySlots, editor.Node("C2"));
		}
	}

	[Fact]
	public void ListSaveIsRefusedForAnEmptyOrTooLongListOrARepeatedId()
	{
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		using (Modal modal = new Modal("OK", "OK", "OK"))
		{
			Fill(editor, 0);
			// Each refused save returns 0xFFFFFFFF and shows one message; 70 rows are 6 over the
			// limit of 64.
			Assert.Equal(0xFFFFFFFF, editor.Panel.DoDataExchange(true));
			Fill(editor, 70);
			Assert.Equal(0xFFFFFFFF, editor.Panel.DoDataExchange(true));
			Fill(editor, 3);
			// Row 2's ID becomes "1", the same as row 1's.
			Grid(editor)[2, 0] = "1";
			Assert.Equal(0xFFFFFFFF, editor.Panel.DoDataExchange(true));
			Assert.Equal(new[] { "Set at least one destination.",
								 "No more than 64 destinations can be set.\nDelete 6 row(s).",
								 "ID 1 is used more than once." }, modal.Messages);
			// None of the refused saves changed CustomCnt.
			Assert.Equal("01", editor.Node("CustomCnt"));
		}
	}

	[Fact]
	public void SwitchingModesKeepsWhatWasTyped()
	{
		// The two modes keep their own rows. The IP typed in single mode comes back padded, and
		// the list row keeps ID 7 with the default IP and port.
		using (Editor editor = new Editor(Hgp, "[node],IPAddress=192.168.0.1", "[node],PortNo=09000").Open("guimachinelan"))
		{
			CheckBox listReg = editor.Find<CheckBox>("cbListReg");
			Grid(editor)[0, 0] = "10.0.0.9";
			listReg.Checked = true;
			Grid(editor)[0, 0] = "7";
			listReg.Checked = false;
			Assert.Equal(new[] { "010.000.000.009", "9000", "" }, Row(editor, 0));
			listReg.Checked = true;
			Assert.Equal(new[] { "7", "000.000.000.000", "8501" }, Row(editor, 0));
		}
	}

	[Fact]
	public void CellOutOfRangeShowsTheRangeAndKeepsTheOldValue()
	{
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		using (Modal modal = new Modal("OK", "OK", "OK"))
		{
			DataGrid grid = Grid(editor);
			// Each out-of-range value (ID 256, octet 256, port 1023) shows its range and leaves
			// the cell as it was. The valid IP typed afterwards is taken.
			grid[0, 0] = "256";
			grid[0, 1] = "1.2.3.256";
			grid[0, 2] = "1023";
			grid[0, 1] = "10.0.0.1";
			Assert.Equal(new[] { "0", "010.000.000.001", "8501" }, Row(editor, 0));
			Assert.Equal(new[] { "Enter a value in the range 0 - 255.",
								 "Enter a value in the range 000.000.000.000 - 255.255.255.255.",
								 "Enter a value in the range 1024 - 65535." }, modal.Messages);
		}
	}

	[Fact]
	public void ClickBelowTheLastRowOrEnterOnItAppendsTheNextIdAndIp()
	{
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		{
			Click(editor, MouseButtons.Left, 1);
			Assert.Equal(new[] { "1", "000.000.000.001", "8501" }, Row(editor, 1));
			Grid(editor).CurrentCell = new DataGridCell(1, 0);
			Assert.True(Key(editor, Keys.Enter));
			Assert.Equal(new[] { "2", "000.000.000.002", "8501" }, Row(editor, 2));
		}
	}

	[Fact]
	public void TabOnAnEmptyGridAddsAFirstRow()
	{
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		{
			Fill(editor, 0);
			Grid(editor).Focus();
			// On an empty grid, Tab adds row 0 with the default IP and port.
			Assert.True(Key(editor, Keys.Tab));
			Assert.Equal(new[] { "0", "000.000.000.000", "8501" }, Row(editor, 0));
		}
	}

	[Fact]
	public void CopiedRowsArePastedBeforeTheSelectedRowAndTheLoadedRowsKeepTheirValues()
	{
		using (Editor editor = new Editor(Hgp, List, "[node],CustomCnt=03", ThreeRows).Open("guimachinelan"))
		{
			string[][] rows = editor.Rows();
			DataGrid grid = Grid(editor);
			grid.Select(0);
			Assert.True(Key(editor, Keys.Control | Keys.C));
			grid.UnSelect(0);
			grid.Select(2);
			Assert.True(Key(editor, Keys.Control | Keys.V));
			// Ctrl+C copies row 0. Ctrl+V with row 2 selected inserts the copy before it, giving
			// the order 0, 1, 0, 2.
			Assert.Equal(new[] { rows[0], rows[1], rows[0], rows[2] }, editor.Rows());
		}
	}

	[Fact]
	public void TabMovesCellByCellThroughALoadedListAndChangesNoValue()
	{
		using (Editor editor = new Editor(Hgp, List, "[node],CustomCnt=03", ThreeRows).Open("guimachinelan"))
		{
			string[][] rows = editor.Rows();
			DataGrid grid = Grid(editor);
			grid.Focus();
			// From row 0, column 1, each Tab moves one cell right and wraps to column 0 of the
			// next row. Cell number 3 is (1,0) and cell 7 is (2,1).
			grid.CurrentCell = new DataGridCell(0, 1);
			for (int cell = 2; cell <= 7; cell++)
			{
				Assert.True(Key(editor, Keys.Tab));
				Assert.Equal(new DataGridCell(cell / 3, cell % 3), grid.CurrentCell);
			}
			Assert.Equal(rows, editor.Rows());
		}
	}

	[Fact]
	public void RightClickDeleteRemovesTheSelectedRows()
	{
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		{
			Fill(editor, 4);
			DataGrid grid = Grid(editor);
			grid.Select(1);
			grid.Select(2);
			Click(editor, MouseButtons.Right, 2);
			// DoEvents lets pending window messages run before the menu is checked.
			Application.DoEvents();
			Assert.NotNull(grid.ContextMenu);
			// The first menu item deletes selected rows 1 and 2 and leaves IDs 0 and 3.
			grid.ContextMenu.MenuItems[0].PerformClick();
			Assert.Equal(new[] { "0", "3" }, editor.Rows().Select(row => row[0]));
		}
	}

	/// <summary>
	/// Default first warns that the list will be cleared. Cancel keeps both rows and list mode; OK
	/// restores the defaults, leaves one row and unchecks the list box.
	/// </summary>
	[Theory]
	[InlineData("Cancel", 2)]
	[InlineData("OK", 1)]
	public void DefaultWarnsAboutTheListThenRestoresOnlyOnOk(string answer, int rows)
	{
		using (Editor editor = new Editor(Hgp, List).Open("guimachinelan"))
		using (Modal modal = new Modal(answer))
		{
			Fill(editor, 2);
			editor.Find<Button>("bnDefault").PerformClick();
			Assert.Equal(new[] { "The destination list will be cleared.\nRestore the default settings?" }, modal.Messages);
			Assert.Equal(rows, Table(editor).Rows.Count);
			Assert.Equal(answer == "Cancel", editor.Find<CheckBox>("cbListReg").Checked);
		}
	}
}
