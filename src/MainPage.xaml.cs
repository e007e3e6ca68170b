/*
 * Shows the shared view model's entries in pages of eight. The page keeps the visible subset in
 * its own collection Model, while More.PageLstModelCount counts how many entries of
 * App.ViewModel.LstModel have been copied into it. Navigation, the load-more button and the delete
 * button all go through LoadNextEntries, which advances that count. Deleting removes entries from
 * both collections, then resets the count and rebuilds the page from the start.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO.IsolatedStorage;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Microsoft.Phone.Controls;

namespace LoadingDataDemo
{
    public partial class MainPage : PhoneApplicationPage,INotifyPropertyChanged
    {
        private ObservableCollection<SimpleModel> SelfModel = null;
        // Constructor
        public MainPage()
        {
            InitializeComponent();

            // The view model is static and outlives the page, so a new page starts its count at
            // zero.
            App.ViewModel.More.PageLstModelCount = 0;
            SelfModel = new ObservableCollection<SimpleModel>();
            
            Loaded += MainPage_Loaded;
        }

        // Load data for the ViewModel Items
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = App.ViewModel;
            LstBox.ItemsSource = Model;
        }

        // 当用户导航到此页面时执行。
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (!App.ViewModel.IsDataLoaded)
            {
                App.ViewModel.LoadData();
            }
            // This runs on every navigation to the page, so each arrival appends the next eight
            // entries.
            LoadNextEntries();
            base.OnNavigatedTo(e);
        }



        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            // The selected items are copied first because removing them from Model also changes
            // LstBox.SelectedItems during the loop.
            object[] selectedItems = new object[LstBox.SelectedItems.Count];
            LstBox.SelectedItems.CopyTo(selectedItems, 0);
            foreach (object item in selectedItems)
            {
                if (!(item is SimpleModel))
                {
                    continue;
                }
                else
                {
                    Model.Remove((SimpleModel)item);
                    App.ViewModel.LstModel.Remove((SimpleModel)item);
                }
                
            }
            // Resetting the count to zero and then clearing Model makes the next call show the
            // first eight remaining entries.
            App.ViewModel.More.PageLstModelCount = 0;
            this.Model.Clear();
            LoadNextEntries();
        }

        private void ApplicationBarIconButton_Click_1(object sender, EventArgs e)
        {
            LstBox.SelectAll();
        }

        private void Buton_Click(object sender, RoutedEventArgs e)
        {
            LoadNextEntries();
        }

        public ObservableCollection<SimpleModel> Model
        {
            get
            {
                return SelfModel;
            }
            set
            {
                SelfModel = value;
                NotifyPropertyChanged("Model");
            }
        }

        private void LoadNextEntries()
        {
            
            // Adds at most eight entries and stops early at the end of the list. With 100 entries,
            // the thirteenth call starts at 96, adds four and breaks.
            for (int i = 0; i < 8; i++)
            {
                if (App.ViewModel.More.PageLstModelCount < App.ViewModel.LstModel.Count) {
                    Model.Add(App.ViewModel.LstModel[App.ViewModel.More.PageLstModelCount]);
                    App.ViewModel.More.PageLstModelCount += 1;
                }else{
                    break;
                }
            
            }
        }

        #region "NotifyPropertyChanged"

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
