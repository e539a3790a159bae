// Replaces the MyToolkit member that this program calls: the default handler of a text message.
namespace MyToolkit.Messages
{
    using System.Windows;

    public static class DefaultActions
    {
        public static void ShowTextMessage(TextMessage message)
        {
            MessageBox.Show(message.Text, message.Title);
        }
    }
}
