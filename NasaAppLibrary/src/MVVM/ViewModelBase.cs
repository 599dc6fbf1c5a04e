/*
 * A base view model holding one ViewAboutCommand property with a private setter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace NasaAppLibrary.MVVM
{
    public class ViewModelBase : ObservableRecipient
    {
        #region Commands
        public RelayCommand ViewAboutCommand { get; private set; }

        #endregion Commands
    }
}
