// Stand-in for the Telerik WPF controls (not served): plain WPF controls with the members the
// code and XAML use, under Telerik's XAML namespace.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }

    /// <summary>
    /// A window; raises PreviewClosed before it closes (a handler may cancel).
    /// </summary>
    public class RadWindow : Window
    {
        /// <summary>raised when the window is about to close; set Cancel = true to keep it open</summary>
        public event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;

        protected override void OnClosing(CancelEventArgs e)
        {
            EventHandler<WindowPreviewClosedEventArgs> handler = PreviewClosed;
            if (handler != null)
            {
                WindowPreviewClosedEventArgs args = new WindowPreviewClosedEventArgs();
                handler(this, args);
                if (args.Cancel == true)
                {
                    e.Cancel = true;
                }
            }

            base.OnClosing(e);
        }
    }

    /// <summary>
    /// Arguments of RadWindow.PreviewClosed.
    /// </summary>
    public class WindowPreviewClosedEventArgs : EventArgs
    {
        /// <summary>true keeps the window open</summary>
        public bool? Cancel { get; set; }
    }

    public class RadComboBox : ComboBox
    {
    }

    /// <summary>
    /// A command from two delegates (execute with the parameter; can-execute, null = always).
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
