/*
 * Drives the machine LAN settings editor through an Editor harness: typing into named controls,
 * saving with DoDataExchange and reading stored nodes, checking the node summary, and clicking
 * Default against a scripted Modal answer.
 */
using System.Linq;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using Xunit;

public class MachineLANControlTests
{
	/// <summary>
	/// Sixteen empty destination slots joined by commas; each slot is 16 characters, so one slot
	/// plus its comma spans 17.
	/// </summary>
	internal static readonly string EmptySlots = string.Join(",", Enumerable.Repeat("--,--------,----", 16));

	static void Type(Editor editor, int series, string ip, int port)
	{
		editor.Find<ComboBox>("cbSeries").SelectedIndex = series;
		editor.Find<IPControl>("ipControl").Text = ip;
		editor.Find<NumericUpDown>("udDestPortNo").Value = port;
	}

	[Fact]
	public void SaveBuildsTheDestinationListFromWhatWasTyped()
	{
		using (Editor editor = new Editor().Open("guimachinelan"))
		{
			Type(editor, 1, "192.168.0.10", 9000);
			Assert.Equal(0u, editor.Panel.DoDataExchange(true));
			Assert.Equal("1", editor.Node("model"));
			Assert.Equal("0", editor.Node("ListReg"));
			Assert.Equal("001", editor.Node("CustomCnt"));
			Assert.Equal("00,C0A8000A,2328," + EmptySlots.Substring(17), editor.Node("C0"));
			Assert.Equal(EmptySlots, editor.Node("C1"));
			Assert.Equal(EmptySlots, editor.Node("C3"));

			Type(editor, 0, "10.0.0.1", 1024);
			editor.Panel.DoDataExchange(true);
			Assert.StartsWith("00,0A000001,0400,--,", editor.Node("C0"));
		}
	}

	[Fact]
	public void NodeSummaryReadsTheThreeTitlesWithTheirValues()
	{
		using (Editor editor = new Editor("[node],model=1", "[node],ipaddress=192.168.0.10", "[node],portno=9000"))
		{
			Assert.Equal("Series=Series 2,IP Address=192.168.0.10,Port No.=9000",
						 editor.Driver.GetPropertySummary(1, "[node,summary]"));
		}
	}

	[Theory]
	[InlineData("Cancel", "192.168.0.10", 9000)]
	[InlineData("OK", "000.000.000.000", 8501)]
	public void DefaultAsksThenRestoresOnlyOnOk(string answer, string ip, int port)
	{
		using (Editor editor = new Editor("[node],ipaddress=192.168.0.10", "[node],portno=9000").Open("guimachinelan"))
		using (Modal modal = new Modal(answer))
		{
			editor.Find<Button>("bnDefault").PerformClick();
			Assert.Equal(new[] { "Restore the default settings?" }, modal.Messages);
			Assert.Equal(ip, editor.Find<IPControl>("ipControl").Text);
			Assert.Equal(port, editor.Find<NumericUpDown>("udDestPortNo").Value);
		}
	}
}
