using Model;

namespace Common.ViewModelBase
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged.
    /// </summary>
    public class BaseViewModel : NotifyObject
    {
    }
}
