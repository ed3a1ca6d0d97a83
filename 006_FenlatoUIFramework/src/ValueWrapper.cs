using System.ComponentModel;

namespace Fenlato.UI.Framework
{
    /// <summary>
    /// Holds one value with change notification, so a list of numbers can be edited row by row.
    /// </summary>
    public class ValueWrapper<T> : INotifyPropertyChanged
    {
        private T _value;

        public ValueWrapper(T value)
        {
            _value = value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        public override string ToString()
        {
            return _value?.ToString();
        }
    }
}
