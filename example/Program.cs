// Plays the phone: starts LoadingDataDemo as the phone does, prints what the page shows and
// passes on the taps typed at it, a tap a line (an entry's number, 更多, 全选, 删除 or switch).
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using LoadingDataDemo;

App app = new App();
PhoneApplicationService.Current.RaiseLaunching();
app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
MainPage page = (MainPage)app.RootFrame.Content;
ListBox list = (ListBox)page.FindName("LstBox");
Button more = (Button)page.FindName("Buton");
ApplicationBarIconButton[] bar = page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().ToArray();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    int number;
    object entry = int.TryParse(line, out number) ? list.ItemsSource.Cast<object>().ElementAtOrDefault(number) : null;
    if (entry != null)
    {
        if (list.SelectedItems.Contains(entry))
            list.SelectedItems.Remove(entry);
        else
            list.SelectedItems.Add(entry);
    }
    else if (line == (string)more.Content && more.Visibility == Visibility.Visible)
        more.Tap();
    else if (line == "switch")
    {
        PhoneApplicationService.Current.RaiseDeactivated();
        PhoneApplicationService.Current.RaiseActivated();
        app.RootFrame.Return();
    }
    else
        bar.FirstOrDefault(button => button.Text == line)?.Tap();
    Console.WriteLine("> " + line);
    Show();
}
PhoneApplicationService.Current.RaiseClosing();

void Show()
{
    int number = 0;
    foreach (object entry in list.ItemsSource)
    {
        // Each entry is made through the list's own ItemTemplate.
        FrameworkElement item = list.ItemTemplate.LoadContent();
        item.DataContext = entry;
        string text = string.Join(" ", ((Panel)item).Children.OfType<TextBlock>().Select(block => block.Text));
        Console.WriteLine((list.SelectedItems.Contains(entry) ? "[x] " : "[ ] ") + number++ + " " + text);
    }
    if (more.Visibility == Visibility.Visible)
        Console.WriteLine("[" + more.Content + "]");
    Console.WriteLine(string.Join(" ", bar.Select(button => "(" + button.Text + ")")));
}
