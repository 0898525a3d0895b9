// The host's part: plays the screen editor. It opens the settings store of driver 1, shows the
// panel of one group, saves on OK and prints the driver's summaries.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.Interface;

static class Program
{
	[STAThread]
	static int Main(string[] args)
	{
		// The program needs exactly the group and the settings file; any other argument count
		// gives exit code 2.
		if (args.Length != 2)
		{
			Console.Error.WriteLine("usage: Host.exe GROUP SETTINGS-FILE");
			return 2;
		}
		var driver = new BradeVel.Drivers.KEY_KETH.DriverProperty();
		// The defaults file is looked for beside the driver's assembly, not in the working
		// directory.
		string defaults = Path.Combine(Path.GetDirectoryName(driver.GetType().Assembly.Location), "KEY_KETH.rst");
		RstFile store = new RstFile(defaults, args[1]);
		// ID 1 here has to match the ID passed to NewGUI and GetPropertySummary below, or they
		// would read another store.
		DriverProperty.OpenDriver(1, store);

		Control panel = (Control)driver.NewGUI(1, args[0]);
		if (panel == null)
		{
			Console.Error.WriteLine("no panel for group " + args[0]);
			return 2;
		}
		Form form = new Form();
		form.Text = driver.GetPropertyName(1) + " - " + driver.GetPropertyMakerName(1);
		// The extra 16 gives an 8-pixel margin on each side. The extra 52 covers the 8-pixel top
		// margin, the 12-pixel gap and the 23-pixel buttons, plus 9 below them.
		form.ClientSize = new Size(panel.Width + 16, panel.Height + 52);
		panel.Location = new Point(8, 8);
		Button ok = new Button();
		ok.Text = "OK";
		ok.SetBounds(form.ClientSize.Width - 170, panel.Bottom + 12, 75, 23);
		Button cancel = new Button();
		cancel.Text = "Cancel";
		cancel.DialogResult = DialogResult.Cancel;
		cancel.SetBounds(form.ClientSize.Width - 87, panel.Bottom + 12, 75, 23);
		form.Controls.AddRange(new Control[] { panel, ok, cancel });
		form.CancelButton = cancel;

		// The controls are loaded only once the panel sits in the shown window.
		form.Load += delegate { ((IDriverControl)panel).DoDataExchange(false); };
		ok.Click += delegate
		{
			// A refused save keeps the window open.
			if (((IDriverControl)panel).DoDataExchange(true) == 0xFFFFFFFF) return;
			// The file is written only after the panel accepts its values; Cancel leaves the file
			// as it was and returns 1.
			store.Save();
			form.DialogResult = DialogResult.OK;
		};
		if (form.ShowDialog() != DialogResult.OK) return 1;

		// These summaries come from the store after OK, so they show the values just accepted.
		Console.WriteLine("[node,summary] " + driver.GetPropertySummary(1, "[node,summary]"));
		Console.WriteLine("[lan,summary] " + driver.GetPropertySummary(1, "[lan,summary]"));
		return 0;
	}
}
