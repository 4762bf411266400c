/*
 * Keeps the chat list scrolled to the newest entry by handling the view model's MessageAdded event
 * and scrolling the list's ScrollViewer to its end.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SYRERIX.Core;

public partial class ChatGPTPanel : BaseChatGPTPanel
{
    public ChatGPTPanel()
    {
        InitializeComponent();
        mViewModel.MessageAdded += MViewModel_MessageAdded;
        myListBox.DataContextChanged += MyListBox_DataContextChanged;
    }
    
    private void MyListBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
    }

    private void MViewModel_MessageAdded()
    {
        // The ScrollViewer is found in the visual tree under the list, so a null result skips
        // scrolling.
        var scrollViewer = GetScrollViewer(myListBox);
        if (scrollViewer is not null)
        {
            scrollViewer.ScrollToEnd();
        }
    }

    private static ScrollViewer? GetScrollViewer(DependencyObject depObj)
    {
        if (depObj is ScrollViewer svc)
        {
            return depObj as ScrollViewer;
        }

        // Depth-first search of the visual tree: the first ScrollViewer found, in child order, is
        // returned.
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
        {
            var child = VisualTreeHelper.GetChild(depObj, i);

            var result = GetScrollViewer(child);
            if (result is not null)
            {
                return result;
            }
        }

        return null;
    }
}
