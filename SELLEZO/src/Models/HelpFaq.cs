/*
 * Defines a bindable help entry made of a question and a link. The Question and Link setters raise
 * change notifications, but assigning the public _link field directly skips the notification.
 */
using SELLEZO.Helpers;

namespace SELLEZO.Models
{
   public class HelpFaq : ObservableObject
    {
        private string _question;
        public string _link;

        public string Question
        {
            get { return _question; }
            set
            {
                _question = value;
                NotifyPropertyChanged(nameof(Question));
            }
        }

        public string Link
        {
            get { return _link; }
            set
            {
                _link = value;
                NotifyPropertyChanged(nameof(Link));
            }
        }
    }
}
