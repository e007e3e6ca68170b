// Stand-in for MainPage.g.cs, which the phone's build generates from MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;

namespace LoadingDataDemo
{
    public partial class MainPage
    {
        internal ListBox LstBox;
        internal Button Buton;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/LoadingDataDemo;component/MainPage.xaml", UriKind.Relative));
            LstBox = (ListBox)FindName("LstBox");
            Buton = (Button)FindName("Buton");
        }
    }
}
