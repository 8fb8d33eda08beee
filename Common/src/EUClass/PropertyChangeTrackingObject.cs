/*
 * Base class for objects that raise PropertyChanged when a derived class calls OnPropertyChanged
 * with a property's name.
 */
using System;
using System.ComponentModel;

namespace EUClass
{
    /// <summary>
    /// 屬性變更時引發PropertyChanged事件的基底類別
    /// </summary>
    [Serializable()]
    public abstract class PropertyChangeTrackingObject : INotifyPropertyChanged
    {
        /// <summary>
        /// The field behind the event is not serialized, so subscribers are not saved with the
        /// object and are gone after deserialization.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 引發屬性變更事件
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that it cannot become null between the check and
            // the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
