// Stand-in for the Infragistics WinForms controls (Infragistics.Win.Misc), on WinForms' Label and Button.
namespace Infragistics.Win.Misc
{
    public class UltraLabel : System.Windows.Forms.Label
    {
    }

    public class UltraButton : System.Windows.Forms.Button
    {
    }
}
