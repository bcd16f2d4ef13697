// Stand-in for the Telerik WPF controls (not served): plain WPF controls with the members the
// code and XAML use, under Telerik's XAML namespace.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }

    public class RadWindow : Window
    {
    }
}
