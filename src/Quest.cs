/*
 * One quest of the model; its list members that may be absent default to null, while Tasks and
 * ReputationRewards default to empty arrays.
 */
namespace HQMFileConverter
{
    public sealed class Quest
    {
        /// <summary>
        /// Also its index in QuestLine.Quests, since ToQuestLine puts each quest back at
        /// Quests[Id].
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int XPos { get; set; }
        public int YPos { get; set; }
        public bool IsBig { get; set; }
        public int QuestSetId { get; set; }
        public ItemStack Icon { get; set; } = null;
        /// <summary>
        /// Null when the quest has none; the reader tests expect OptionLinks and PickOneRewards to
        /// be null.
        /// </summary>
        public int[] RequiredQuestIds { get; set; } = null;
        public int[] OptionLinks { get; set; } = null;
        public RepeatType RepeatType { get; set; }
        public int RepeatIntervalHours { get; set; }
        public TriggerType TriggerType { get; set; }
        public int TriggerTaskCount { get; set; }
        public int? ModifiedParentRequirementCount { get; set; }
        public QuestTask[] Tasks { get; set; } = System.Array.Empty<QuestTask>();
        public ItemStack[] CommonRewards { get; set; } = null;
        public ItemStack[] PickOneRewards { get; set; } = null;
        public ReputationReward[] ReputationRewards { get; set; } = System.Array.Empty<ReputationReward>();
    }
}
