/*
 * Checks that an account is valid only with both a name and a path naming an existing folder,
 * against the system temp folder.
 */
namespace CloudNotesDesktop.Tests
{
    using System.IO;

    using CloudNotesDesktop.Domain;

    using Xunit;

    public class AccountTests
    {
        [Fact]
        public void IsValidNeedsNamePathAndAnExistingFolder()
        {
            var folder = Path.GetTempPath();
            Assert.False(new Account { Path = folder }.IsValid);
            Assert.False(new Account { Name = "Mine" }.IsValid);
            // The name and path are both set but the folder is absent, so the path must exist.
            Assert.False(new Account { Name = "Mine", Path = Path.Combine(folder, "missing-folder") }.IsValid);
            Assert.True(new Account { Name = "Mine", Path = folder }.IsValid);
        }
    }
}
