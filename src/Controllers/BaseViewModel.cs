/*
 * Base for WPF view models: subclasses call OnPropertyChanged with a property name so that
 * bindings on that property re-read it.
 */
using GraphOfSystemDependencies.MVVM;
using System.ComponentModel;

namespace GraphOfSystemDependencies.Controllers
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An empty name, the default, tells WPF that every property of the object may have
        /// changed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
