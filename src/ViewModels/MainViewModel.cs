/*
 * Holds the note and account collections the window binds to, and moves notes between them and the
 * disk. LoadData rebuilds Notes from the XML files in each valid account folder, newest first.
 * Save writes a dirty note into its account's folder and clears its flags, and Delete removes both
 * the file and the list entry. Changing SelectedNote saves the previously selected note, so edits
 * persist when the user moves to another note, while the SaveNote command saves the current one on
 * demand.
 */
namespace CloudNotesDesktop.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    using CloudNotesDesktop.Domain;

    using MyToolkit.MVVM;
    using MyToolkit.Utilities;

    public class MainViewModel : NotifyPropertyChanged
    {
        public ObservableCollection<Note> Notes { get; private set; }
        public ObservableCollection<Account> Accounts { get; private set; }

        public ICommand SaveNote { get; private set; }

        public MainViewModel()
        {
            this.Notes = new ObservableCollection<Note>();
            this.Accounts = new ObservableCollection<Account>();
            this.SaveNote = new RelayCommand(() => this.Save(this.SelectedNote));
        }

        private Note selectedNote;
        public Note SelectedNote
        {
            get
            {
                return this.selectedNote;
            }
            set
            {
                // Saves the outgoing note before switching; Save ignores null and clean notes, so
                // a first selection or an unchanged note writes nothing.
                this.Save(this.selectedNote);
                this.SetProperty("SelectedNote", ref this.selectedNote, value);
            }
        }

        private Account selectedAccount;
        public Account SelectedAccount
        {
            get
            {
                return this.selectedAccount;
            }
            set
            {
                this.SetProperty("SelectedAccount", ref this.selectedAccount, value);
            }
        }

        public void LoadData(bool refresh)
        {
            var notes = new List<Note>();
            // Only accounts with a name and an existing folder are read, and every file in such a
            // folder is treated as a note.
            foreach (var account in this.Accounts.Where(a => a.IsValid).ToArray())
            {
                foreach (var file in Directory.GetFiles(account.Path))
                {
                    // A file that cannot be read or parsed is skipped, and the rest of the load
                    // goes on.
                    try
                    {
                        var data = File.ReadAllBytes(file);
                        var xmlData = Encoding.UTF8.GetString(data);
                        var note = Xml.Deserialize<Note>(xmlData);
                        // Assigning Account marks the note dirty through its change handler, so
                        // both flags are reset afterwards; reversing this order would make every
                        // loaded note look edited.
                        note.Account = account;
                        note.IsDirty = false;
                        note.IsNew = false;
                        notes.Add(note);
                    }
                    catch { }
                }
            }

            // The collection is cleared only after all files have been read, and is then filled
            // with the newest date first.
            this.Notes.Clear();
            foreach (var note in notes.OrderByDescending(n => n.Date))
            {
                this.Notes.Add(note);
            }
        }

        public void Save(Note note)
        {
            if (note != null && note.IsDirty && note.Account != null)
            {
                // Accounts are matched by reference, so a note whose account was removed from
                // Accounts is not written.
                var account = this.Accounts.SingleOrDefault(a => a == note.Account);
                if (account != null)
                {
                    try
                    {
                        File.WriteAllBytes(account.Path + "/" + note.Filename, Encoding.UTF8.GetBytes(Xml.Serialize(note)));
                        // The flags are cleared only after the write succeeds; on failure the
                        // message is shown and the note stays dirty for a later attempt.
                        note.IsDirty = false;
                        note.IsNew = false;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Exception: " + e.Message);
                    }
                }
            }
        }

        public void Delete(Note note)
        {
            var account = this.Accounts.SingleOrDefault(a => a == note.Account);
            if (account != null)
            {
                try
                {
                    File.Delete(account.Path + "/" + note.Filename);
                    // Clearing IsDirty matters here: setting SelectedNote below saves the outgoing
                    // note, which may be this one, and would otherwise write the deleted file
                    // back.
                    note.IsDirty = false;
                    this.Notes.Remove(note);
                    this.SelectedNote = this.Notes.FirstOrDefault();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Exception: " + e.Message);
                }
            }
            else
            {
                MessageBox.Show("Account not found!");
            }
        }
    }
}
