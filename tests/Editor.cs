using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;
using BradeVel.BaseClasses.EditDriver.Interface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the editor as the example host does: opens driver 1's store, shows a panel in a window and loads it.</summary>
sealed class Editor : IDisposable
{
	public const string Hgp = "SelectedPlatform=32";
	public const string List = "[node],ListReg=1";

	public readonly BradeVel.Drivers.KEY_KETH.DriverProperty Driver = new BradeVel.Drivers.KEY_KETH.DriverProperty();
	public readonly RstFile Store;
	public readonly string FileName = Path.GetTempFileName();
	public DriverControl Panel;
	readonly Form form = new Form();

	public Editor(params string[] settings)
	{
		File.WriteAllLines(FileName, settings);
		string defaults = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KEY_KETH.rst");
		Store = new RstFile(defaults, FileName);
		BradeVel.BaseClasses.EditDriver.DriverProperty.OpenDriver(1, Store);
	}

	public Editor Open(string group)
	{
		Panel = (DriverControl)Driver.NewGUI(1, group);
		form.ClientSize = Panel.Size;
		form.Controls.Add(Panel);
		form.Load += delegate { Panel.DoDataExchange(false); };
		form.Show();
		return this;
	}

	public T Find<T>(string name) where T : Control
	{
		return (T)Panel.Controls.Find(name, true)[0];
	}

	/// <summary>The rows of the Handy GP panel's destination grid, as shown.</summary>
	public string[][] Rows()
	{
		DataTable table = (DataTable)Find<DataGrid>("dataGridDesSet").DataSource;
		return table.Rows.Cast<DataRow>().Select(row => row.ItemArray.Select(cell => cell.ToString()).ToArray()).ToArray();
	}

	public string Node(string key)
	{
		return Store["[node]," + key].ToString();
	}

	public void Dispose()
	{
		form.Dispose();
		File.Delete(FileName);
	}
}

/// <summary>Answers the modal windows a test opens, in turn: keeps each one's message and presses the
/// given button. An answer that is a path is typed into the file dialog, then Open or Save is pressed.</summary>
sealed class Modal : IDisposable
{
	public readonly List<string> Messages = new List<string>();
	readonly Queue<string> answers;
	readonly Timer timer = new Timer();

	public Modal(params string[] answers)
	{
		this.answers = new Queue<string>(answers);
		timer.Interval = 50;
		timer.Tick += delegate { Answer(); };
		timer.Start();
	}

	void Answer()
	{
		Form box = new ArrayList(Application.OpenForms).Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
		if (box == null) return;
		FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
		Messages.Add(text != null ? (string)text.GetValue(box) : box.Text);
		string answer = answers.Count > 0 ? answers.Dequeue() : "Cancel";
		List<Control> controls = box.Controls.Cast<Control>().ToList();
		if (answer.StartsWith("/"))
		{
			controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = answer;
			answer = controls.OfType<Button>().Any(b => b.Text == "Open") ? "Open" : "Save";
		}
		controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
	}

	public void Dispose()
	{
		timer.Dispose();
	}
}
