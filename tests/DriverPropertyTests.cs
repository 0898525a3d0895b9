/*
 * xUnit tests cover the driver's entry point. They check its name and maker strings, which panel
 * type NewGUI gives for each group and platform setting, and how the port and device panels load,
 * save, summarize and restore defaults. All of this goes through the store that Editor registers
 * as driver 1.
 */
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.Drivers.KEY_KETH;
using Xunit;

public class DriverPropertyTests
{
	[Fact]
	public void NameAndMakerComeFromTheStringResource()
	{
		using (Editor editor = new Editor())
		{
			Assert.Equal("KEY_KETH", editor.Driver.GetPropertyName(1));
			Assert.Equal("BradeVel", editor.Driver.GetPropertyMakerName(1));
		}
	}

	/// <summary>
	/// Only "SelectedPlatform=32" (Editor.Hgp) gives the HGP panel. 16, a text value or no setting
	/// all give the plain LAN panel, and the three device groups share DeviceControl.
	/// </summary>
	[Theory]
	[InlineData("guiportlan", "", typeof(PortLANControl))]
	[InlineData("guimachinelan", "", typeof(MachineLANControl))]
	[InlineData("guimachinelan", Editor.Hgp, typeof(MachineLANControlHGP))]
	[InlineData("guimachinelan", "SelectedPlatform=16", typeof(MachineLANControl))]
	[InlineData("guimachinelan", "SelectedPlatform=HGP", typeof(MachineLANControl))]
	[InlineData("guibitdevice", "", typeof(DeviceControl))]
	[InlineData("guiworddevice", "", typeof(DeviceControl))]
	[InlineData("guidsystemdevice", "", typeof(DeviceControl))]
	public void NewGUIHandsOutThePanelOfTheGroupWithTheDriversStore(string group, string setting, System.Type panel)
	{
		using (Editor editor = new Editor(setting))
		{
			DriverControl control = (DriverControl)editor.Driver.NewGUI(1, group);
			Assert.IsType(panel, control);
			// The panel must hold the very store registered for driver 1, not a copy of it.
			Assert.Same(editor.Store, control.DriverAPIs);
			Assert.Equal(group, control.Group);
		}
	}

	[Fact]
	public void NewGUIAndSummaryGiveNullForOtherKeys()
	{
		using (Editor editor = new Editor())
		{
			Assert.Null(editor.Driver.NewGUI(1, "guiunknown"));
			// A device panel exists, yet "[device,summary]" still gives null.
			Assert.Null(editor.Driver.GetPropertySummary(1, "[device,summary]"));
		}
	}

	[Fact]
	public void LanPortPanelLoadsSavesAndSummarizesThePort()
	{
		using (Editor editor = new Editor("[lan],portno=2000").Open("guiportlan"))
		{
			NumericUpDown port = editor.Find<NumericUpDown>("udPortNo");
			// The "[lan],portno=2000" line in the settings file wins over the defaults file when
			// the store is read.
			Assert.Equal(2000, port.Value);
			port.Value = 3000;
			Assert.Equal(0u, editor.Panel.DoDataExchange(true));
			Assert.Equal("3000", editor.Store["[lan],portno"]);
			// The title comes from the label text in the title table, not from the key
			// "[lan],portno".
			Assert.Equal("Port No.=3000", editor.Driver.GetPropertySummary(1, "[lan,summary]"));
		}
	}

	[Fact]
	public void LanPortDefaultButtonRestoresThePortAfterOk()
	{
		using (Editor editor = new Editor("[lan],portno=2000").Open("guiportlan"))
		using (Modal modal = new Modal("OK"))
		{
			// "OK" answers the confirm box. The port then drops to the defaults file's 1024 and
			// not back to the 2000 in the settings file.
			editor.Find<Button>("bnDefault").PerformClick();
			Assert.Equal(new[] { "Restore the default settings?" }, modal.Messages);
			Assert.Equal(1024, editor.Find<NumericUpDown>("udPortNo").Value);
		}
	}

	[Fact]
	public void DevicePanelLoadsAndSavesTheAddress()
	{
		using (Editor editor = new Editor("[device],address=D100").Open("guiworddevice"))
		{
			TextBox address = editor.Find<TextBox>("tbAddress");
			Assert.Equal("D100", address.Text);
			address.Text = "M20";
			editor.Panel.DoDataExchange(true);
			Assert.Equal("M20", editor.Store["[device],address"]);
		}
	}
}
