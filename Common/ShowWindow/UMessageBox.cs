using System;
using System.Windows;

namespace Common.ShowWindow
{
    /// <summary>
    /// A modal yes/no question.
    /// </summary>
    public static class UMessageBox
    {
        /// <summary>
        /// Asks the question; true when the operator answers yes, false for no.
        /// </summary>
        public static bool? Show(string title, string text)
        {
            Application app = Application.Current;
            if (app != null && !app.Dispatcher.CheckAccess())
            {
                return (bool?)app.Dispatcher.Invoke(new Func<bool?>(delegate { return Show(title, text); }));
            }

            Window owner = app != null ? app.MainWindow : null;
            MessageBoxResult result = owner != null && owner.IsVisible
                ? MessageBox.Show(owner, text, title, MessageBoxButton.YesNo, MessageBoxImage.Question)
                : MessageBox.Show(text, title, MessageBoxButton.YesNo, MessageBoxImage.Question);
            return result == MessageBoxResult.Yes;
        }
    }
}
