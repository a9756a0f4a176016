/*
 * Holds two doubles, From and To, and raises PropertyChanged with the property's name each time
 * either is set, so that a bound control can refresh. The setters and the notifier catch and
 * discard any exception, including one thrown by a subscriber's handler.
 */
using System;
using System.ComponentModel;

namespace PipeStudio{
    public class BindingAssistant : INotifyPropertyChanged{
        #region Lowerbound, Upperbound Properties
        private double _from;
        public double From{
            get => _from;
            set{
                try{
                    // The new value is stored and announced even when it equals the old one, so
                    // every assignment raises the event.
                    _from = value;
                    OnPropertyChanged ("From");
                }catch (Exception){}
            }
        }
        private double _to;
        public double To{
            get => _to;
            set{
                try{
                    _to = value;
                    OnPropertyChanged ("To");
                }catch (Exception){}
            }
        }
        #endregion
        #region Property Changed notification
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged (string propertyName = null){
            try{
                if (this.PropertyChanged != null){
                    this.PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
                }
            }catch (Exception){}
        }
        #endregion
    }
}
