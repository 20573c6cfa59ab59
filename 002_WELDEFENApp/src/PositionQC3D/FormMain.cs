using System.Windows.Forms;

namespace WELDEFEN.App.PositionQC3D
{
    public partial class FormMain : Form
    {
    }
}
