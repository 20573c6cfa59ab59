using System.Drawing.Design;

namespace WELDEFEN.App.ValleNor.UI
{
    public class MultiHoleLocatorConfigEditor : UITypeEditor
    {
    }
}
