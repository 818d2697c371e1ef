/*
 * Round-trips quest lines through XAML. Each test parses the HQM test file, writes it to XAML text
 * through an in-memory stream decoded as UTF-8, and reads that text back. The second test also
 * sets name tags on an item and a reward before the round trip.
 */
using System.IO;
using System.Text;
using Xunit;

// Mono's System.Xaml shares type state that is not safe across threads, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HQMFileConverter.Tests
{
    public class XamlTests
    {
        private static string Write(QuestLine questLine)
        {
            var output = new MemoryStream();
            new XamlQuestLineWriter().WriteQuestLine(questLine, output);
            return Encoding.UTF8.GetString(output.ToArray());
        }

        private static QuestLine Read(string xaml) =>
            new XamlQuestLineReader().ReadQuestLine(new MemoryStream(Encoding.UTF8.GetBytes(xaml)));

        [Fact]
        public void QuestLineSurvivesXaml()
        {
            var questLine = HQMQuestLineReaderTests.Read(TestData.QuestLineFile());
            var xaml = Write(questLine);
            var back = Read(xaml);

            // Strict equivalence fails if either object has members the other lacks.
            Assert.Equivalent(questLine, back, strict: true);
            // Writing the read-back object must give identical text, so output is stable.
            Assert.Equal(xaml, Write(back));
        }

        [Fact]
        public void NameTagIsSetAndSurvivesXaml()
        {
            var questLine = HQMQuestLineReaderTests.Read(TestData.QuestLineFile());
            var icon = questLine.Quests[0].Icon;
            var reward = questLine.Quests[0].CommonRewards[0];
            // The reward starts without NBT, so setting its name tag must create NBT that reports
            // itself changed.
            Assert.Null(reward.NBT);

            icon.NameTag = "Shiny";
            reward.NameTag = "Prize";
            Assert.True(icon.NBT.Changed);
            Assert.True(reward.NBT.Changed);

            var back = Read(Write(questLine)).Quests[0];
            Assert.Equal("Shiny", back.Icon.NameTag);
            Assert.Equal("Prize", back.CommonRewards[0].NameTag);
            // The icon's stored bytes are gzip-compressed, so they are unzipped before comparing.
            Assert.Equal(TestData.ItemNbt("Shiny"), TestData.GUnzip(back.Icon.NBT.OriginalData));
        }
    }
}
