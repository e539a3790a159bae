// Replaces the MyToolkit member that this program calls: a message with a text and a title.
namespace MyToolkit.Messages
{
    public class TextMessage
    {
        public string Text
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }
    }
}
