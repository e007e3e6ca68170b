// Stand-in for App.g.cs, which the phone's build generates from App.xaml.
using System;
using System.Windows;

namespace LoadingDataDemo
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/LoadingDataDemo;component/App.xaml", UriKind.Relative));
        }
    }
}
