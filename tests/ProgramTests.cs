/*
 * Runs Program.Main end to end: HQM to XAML, that XAML to XAML again, and a rejected input.
 */
using System.IO;
using Xunit;

namespace HQMFileConverter.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void ConvertsHqmToXamlAndXamlAgain()
        {
            var hqm = Path.GetTempFileName() + ".hqm";
            var xaml = Path.GetTempFileName() + ".xaml";
            var again = Path.GetTempFileName();
            File.WriteAllBytes(hqm, TestData.QuestLineFile());
            // Old, longer content in the output makes the test fail unless Main truncates the
            // file.
            File.WriteAllText(again, new string('x', 100000));

            Assert.Equal(0, Program.Main(new[] { hqm, xaml }));
            Assert.Equal(0, Program.Main(new[] { xaml, again }));
            Assert.Contains("Description=\"A quest line\"", File.ReadAllText(xaml));
            // Identical text shows that going from XAML to the model and back to XAML loses
            // nothing the writer emits.
            Assert.Equal(File.ReadAllText(xaml), File.ReadAllText(again));
        }

        [Fact]
        public void WrongExtensionWritesNothing()
        {
            var output = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.Equal(1, Program.Main(new[] { "quests.txt", output }));
            Assert.False(File.Exists(output));
        }
    }
}
