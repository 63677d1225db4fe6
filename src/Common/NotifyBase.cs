using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WPF20201123.Common
{
    /// <summary>
    /// Base of the view models and models: raises PropertyChanged for the caller's property, or for
    /// the name given.
    /// </summary>
    public class NotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void DoNotify([CallerMemberName] string propName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
