/*
 * Tracks two counts, the total number of entries and how many of them the page shows, and turns
 * them into the visibility of a load-more control. Each count setter reports only real changes: it
 * calls the NofityChangedPanl delegate first and then raises PropertyChanged. NumToButonVis reads
 * both counts from the whole MoreButonVis object.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;

namespace LoadingDataDemo
{
    public delegate
    void NotifyPanlChanged();
    public class MoreButonVis : INotifyPropertyChanged
    {
        /// <summary>
        /// 通知属性改变
        /// 以便进行属性赋值
        /// </summary>
        public NotifyPanlChanged NofityChangedPanl;


        private int SelfAppLstModelCount = 0; 
        public int AppLstModelCount {
            get
            {
                return SelfAppLstModelCount;
            }
            set
            {
                // Assigning the same value raises nothing, so repeated reads of LstModel that find
                // an unchanged size send no notification.
                if (SelfAppLstModelCount != value)
                {
                    SelfAppLstModelCount = value;
                    if(NofityChangedPanl != null)
                        NofityChangedPanl();
                    NotifyPropertyChanged("AppLstModelCount");
                }
            }
        }


        private int SelfPageLstModelCount = 0; 
        public int PageLstModelCount {
            get
            {
                return SelfPageLstModelCount;
            }
            set
            {
                if (SelfPageLstModelCount != value)
                {
                    SelfPageLstModelCount = value;
                    if(NofityChangedPanl != null)
                        NofityChangedPanl();
                    NotifyPropertyChanged("PageLstModelCount");
                }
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
    }


    /// <summary>
    /// 用于把MoreButonVis转换为Visibility
    /// </summary>
    public class NumToButonVis : IValueConverter
    {
        /// <summary>
        /// Returns Visible for 100 total and 96 shown, and Collapsed for 100 and 100. It returns
        /// Collapsed for 5 and 0 because the total does not exceed eight.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is MoreButonVis)
            {
                // Visible while any entry is still unshown; collapsed once all are shown. A list
                // of eight or fewer never shows it.
                if (((MoreButonVis)value).AppLstModelCount > 8 && ((MoreButonVis)value).PageLstModelCount < ((MoreButonVis)value).AppLstModelCount)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        { 
            // Always returns null, so the conversion works in one direction only.
            return null;
        }
    }
}
