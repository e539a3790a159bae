/*
 * Builds a temporary folder holding two note XML files and one non-note file, and points one
 * account with a missing folder and one with the real folder at it. It then checks that LoadData
 * lists only the two notes, newest date first, each tied to the real account and neither dirty nor
 * new.
 */
namespace CloudNotesDesktop.Tests
{
    using System;
    using System.IO;
    using System.Linq;

    using CloudNotesDesktop.Domain;
    using CloudNotesDesktop.ViewModels;

    using Xunit;

    public class MainViewModelTests
    {
        [Fact]
        public void LoadDataListsTheNotesOfValidAccountsNewestFirst()
        {
            // A fresh GUID-named folder keeps runs apart, and the finally block deletes it even
            // when an assertion fails.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "1.xml"), "<Note><ID>1</ID><Title>Old</Title><Text>a</Text><Date>2020-01-01T00:00:00</Date></Note>");
                File.WriteAllText(Path.Combine(folder, "2.xml"), "<Note><ID>2</ID><Title>New</Title><Text>b</Text><Date>2021-01-01T00:00:00</Date></Note>");
                // This is not an .xml note, so the expected titles list only the two notes.
                File.WriteAllText(Path.Combine(folder, "other.txt"), "not a note");
                var account = new Account { Name = "Mine", Path = folder };
                var model = new MainViewModel();
                // This folder does not exist, so this account is invalid and must add no notes.
                model.Accounts.Add(new Account { Name = "Gone", Path = Path.Combine(folder, "missing") });
                model.Accounts.Add(account);

                model.LoadData(true);

                Assert.Equal(new[] { "New", "Old" }, model.Notes.Select(n => n.Title));
                // The note dated 2021 sorts first, so index 0 must be the note with ID 2.
                Assert.Equal(2UL, model.Notes[0].ID);
                Assert.All(model.Notes, n => Assert.Same(account, n.Account));
                Assert.All(model.Notes, n => Assert.False(n.IsDirty || n.IsNew));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
