// Stands in for the screen editor's driver SDK: what the host calls on a settings panel.
namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverControl
	{
		uint DoDataExchange(bool bSave);
	}
}
