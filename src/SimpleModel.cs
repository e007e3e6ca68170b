/*
 * Holds one list entry's name and description text and raises PropertyChanged when either is set,
 * so bound item views refresh.
 */
using System.ComponentModel;
using System;
namespace LoadingDataDemo
{
    public class SimpleModel: INotifyPropertyChanged
    {
        /// <summary>
        /// Both fields start as empty strings, so a new entry returns null only after a caller
        /// assigns null.
        /// </summary>
        protected string SelfName = string.Empty;
        protected string SelfDescription = string.Empty;

        #region "INotifyPropertyChanged"
        public string Name
        {
            get
            {
                return SelfName;
            }
            set
            {
                // The setter raises the event on every assignment, even when the value is
                // unchanged.
                SelfName = value;
                NotifyPropertyChanged("Name");
            }
        }

        public string Discription
        {
            get
            {
                return SelfDescription;
            }
            set
            {
                SelfDescription = value;
                NotifyPropertyChanged("Discription");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion
    }
}
