/*
 * Decodes a quest line from a packed binary stream into the QuestLine object model in a single
 * forward pass. ReadQuestLine layers a BitStreamReader over a BinaryReader and reads, in fixed
 * order, the header, quest sets, reputations, quests with their tasks and rewards, reward bag
 * tiers and reward bags. No value carries a tag, so each one is located only by everything read
 * before it: the order and the arguments of the read calls together define the format. Optional
 * parts sit behind a boolean read just before them, and every array length is read before its
 * elements.
 */
using System;
using System.IO;
using System.Text;

namespace HQMFileConverter
{
    public sealed class HQMQuestLineReader : IQuestLineReader
    {
        /// <summary>
        /// 读取HQM格式的任务分支。
        /// </summary>
        public QuestLine ReadQuestLine(Stream inputStream)
        {
            // The third argument leaves inputStream open when the reader is disposed, so the
            // caller keeps ownership of the stream and must close it.
            using (var br = new BinaryReader(inputStream, Encoding.ASCII, true))
            {
                var r = new BitStreamReader(br);
                var ql = new QuestLine();
                // Only version 22 is accepted; any other value ends the read with
                // NotSupportedException before anything else is consumed.
                ql.Version = r.ReadInt32(8);
                if (ql.Version != 22)
                    throw new NotSupportedException("Version must be 22.");

                ql.PassCode = r.ReadString(7);
                ql.Description = r.ReadString(16);

                // A quest set's Id is its position in this array rather than a value from the
                // stream.
                ql.QuestSets = new QuestSet[r.ReadInt32(5)];
                for (var i = 0; i < ql.QuestSets.Length; ++i)
                {
                    var qs = ql.QuestSets[i] = new QuestSet();
                    qs.Id = i;
                    qs.Name = r.ReadString(5);
                    qs.Description = r.ReadString(16);

                    // Each set's reputation bars come right after its name and description, and
                    // each bar is kept as one raw integer in Data without being unpacked here.
                    var rbs = qs.ReputationBars = new ReputationBar[r.ReadInt32(8)];
                    for (var j = 0; j < rbs.Length; ++j)
                    {
                        rbs[j] = new ReputationBar { Data = r.ReadInt32(32) };
                    }
                }

                ql.Reputations = new Reputation[r.ReadInt32(8)];
                for (var i = 0; i < ql.Reputations.Length; ++i)
                {
                    var rep = ql.Reputations[i] = new Reputation();
                    // Unlike quest sets, reputation ids are read from the stream, so they need not
                    // equal the array index.
                    rep.Id = r.ReadInt32(8);
                    rep.Name = r.ReadString(5);
                    // The default marker's name precedes the marker count and becomes Markers[0]
                    // with value 0; for example, a count of 2 gives a three-entry array whose
                    // entries 1 and 2 are read below.
                    var defName = r.ReadString(5);
                    var markerCount = r.ReadInt32(5);
                    rep.Markers = new ReputationMarker[markerCount + 1];
                    rep.Markers[0] = new ReputationMarker
                    {
                        Name = defName,
                        Value = 0
                    };

                    for (var j = 1; j < rep.Markers.Length; ++j)
                    {
                        var rm = rep.Markers[j] = new ReputationMarker();
                        rm.Name = r.ReadString(5);
                        rm.Value = r.ReadInt32(32);
                    }
                }

                // The count is of slots, not quests: each slot opens with a presence flag, and a
                // false flag leaves that entry null, so code walking Quests has to skip nulls.
                // Example: a count of 3 with flags true, false, true gives quests with Id 0 and 2
                // and a null at index 1.
                ql.Quests = new Quest[r.ReadInt32(10)];
                for (var i = 0; i < ql.Quests.Length; ++i)
                {
                    if (!r.ReadBoolean())
                        continue;
                    var q = ql.Quests[i] = new Quest();
                    q.Id = i;
                    q.Name = r.ReadString(5);
                    q.Description = r.ReadString(16);

                    q.XPos = r.ReadInt32(9);
                    q.YPos = r.ReadInt32(8);
                    q.IsBig = r.ReadBoolean();
                    q.QuestSetId = r.ReadInt32(5);

                    // Icons are stored without a stack size, so Size stays null here; reward
                    // stacks further down do carry one.
                    if (r.ReadBoolean())
                    {
                        var icon = q.Icon = new ItemStack();
                        icon.ItemId = r.ReadString(16);
                        icon.Damage = r.ReadInt32(16);
                        icon.NBT = r.ReadNBT();
                    }

                    // Required quest ids and option links are each an optional counted list of
                    // ints; when a flag is false the property is not assigned.
                    if (r.ReadBoolean())
                    {
                        var reqs = q.RequiredQuestIds = new int[r.ReadInt32(10)];
                        for (var j = 0; j < reqs.Length; ++j)
                            reqs[j] = r.ReadInt32(10);
                    }

                    if (r.ReadBoolean())
                    {
                        var optionLinks = q.OptionLinks = new int[r.ReadInt32(10)];
                        for (var j = 0; j < optionLinks.Length; ++j)
                            optionLinks[j] = r.ReadInt32(10);
                    }

                    // Only Interval and Cooldown carry an hour count; for None and Instant nothing
                    // more is read, and reading it anyway would shift every later value.
                    q.RepeatType = (RepeatType)r.ReadInt32(2);
                    if (q.RepeatType == RepeatType.Cooldown || q.RepeatType == RepeatType.Interval)
                    {
                        q.RepeatIntervalHours = r.ReadInt32(32);
                    }

                    // A task count follows only for the TaskCount trigger.
                    q.TriggerType = (TriggerType)r.ReadInt32(2);
                    if (q.TriggerType == TriggerType.TaskCount)
                    {
                        q.TriggerTaskCount = r.ReadInt32(4);
                    }

                    // The parent requirement override is present only when its flag is set.
                    if (r.ReadBoolean())
                    {
                        q.ModifiedParentRequirementCount = r.ReadInt32(10);
                    }

                    // Each task is a common header of type, name and description followed by a
                    // payload whose layout depends on the type; name and description are read
                    // first and attached after the switch, once t exists.
                    var ts = q.Tasks = new QuestTask[r.ReadInt32(4)];
                    for (var j = 0; j < ts.Length; ++j)
                    {
                        var taskType = (QuestTaskType)r.ReadInt32(4);
                        var name = r.ReadString(5);
                        var desc = r.ReadString(16);
                        QuestTask t = null;

                        // Every handled case must assign t, because t is dereferenced straight
                        // after the switch.
                        switch (taskType)
                        {
                            case QuestTaskType.Detection:
                            case QuestTaskType.QDS:
                            case QuestTaskType.Craft:
                            case QuestTaskType.Consume:
                                {
                                    ItemQuestTask it;
                                    t = it = new ItemQuestTask();
                                    // Detection, QDS, Craft and Consume tasks share this item
                                    // requirement layout.
                                    var irs = it.Requirements = new ItemRequirement[r.ReadInt32(6)];
                                    for (var k = 0; k < irs.Length; ++k)
                                    {
                                        var ir = irs[k] = new ItemRequirement();
                                        ir.ItemStack = new ItemStack();
                                        // True marks an item, stored as id, damage, NBT, amount
                                        // and precision id; false marks a fluid, of which only NBT
                                        // is stored. The ItemStack is created before the branch,
                                        // so a fluid requirement still has one, with ItemId left
                                        // null.
                                        if (r.ReadBoolean())
                                        {
                                            ir.Type = ItemType.Item;
                                            ir.ItemStack.ItemId = r.ReadString(16);
                                            ir.ItemStack.Damage = r.ReadInt32(16);
                                            ir.ItemStack.NBT = r.ReadNBT();
                                            ir.Amount = r.ReadInt32(32);
                                            ir.PrecisionId = r.ReadString(30);
                                        }
                                        else
                                        {
                                            ir.Type = ItemType.Fluid;
                                            ir.ItemStack.NBT = r.ReadNBT();
                                        }
                                    }

                                    break;
                                }
                            case QuestTaskType.Location:
                                {
                                    LocationQuestTask lt;
                                    t = lt = new LocationQuestTask();
                                    var lrs = lt.Requirements = new LocationRequirement[r.ReadInt32(3)];
                                    for (var k = 0; k < lrs.Length; ++k)
                                    {
                                        var lr = lrs[k] = new LocationRequirement();
                                        // The icon is optional, while the name, three coordinates,
                                        // radius, visibility and dimension after it are always
                                        // present.
                                        if (r.ReadBoolean())
                                        {
                                            var icon = lr.Icon = new ItemStack();
                                            icon.ItemId = r.ReadString(16);
                                            icon.Damage = r.ReadInt32(16);
                                            icon.NBT = r.ReadNBT();
                                        }

                                        lr.Name = r.ReadString(5);
                                        lr.XPos = r.ReadInt32(32);
                                        lr.YPos = r.ReadInt32(32);
                                        lr.ZPos = r.ReadInt32(32);
                                        lr.Radius = r.ReadInt32(32);
                                        lr.Visibility = (Visibility)r.ReadInt32(2);
                                        lr.DimensionId = r.ReadInt32(32);
                                    }

                                    break;
                                }
                            case QuestTaskType.KillMobs:
                                {
                                    MobQuestTask mt;
                                    t = mt = new MobQuestTask();
                                    var mrs = mt.Requirements = new MobRequirement[r.ReadInt32(3)];
                                    for (var k = 0; k < mt.Requirements.Length; ++k)
                                    {
                                        var mr = mrs[k] = new MobRequirement();
                                        // Mob requirements follow the same pattern: an optional
                                        // icon, then name, mob id, amount and exactness flag.
                                        if (r.ReadBoolean())
                                        {
                                            var icon = mr.Icon = new ItemStack();
                                            icon.ItemId = r.ReadString(16);
                                            icon.Damage = r.ReadInt32(16);
                                            icon.NBT = r.ReadNBT();
                                        }
                                        mr.MobName = r.ReadString(5);
                                        mr.MobID = r.ReadString(10);
                                        mr.Amount = r.ReadInt32(16);
                                        mr.IsExact = r.ReadBoolean();
                                    }

                                    break;
                                }
                            case QuestTaskType.Reputation:
                            case QuestTaskType.KillReputation:
                                {
                                    // Both reputation task kinds read the same requirement list;
                                    // the kill variant then adds a kill count after the whole
                                    // list.
                                    var rt = taskType == QuestTaskType.Reputation
                                        ? new ReputationTargetQuestTask()
                                        : new ReputationKillQuestTask();
                                    t = rt;
                                    var rrs = rt.Requirements = new ReputationTargetRequirement[r.ReadInt32(3)];
                                    for (var k = 0; k < rrs.Length; ++k)
                                    {
                                        var rr = rrs[k] = new ReputationTargetRequirement();
                                        rr.ReputationId = r.ReadInt32(8);
                                        // Each bound has its own presence flag, and an absent
                                        // bound stays null.
                                        if (r.ReadBoolean())
                                        {
                                            rr.LowerBound = r.ReadInt32(5);
                                        }
                                        if (r.ReadBoolean())
                                        {
                                            rr.UpperBound = r.ReadInt32(5);
                                        }
                                        rr.Inverted = r.ReadBoolean();
                                    }

                                    // The cast holds because rt was built as a
                                    // ReputationKillQuestTask for this task type.
                                    if (taskType == QuestTaskType.KillReputation)
                                    {
                                        ((ReputationKillQuestTask)rt).KillCount = r.ReadInt32(12);
                                    }

                                    break;
                                }
                            case QuestTaskType.Deaths:
                                {
                                    DeathQuestTask dt;
                                    t = dt = new DeathQuestTask();
                                    // Death tasks carry only this count and no requirement list.
                                    dt.DeathCount = r.ReadInt32(12);

                                    break;
                                }
                        }

                        t.TaskType = taskType;
                        t.Name = name;
                        t.Description = desc;
                        ts[j] = t;
                    }

                    // Common and pick-one rewards are optional lists of full stacks read as id,
                    // size, damage, NBT; size comes before damage here, unlike in icons.
                    if (r.ReadBoolean())
                    {
                        var rs = q.CommonRewards = new ItemStack[r.ReadInt32(3)];
                        for (var j = 0; j < rs.Length; ++j)
                        {
                            var reward = rs[j] = new ItemStack();
                            reward.ItemId = r.ReadString(16);
                            reward.Size = r.ReadInt32(16);
                            reward.Damage = r.ReadInt32(16);
                            reward.NBT = r.ReadNBT();
                        }
                    }

                    if (r.ReadBoolean())
                    {
                        var rs = q.PickOneRewards = new ItemStack[r.ReadInt32(3)];
                        for (var j = 0; j < rs.Length; ++j)
                        {
                            var reward = rs[j] = new ItemStack();
                            reward.ItemId = r.ReadString(16);
                            reward.Size = r.ReadInt32(16);
                            reward.Damage = r.ReadInt32(16);
                            reward.NBT = r.ReadNBT();
                        }
                    }

                    // Reputation rewards have no presence flag: the count is always read, and a
                    // count of zero gives an empty array.
                    q.ReputationRewards = new ReputationReward[r.ReadInt32(3)];
                    for (var j = 0; j < q.ReputationRewards.Length; ++j)
                    {
                        var rr = q.ReputationRewards[j] = new ReputationReward();
                        rr.Id = r.ReadInt32(8);
                        rr.Value = r.ReadInt32(32);
                    }
                }

                // Tiers follow the last quest slot; each has a name, a color and five weights in
                // Basic to Legendary order.
                ql.Tiers = new RewardBagTier[r.ReadInt32(7)];
                for (var i = 0; i < ql.Tiers.Length; ++i)
                {
                    var t = ql.Tiers[i] = new RewardBagTier();
                    t.Name = r.ReadString(5);
                    t.Color = (Color)r.ReadInt32(4);
                    t.BasicWeight = r.ReadInt32(19);
                    t.GoodWeight = r.ReadInt32(19);
                    t.GreaterWeight = r.ReadInt32(19);
                    t.EpicWeight = r.ReadInt32(19);
                    t.LegendaryWeight = r.ReadInt32(19);
                }

                // Bag ids come from the stream, and TierId is stored as read without being checked
                // against Tiers.
                ql.Bags = new RewardBag[r.ReadInt32(10)];
                for (var i = 0; i < ql.Bags.Length; ++i)
                {
                    var bag = ql.Bags[i] = new RewardBag();
                    bag.Id = r.ReadInt32(10);
                    bag.Name = r.ReadString(5);
                    bag.TierId = r.ReadInt32(7);
                    var rs = bag.Rewards = new ItemStack[r.ReadInt32(6)];
                    for (var j = 0; j < rs.Length; ++j)
                    {
                        var reward = rs[j] = new ItemStack();
                        reward.ItemId = r.ReadString(16);
                        reward.Size = r.ReadInt32(16);
                        reward.Damage = r.ReadInt32(16);
                        reward.NBT = r.ReadNBT();
                    }

                    // Limit stays null unless its flag is set.
                    if (r.ReadBoolean())
                    {
                        bag.Limit = r.ReadInt32(10);
                    }
                }

                // Nothing checks that the stream is exhausted, so any data after the last bag is
                // left unread.
                return ql;
            }
        }
    }
}
