/*
 * Supplies the paging bar of the search screens. The two dependency properties feed Update, which
 * redraws the page text and enables or disables the buttons. The buttons only request a page
 * through PageChanged and change nothing themselves. The bar moves on only once the owner sets
 * CurrentPageIndex or TotalCount again, so a handler that searches but never updates those
 * bindings leaves the bar showing the old page.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Common.Control
{
    public class PageChangedEventArgs : EventArgs
    {
        public PageChangedEventArgs(int currentPageIndex)
        {
            CurrentPageIndex = currentPageIndex;
        }

        public int CurrentPageIndex { get; private set; }
    }

    /// <summary>
    /// Pages through a search result: previous and next buttons and "page x / y". The total row
    /// count and the current page come from the bound page; a button raises PageChanged with the
    /// page wanted, and the owner searches that page, which then updates the bound values.
    /// </summary>
    public class DataPager : StackPanel
    {
        /// <summary>
        /// A change to either property calls OnPagingChanged, so the text and button states follow
        /// every new total or page.
        /// </summary>
        public static readonly DependencyProperty TotalCountProperty = DependencyProperty.Register(
            "TotalCount", typeof(int), typeof(DataPager), new PropertyMetadata(0, OnPagingChanged));

        public static readonly DependencyProperty CurrentPageIndexProperty = DependencyProperty.Register(
            "CurrentPageIndex", typeof(int), typeof(DataPager), new PropertyMetadata(Constants.PageIndex, OnPagingChanged));

        private readonly Button _previous = new Button { Content = "上一页", Margin = new Thickness(4) };
        private readonly Button _next = new Button { Content = "下一页", Margin = new Thickness(4) };
        private readonly TextBlock _text = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4) };

        public event EventHandler<PageChangedEventArgs> PageChanged;

        public DataPager()
        {
            Orientation = Orientation.Horizontal;
            HorizontalAlignment = HorizontalAlignment.Right;
            Children.Add(_previous);
            Children.Add(_text);
            Children.Add(_next);
            // Buttons request the neighbouring page; the disabled states from Update keep requests
            // within 1..PageCount.
            _previous.Click += delegate { GoTo(CurrentPageIndex - 1); };
            _next.Click += delegate { GoTo(CurrentPageIndex + 1); };
            // Draws the defaults before any binding: TotalCount 0 and page 1 give "第 1 / 1 页，共 0
            // 条" with both buttons disabled.
            Update();
        }

        public int TotalCount
        {
            get { return (int)GetValue(TotalCountProperty); }
            set { SetValue(TotalCountProperty, value); }
        }

        public int CurrentPageIndex
        {
            get { return (int)GetValue(CurrentPageIndexProperty); }
            set { SetValue(CurrentPageIndexProperty, value); }
        }

        public int PageCount
        {
            // Ceiling division by the page size, at least 1: 0 rows gives 1 page, 20 give 1, 21
            // give 2, 45 give 3.
            get { return Math.Max(1, (TotalCount + Constants.Pagesize - 1) / Constants.Pagesize); }
        }

        private void GoTo(int pageIndex)
        {
            // Copying the delegate before the null test means a handler removed in between is not
            // invoked as null.
            EventHandler<PageChangedEventArgs> handler = PageChanged;
            if (handler != null)
            {
                handler(this, new PageChangedEventArgs(pageIndex));
            }
        }

        private static void OnPagingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataPager)d).Update();
        }

        private void Update()
        {
            _text.Text = string.Format("第 {0} / {1} 页，共 {2} 条", CurrentPageIndex, PageCount, TotalCount);
            // Previous is enabled above page 1 and next below the last page; a CurrentPageIndex
            // beyond PageCount leaves next disabled.
            _previous.IsEnabled = CurrentPageIndex > Constants.PageIndex;
            _next.IsEnabled = CurrentPageIndex < PageCount;
        }
    }
}
