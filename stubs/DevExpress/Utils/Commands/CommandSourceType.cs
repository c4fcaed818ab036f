// Stand-in for DevExpress (not served by any registry): where a command came from.
namespace DevExpress.Utils.Commands
{
    public enum CommandSourceType { Unknown, Menu, Keyboard, Mouse }
}
