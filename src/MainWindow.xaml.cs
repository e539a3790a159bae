/*
 * Code-behind for the main window, linking buttons and tabs to the view model held in the window
 * resources. At startup it reads the account list from an encrypted XML settings file in the
 * roaming application data folder and then loads notes from those accounts. On close it writes the
 * account list back and saves the selected note. The handlers add and delete notes and accounts
 * behind confirmation prompts, let the user pick the folder for the selected account, and reload
 * notes when the first tab is entered again.
 */
namespace CloudNotesDesktop
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using AppLimit.NetSparkle;

    using CloudNotesDesktop.Domain;
    using CloudNotesDesktop.ViewModels;

    using MyToolkit.Encryption;
    using MyToolkit.Messages;
    using MyToolkit.Utilities;

    public partial class MainWindow : Window
    {
        // selection index of the tab control
        private int lastIndex;

        /// <summary>
        /// Looked up from the resource named viewModel on each access, so the XAML and this code
        /// share one instance.
        /// </summary>
        public MainViewModel Model
        {
            get
            {
                return (MainViewModel)this.Resources["viewModel"];
            }
        }

        public string SettingsPath
        {
            get
            {
                // A fixed file in the roaming application data folder; the forward slash is joined
                // onto the path as is.
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/CloudNotes.config";
            }
        }

        public MainWindow()
        {
            this.InitializeComponent();
            this.Title += " (" + this.GetType().Assembly.GetName().Version + " beta)";

            // Accounts must be loaded first, because note loading reads only from accounts already
            // in the model.
            this.LoadAccounts();
            this.LoadData(false);

            Messenger.Register<TextMessage>(DefaultActions.ShowTextMessage);
            // Saving on close writes the accounts and also flushes edits to the selected note,
            // which are otherwise saved only when the selection changes or the save command runs.
            this.Closed += (s, e) => this.SaveAccounts();

            // Autoupdate
            var sparkle = new Sparkle("https://updates.example/CloudNotes/updates.xml");
            sparkle.StartLoop(true);
        }

        private void SaveAccounts()
        {
            // The list is serialized to XML and then encrypted with the same key argument that
            // LoadAccounts passes to Decrypt; changing only one side makes saved settings
            // unreadable.
            var settings = Xml.Serialize(this.Model.Accounts.ToList());
            settings = SimpleEncryption.Encrypt(settings, 85);
            File.WriteAllText(this.SettingsPath, settings);
            
            this.Model.Save(this.Model.SelectedNote);
        }

        private void LoadAccounts()
        {
            if (File.Exists(this.SettingsPath))
            {
                var settings = File.ReadAllText(this.SettingsPath);
                settings = SimpleEncryption.Decrypt(settings, 85);
                var list = Xml.Deserialize<List<Account>>(settings);
                
                // Accounts whose folder no longer exists are dropped here, so they vanish from the
                // file at the next save.
                foreach (var l in list.Where(a => Directory.Exists(a.Path)))
                    this.Model.Accounts.Add(l);
            }
        }

        private void LoadData(bool refresh)
        {
            this.Model.Notes.Clear();
            this.Model.LoadData(refresh);
        }

        private void DeleteNote(object sender, RoutedEventArgs e)
        {
            if (this.Model.SelectedNote != null)
            {
                if (MessageBox.Show("Delete the selected note?", "Delete note?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    this.Model.Delete(this.Model.SelectedNote);
            }
        }

        private void ReloadNotes(object sender, RoutedEventArgs e)
        {
            this.LoadData(true);
        }

        private void AddNote(object sender, RoutedEventArgs e)
        {
            // A note needs an account to be saved into, so creating one is blocked until an
            // account exists.
            if (this.Model.Accounts.Count == 0)
            {
                MessageBox.Show("To create new notes, create an account first. ", "No accounts");
                return;
            }

            // New notes go to the first account in the list. Setting Date and Account in the
            // initializer raises change events, so the note starts out dirty and gets written when
            // it is saved.
            Note n = new Note() { Date = DateTime.Now, IsNew = true, Account = this.Model.Accounts.First() };
            this.Model.Notes.Insert(0, n);
            // Selecting the new note makes the view model save the previously selected note first.
            this.Model.SelectedNote = n;
        }

        private void DeleteAccount(object sender, RoutedEventArgs e)
        {
            if (this.Model.SelectedAccount != null)
            {
                if (MessageBox.Show("Delete the selected account?", "Delete account?", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Notes of the removed account stay listed until the next reload, and saving
                    // them finds no matching account, so nothing is written.
                    this.Model.Accounts.Remove(this.Model.SelectedAccount);
                }
            }
        }

        private void AddAccount(object sender, RoutedEventArgs e)
        {
            Account a = new Account();
            // The blank account goes to the top and is selected so the user can fill it in; until
            // it has a name and an existing folder it is invalid and skipped when notes load.
            this.Model.Accounts.Insert(0, a);
            this.Model.SelectedAccount = a;
        }

        private void TabChanged(object sender, SelectionChangedEventArgs e)
        {
            var control = (TabControl)sender;
            var item = (TabItem)control.SelectedItem;
            item.Focus();

            var index = control.SelectedIndex;
            // Reloads only when the first tab is entered from another one, for example from index
            // 1 to 0; staying on 0 does nothing, and since lastIndex starts at 0 the first
            // selection causes no reload.
            if (index == 0 && this.lastIndex != 0)
                this.LoadData(true);

            this.lastIndex = index;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                dialog.ShowNewFolderButton = false;
                dialog.Description = "Choose the directory within your synced Dropbox directory on your computer where the directory \"CloudNotes\" is contained. ";
                
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A path already ending in \CloudNotes is used as it is; otherwise the
                    // CloudNotes subfolder of the chosen folder is used, created after
                    // confirmation if missing. Example: choosing D:\Sync gives D:\Sync\CloudNotes.
                    if (dialog.SelectedPath.EndsWith("\\CloudNotes"))
                    {
                        this.Model.SelectedAccount.Path = dialog.SelectedPath;
                    } else
                    {
                        var p = dialog.SelectedPath + "\\CloudNotes";
                        if (Directory.Exists(p))
                        {
                            this.Model.SelectedAccount.Path = p;
                        } else if (MessageBox.Show("Should the directory \"CloudNotes\" be created in the selected directory?", "Create directory", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            Directory.CreateDirectory(p);
                            this.Model.SelectedAccount.Path = p;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure from the dialog or from creating the directory is shown to the user
                // instead of propagating.
                MessageBox.Show("Exception: " + ex.Message);
            }
        }
    }
}
