using WPF20201123.Common;

namespace WPF20201123.Models
{
    public class BaseFuncModel : NotifyBase
    {
        public string Name { get; set; }

        private bool isSelected;
        /// <summary>
        /// Notifies, because the first function is selected after the list is bound.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; DoNotify(); }
        }
    }
}
