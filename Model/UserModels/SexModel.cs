/*
 * Holds one entry of a sex choice list; each setter stores the new value, then calls
 * RaisePropertyChanged with the property's name as a literal string, which has to be renamed along
 * with the property.
 */
namespace Model.UserModels
{
    /// <summary>
    /// A sex in a choice list: Id 1 male, 2 female.
    /// </summary>
    public class SexModel : NotifyObject
    {
        private int _id;
        private string _sex;

        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged("Id");
            }
        }

        public string Sex
        {
            get { return _sex; }
            set
            {
                _sex = value;
                RaisePropertyChanged("Sex");
            }
        }
    }
}
