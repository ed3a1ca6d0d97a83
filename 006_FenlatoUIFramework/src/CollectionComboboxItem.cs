/*
 * Pairs a value of type T with the text shown for it. Each setter raises PropertyChanged with the
 * property's name, so bindings to an item refresh when either part is replaced.
 */
using System.ComponentModel;

namespace Fenlato.UI.Framework
{
    public class CollectionComboboxItem<T> : INotifyPropertyChanged
    {
        #region Members
        T _value;
        string _description;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties


        public T Value
        {
            get { return _value; }
            set
            {
                // The change is announced on every set, even when the new value equals the old
                // one.
                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));

            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Description"));

            }
        }

        #endregion
    }
}
