// Stands in for the screen editor's driver SDK: the settings store a driver reads and writes.
namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverAPIs
	{
		object this[string key] { get; set; }
	}
}
