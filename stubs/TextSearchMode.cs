// Stand-in for Telerik.Windows.Controls.TextSearchMode of the UI control library, which no
// registry serves; no line names any of its values, so it has none.
namespace Telerik.Windows.Controls
{
    public enum TextSearchMode
    {
    }
}
