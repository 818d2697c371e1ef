/*
 * Root of the model that a reader produces and XamlQuestLineWriter writes; Quests is indexed by
 * quest Id and keeps null in the slot of a deleted quest.
 */
namespace HQMFileConverter
{
    public sealed class QuestLine
    {
        public int Version { get; set; }
        public string PassCode { get; set; }
        public string Description { get; set; }
        public QuestSet[] QuestSets { get; set; } = System.Array.Empty<QuestSet>();
        public Reputation[] Reputations { get; set; } = System.Array.Empty<Reputation>();
        public Quest[] Quests { get; set; } = System.Array.Empty<Quest>();
        public RewardBagTier[] Tiers { get; set; } = System.Array.Empty<RewardBagTier>();
        public RewardBag[] Bags { get; set; } = System.Array.Empty<RewardBag>();
    }
}
