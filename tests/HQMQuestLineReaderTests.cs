/*
 * Reads TestData's hand-packed file through HQMQuestLineReader and checks a value from each
 * section and from each task kind, then checks that a wrong version is refused.
 */
using System;
using System.IO;
using Xunit;

namespace HQMFileConverter.Tests
{
    public class HQMQuestLineReaderTests
    {
        internal static QuestLine Read(byte[] data) => new HQMQuestLineReader().ReadQuestLine(new MemoryStream(data));

        [Fact]
        public void ReadsEverySectionAndTaskType()
        {
            var ql = Read(TestData.QuestLineFile());
            Assert.Equal("pass", ql.PassCode);
            // -7 comes back intact, so 32-bit fields keep their sign.
            Assert.Equal(-7, ql.QuestSets[0].ReputationBars[0].Data);
            Assert.Equal("Neutral", ql.Reputations[0].Markers[0].Name);
            Assert.Equal(100, ql.Reputations[0].Markers[1].Value);
            // Quest 1 is deleted in the data, so its slot stays null rather than the array closing
            // up.
            Assert.Null(ql.Quests[1]);
            Assert.Equal(Color.Lime, ql.Tiers[0].Color);
            Assert.Equal(4, ql.Bags[0].Limit);

            var q = ql.Quests[0];
            Assert.Equal("Golden", q.Icon.NameTag);
            Assert.Equal(new[] { 1 }, q.RequiredQuestIds);
            // Absent lists read as null, not as empty arrays.
            Assert.Null(q.OptionLinks);
            Assert.Equal(24, q.RepeatIntervalHours);
            Assert.Equal(3, q.TriggerTaskCount);
            Assert.Equal(2, q.ModifiedParentRequirementCount);
            Assert.Equal(2, q.CommonRewards[0].Size);
            Assert.Null(q.PickOneRewards);
            Assert.Equal(10, q.ReputationRewards[0].Value);

            // The first item requirement carries a precision id; the second has only NBT, read
            // into an item stack with its name tag.
            var items = Assert.IsType<ItemQuestTask>(q.Tasks[0]).Requirements;
            Assert.Equal("ORE_DICTIONARY", items[0].PrecisionId);
            Assert.Equal("Water", items[1].ItemStack.NameTag);
            Assert.Equal(-1, Assert.IsType<LocationQuestTask>(q.Tasks[2]).Requirements[0].DimensionId);
            Assert.True(Assert.IsType<MobQuestTask>(q.Tasks[5]).Requirements[0].IsExact);
            Assert.Equal(5, Assert.IsType<DeathQuestTask>(q.Tasks[6]).DeathCount);
            Assert.Equal(1, Assert.IsType<ReputationTargetQuestTask>(q.Tasks[7]).Requirements[0].LowerBound);
            Assert.Equal(7, Assert.IsType<ReputationKillQuestTask>(q.Tasks[8]).KillCount);
            // Tasks keep the order they were written in, one of each type value from 0 to 8.
            Assert.Equal(
                new[] { QuestTaskType.Consume, QuestTaskType.Craft, QuestTaskType.Location, QuestTaskType.QDS, QuestTaskType.Detection,
                    QuestTaskType.KillMobs, QuestTaskType.Deaths, QuestTaskType.Reputation, QuestTaskType.KillReputation },
                Array.ConvertAll(q.Tasks, t => t.TaskType));
        }

        [Fact]
        public void OtherVersionThrows()
        {
            // A single byte is enough because version 21 is refused before anything further is
            // read, which would otherwise run out of data.
            var e = Assert.Throws<NotSupportedException>(() => Read(new byte[] { 21 }));
            Assert.Equal("Version must be 22.", e.Message);
        }
    }
}
