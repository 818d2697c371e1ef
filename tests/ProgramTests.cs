using System.IO;
using Xunit;

namespace HQMFileConverter.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void ConvertsHqmToXaml()
        {
            var input = Path.GetTempFileName() + ".hqm";
            var output = Path.GetTempFileName();
            File.WriteAllBytes(input, TestData.QuestLineFile());
            File.WriteAllText(output, new string('x', 100000));

            Assert.Equal(0, Program.Main(new[] { input, output }));
            using (var stream = File.OpenRead(output))
                Assert.Equal("A quest line", new XamlQuestLineReader().ReadQuestLine(stream).Description);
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
