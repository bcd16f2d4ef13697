/*
 * Carries the page number and page size passed with SearchBreakfastVoucherPage; each setter routes
 * through Set with its property name.
 */
namespace Model.UserService
{
    public class PageUtil : NotifyObject
    {
        private int _pageIndexField;
        private int _pagesizeField;

        public int _pageIndex { get { return _pageIndexField; } set { Set(ref _pageIndexField, value, "_pageIndex"); } }
        public int _pagesize { get { return _pagesizeField; } set { Set(ref _pagesizeField, value, "_pagesize"); } }
    }
}
