// Stand-in for DevExpress (not served by any registry): the state of a command's user interface element.
namespace DevExpress.Utils.Commands
{
    public interface ICommandUIState
    {
        bool Enabled { get; set; }
        bool Checked { get; set; }
    }
}
