/*
 * Checks that setting IsNew leaves a note clean, while changing Title, or Text, sets IsDirty.
 */
namespace CloudNotesDesktop.Tests
{
    using CloudNotesDesktop.Domain;

    using Xunit;

    public class NoteTests
    {
        [Fact]
        public void EditingTitleOrTextMarksTheNoteDirtyAndIsNewDoesNot()
        {
            var note = new Note();
            note.IsNew = true;
            Assert.False(note.IsDirty);

            note.Title = "Title";
            Assert.True(note.IsDirty);

            // Clearing the flag first shows that Text alone sets it again.
            note.IsDirty = false;
            note.Text = "Text";
            Assert.True(note.IsDirty);
        }
    }
}
