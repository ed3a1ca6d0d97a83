/*
 * Holds one drop-down entry: a numeric Index, an IconPath and a Description. Each setter raises
 * PropertyChanged with its property's name, even when the new value equals the old one, so bound
 * views refresh on every assignment.
 */
using System.ComponentModel;

namespace Fenlato.UI.Framework {
    public class DropDownButtonItem:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private string _iconPath;
        private string _description;
        private int _index;
        public int Index { get { return _index; } set { _index = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Index")); } }
        public string IconPath { get { return _iconPath; } set { _iconPath = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IconPath")); } }
        public string Description { get { return _description; } set { _description = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Description")); } } 
    }
}
