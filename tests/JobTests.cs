/*
 * xUnit tests that start the app as the phone would, then drive MainPage through its list, its
 * more button and its application bar buttons. The constructor builds a fresh App for each test:
 * it clears the static view model, raises Launching, navigates to MainPage and looks up the
 * ListBox and the Button by their x:Name. The helpers turn indexes into item names and taps into
 * Click events. Each test then checks the names shown, the count in App.ViewModel.LstModel, the
 * selection or the more button's Visibility.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using LoadingDataDemo;
using Xunit;

namespace LoadingDataDemo.Tests
{
    /// <summary>
    /// The jobs of ../shared/JOBS.md, each started as the phone starts the app.
    /// </summary>
    public class JobTests
    {
        private App app;
        private MainPage page;
        private ListBox list;
        private Button more;

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test.
        /// PhoneApplicationService.Current is set only when a PhoneApplicationService is
        /// constructed. It must therefore exist once new App() returns, or RaiseLaunching
        /// dereferences null.
        /// </summary>
        public JobTests()
        {
            // The model is static, so without this a test would start with the entries an earlier
            // test deleted or appended.
            App.viewModel = null;
            app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            // Navigation runs synchronously here, so Content is already the MainPage, and its
            // OnNavigatedTo and Loaded have run.
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            page = (MainPage)app.RootFrame.Content;
            list = (ListBox)page.FindName("LstBox");
            more = (Button)page.FindName("Buton");
        }

        private string[] Shown()
        {
            // Reads the names straight from the bound ItemsSource rather than from any built item,
            // so every entry must be a SimpleModel.
            return list.ItemsSource.Cast<SimpleModel>().Select(entry => entry.Name).ToArray();
        }

        private static string[] Names(params int[] numbers)
        {
            // For example, Names(1, 3) gives "第1项" and "第3项".
            return numbers.Select(number => "第" + number + "项").ToArray();
        }

        private static string[] First(int count)
        {
            // First(3) is Names(0, 1, 2).
            return Names(Enumerable.Range(0, count).ToArray());
        }

        private void Tap(string text)
        {
            // Single throws when no button has that text, or when more than one does, so a
            // mistyped label fails the test.
            page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().Single(button => button.Text == text).Tap();
        }

        private void Select(params int[] shown)
        {
            foreach (int number in shown)
                list.SelectedItems.Add(list.ItemsSource.Cast<object>().ElementAt(number));
        }

        [Fact]
        public void StartLoadsAHundredAndShowsEight()
        {
            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.Equal(100, App.ViewModel.LstModel.Count);
            Assert.Equal(First(8), Shown());
            // Builds one item through the real template and binds it to the last model entry,
            // checking both bound TextBlocks.
            FrameworkElement item = list.ItemTemplate.LoadContent();
            item.DataContext = App.ViewModel.LstModel[99];
            Assert.Equal(new[] { "第99项", "这是第99项数据" }, ((Panel)item).Children.OfType<TextBlock>().Select(block => block.Text));
            Assert.Equal(Visibility.Visible, more.Visibility);
            Assert.Equal(new[] { "删除", "全选" }, page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().Select(button => button.Text));
        }

        [Fact]
        public void MoreAppendsEightUntilAllAreShown()
        {
            // Eight entries are shown at start and each tap appends eight: after 11 taps 96 are
            // shown, and the 12th reaches 100. The button must stay visible before every one of
            // those taps.
            for (int tap = 0; tap < 12; tap++)
            {
                Assert.Equal(Visibility.Visible, more.Visibility);
                more.Tap();
            }
            Assert.Equal(First(100), Shown());
            Assert.Equal(Visibility.Collapsed, more.Visibility);

            // 97 left: the last one must be reachable.
            Select(0, 1, 2);
            // The delete brings the list back to the first eight, so 12 taps are needed again: 8 +
            // 11×8 = 96 is still short of 97.
            Tap("删除");
            for (int tap = 0; tap < 12; tap++)
            {
                Assert.Equal(Visibility.Visible, more.Visibility);
                more.Tap();
            }
            Assert.Equal(97, Shown().Length);
            Assert.Equal("第99项", Shown().Last());
            Assert.Equal(Visibility.Collapsed, more.Visibility);
        }

        [Fact]
        public void SelectAllSelectsEveryShownEntry()
        {
            // One tap shows 16 entries, so 全选 must select just those 16, not the 100 in the model.
            more.Tap();
            Tap("全选");
            Assert.Equal(list.ItemsSource.Cast<object>(), list.SelectedItems.Cast<object>());
            Assert.Equal(16, list.SelectedItems.Count);
        }

        [Fact]
        public void DeleteRemovesTheSelectedAndShowsTheFirstEight()
        {
            more.Tap();
            // Shown indexes 1 and 3 are 第1项 and 第3项. After the delete, 98 entries remain, the
            // first eight of which are 0, 2 and 4 to 9.
            Select(1, 3);
            Tap("删除");
            Assert.Equal(Names(0, 2, 4, 5, 6, 7, 8, 9), Shown());
            Assert.Equal(98, App.ViewModel.LstModel.Count);
            Assert.DoesNotContain(App.ViewModel.LstModel, entry => entry.Name == "第1项" || entry.Name == "第3项");
            Assert.Empty(list.SelectedItems);

            // Nothing selected: nothing removed, the first eight again.
            more.Tap();
            Tap("删除");
            Assert.Equal(Names(0, 2, 4, 5, 6, 7, 8, 9), Shown());
            Assert.Equal(98, App.ViewModel.LstModel.Count);
        }

        [Fact]
        public void BackToTheAppAppendsTheNextEight()
        {
            // Leaving and returning: Return raises Navigated, OnNavigatedTo and Loaded again. That
            // appends a batch without touching the model.
            PhoneApplicationService.Current.RaiseDeactivated();
            PhoneApplicationService.Current.RaiseActivated();
            app.RootFrame.Return();
            Assert.Same(page, app.RootFrame.Content);
            Assert.Equal(First(16), Shown());
            Assert.Equal(100, App.ViewModel.LstModel.Count);
        }

        [Fact]
        public void ConverterHidesShortListsAndIgnoresOtherValues()
        {
            NumToButonVis converter = new NumToButonVis();
            MoreButonVis eight = new MoreButonVis() { AppLstModelCount = 8, PageLstModelCount = 0 };
            // A MoreButonVis with 8 in the app and 0 on the page gives Collapsed, while a bare int
            // gives null rather than a Visibility.
            Assert.Equal(Visibility.Collapsed, converter.Convert(eight, typeof(Visibility), null, null));
            Assert.Null(converter.Convert(8, typeof(Visibility), null, null));
        }
    }
}
