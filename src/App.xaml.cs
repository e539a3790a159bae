namespace CloudNotesDesktop
{
    using System.Windows;

    public partial class App : Application
    {
    }
}
