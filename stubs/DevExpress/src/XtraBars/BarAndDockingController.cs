// Stand-in for DevExpress.XtraBars.BarAndDockingController: the look shared by a form's bars.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController(IContainer container) { container.Add(this); }

        public string PaintStyleName { get; set; } = "";
        public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();

        public void BeginInit() { }
        public void EndInit() { }
    }
}
