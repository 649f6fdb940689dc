/*
 * View model holding a list of city names and the current city, and raising PropertyChanged when
 * either property is replaced. The list starts with four cities. Setting Cities to a new
 * collection notifies bindings; adding to the existing collection relies on ObservableCollection's
 * own change events instead. IsDataLoaded is a plain flag that raises no notification.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

namespace WP7Weather.ViewModel
{    
    /// <summary>
    /// Stores a collection of cities and the currently selected city.
    /// </summary>
    public class CitiesVM : INotifyPropertyChanged
    {
        public CitiesVM()
        {
            Cities = new ObservableCollection<String>();
            Cities.Add("Edmonton");
            Cities.Add("Vancouver");
            Cities.Add("Calgary");
            Cities.Add("Las Vegas");
        }

        private ObservableCollection<String> _cities;
        public ObservableCollection<String> Cities
        {
            get { return _cities; }
            set
            {
                _cities = value;
                // Raised only when the whole collection is replaced, not for item changes.
                NotifyPropertyChanged("Cities");
            }
        }

        private String _currentCity;
        public String CurrentCity
        {
            get { return _currentCity; }
            set
            {
                _currentCity = value;
                NotifyPropertyChanged("CurrentCity");
            }
        }        

        /// <summary>
        /// Set by MainPage once it shows weather.
        /// </summary>
        public bool IsDataLoaded { get; set; }

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and the notification is skipped.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
