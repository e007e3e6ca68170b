/*
 * Holds the full list of entries and a shared counter object, and exposes both to data binding
 * through change notifications. Any change in the counter object's properties is raised again as a
 * change of More, so bindings to More refresh whenever either count moves. Reading LstModel copies
 * the list's current size into More.AppLstModelCount. LoadData fills the list with 100 sample
 * entries.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace LoadingDataDemo
{
    public class LstBoxModel: INotifyPropertyChanged,INotifyCollectionChanged
    {

        private ObservableCollection<SimpleModel> SelfLstModel = null;
        private MoreButonVis SelfMore = null;

        public LstBoxModel()
        {
            this.SelfMore = new MoreButonVis();
            SelfMore.PropertyChanged += SelfMore_PropertyChanged;
            SelfLstModel = new ObservableCollection<SimpleModel>();
        }

        /// <summary>
        /// Forwards every property change of the counter object as a change of More, so anything
        /// bound to More is evaluated again.
        /// </summary>
        void SelfMore_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("More");
        }
        private bool _isDataLoaded = false;
        public bool IsDataLoaded
        {
            get { return _isDataLoaded; }
            private set { _isDataLoaded = value; }
        }

        public ObservableCollection<SimpleModel> LstModel
        {
            get
            {
                // Each read refreshes the total count as a side effect, so the count reflects the
                // list as of the latest read. During LoadData this getter runs before each Add, so
                // after the loop the count holds 99 until LstModel is read again.
                if(SelfLstModel != null)
                    this.More.AppLstModelCount = SelfLstModel.Count;
                return SelfLstModel;
            }
            set
            {
                SelfLstModel = value;
                NotifyPropertyChanged("LstModel");
            }
        }


        public MoreButonVis More
        {
            get
            {
                return SelfMore;
            }
            set
            {
                SelfMore = value;
                NotifyPropertyChanged("More");
            }
        }


        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion

        #region INotifyCollectionChanged

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected void NotifyCollectionChanged(String collectionName)
        {
            if (null != CollectionChanged)
            {
                CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace));
            }
        }
        #endregion

        public void LoadData()
        {
            // 为 ViewModel 项添加一些示例数据
            for (int i = 0; i < 100; i++)
            {
                LstModel.Add(new SimpleModel()
                {
                    Name = "第" + i + "项",
                    Discription = "这是第" + i + "项数据"
                });
            }
            // IsDataLoaded is set only here, so callers can check it and call LoadData just once.
            this.IsDataLoaded = true;
        }
    }
}
