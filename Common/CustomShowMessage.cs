using System;
using System.Windows;
using Common.Event;

namespace Common
{
    /// <summary>
    /// Shows an information message to the operator. Callable from any thread: the box is shown
    /// on the UI thread.
    /// </summary>
    public static class CustomShowMessage
    {
        /// <summary>
        /// Shows e.Message in an information box (sender is not used).
        /// </summary>
        public static void ShowMessage(object sender, EventHandlerArgs e)
        {
            if (e == null || string.IsNullOrEmpty(e.Message))
            {
                return;
            }

            Action show = delegate { MessageBox.Show(e.Message, Constants.TOOLTIPTITLE, MessageBoxButton.OK, MessageBoxImage.Information); };
            Application app = Application.Current;
            if (app == null)
            {
                show();
            }
            else
            {
                // runs at once when already on the UI thread
                app.Dispatcher.Invoke(show);
            }
        }
    }
}
