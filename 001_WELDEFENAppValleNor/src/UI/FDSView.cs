using System;
using System.Windows.Forms;

namespace WELDEFEN.App.ValleNor.UI
{
    public class FDSView : UserControl
    {
        public delegate void ModelChangedEventHandler(CarModelConfig model);
        public event ModelChangedEventHandler ModelChangedEvent;
        public FDSProg Prog { get; private set; }
        public MyDatabase DB => Prog?.DB;
        public void Init(string id) { }
        public void SetAuto(bool auto) { }
    }
}
