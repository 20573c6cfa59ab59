using System.Windows.Forms;

namespace WELDEFEN.App.ValleNor.UI
{
    public class FormResultView : Form
    {
        public void SetResultPath(object path) { }
    }
}
