/*
 * Converts a QuestLine to its XAML form and back by reflection. Both the QuestLine constructor and
 * ToQuestLine run CopyProperties, which sets each target property from the source property of the
 * same name through Copy, and Copy recurses into lists, NBT and paired classes. Classes are paired
 * only by the Xaml prefix within the same namespace and assembly. A number, a string or a class
 * with no partner is handed over as the same object, so both forms share it. QuestCount keeps the
 * array length so that the gaps left by deleted quests can be rebuilt.
 */
using fNbt;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:HQMFileConverter", "HQMFileConverter")]

namespace HQMFileConverter
{
    /// <summary>
    /// The XAML form of a quest line. Each model class that holds arrays or item stacks has a form named "Xaml" + its
    /// name, with the properties of the same names: lists instead of arrays, no deleted quests (each quest goes back
    /// to the index of its Id) and NBT as base64 text of its gzip bytes; the other classes stand in the XAML as they are.
    /// Mono's XAML reader takes simple values from attributes only, and its writer puts a member into an attribute only
    /// before the first property element. Members are written in name order, those marked [ConstructorArgument] first,
    /// so each simple member of a form that also has list or object members is marked.
    /// </summary>
    public sealed class XamlQuestLine
    {
        public XamlQuestLine()
        {
        }

        public XamlQuestLine(QuestLine questLine)
        {
            // Quests is copied without its null entries, so [q0, null] becomes a one-item list;
            // QuestLine has no QuestCount, so that value is set below and keeps the 2.
            CopyProperties(questLine, this);
            this.QuestCount = questLine.Quests.Length;
        }

        [ConstructorArgument("version")] public int Version { get; set; }
        [ConstructorArgument("passCode")] public string PassCode { get; set; }
        [ConstructorArgument("description")] public string Description { get; set; }
        public List<XamlQuestSet> QuestSets { get; set; }
        public List<XamlReputation> Reputations { get; set; }
        [ConstructorArgument("questCount")] public int QuestCount { get; set; }
        public List<XamlQuest> Quests { get; set; }
        public List<RewardBagTier> Tiers { get; set; }
        public List<XamlRewardBag> Bags { get; set; }

        public QuestLine ToQuestLine()
        {
            // Here the type argument matters only for lists and NBT: the target class comes from
            // this object's own type name.
            var questLine = (QuestLine)Copy(this, typeof(QuestLine));
            var quests = questLine.Quests;
            // Puts each quest back at its Id: QuestCount 2 with one quest of Id 0 gives [q0,
            // null]. An Id outside 0 to QuestCount-1 throws IndexOutOfRangeException, and when two
            // quests share an Id the later one wins.
            questLine.Quests = new Quest[this.QuestCount];
            foreach (var quest in quests)
                questLine.Quests[quest.Id] = quest;
            return questLine;
        }

        /// <summary>
        /// Copies a value between the model and its XAML form, as the type that the other side's property has.
        /// </summary>
        private static object Copy(object value, Type type)
        {
            switch (value)
            {
                // Null stays null whatever the target type.
                case null:
                    return null;
                case NbtWrapper nbt:
                    // Any NbtWrapper becomes base64 text; unless it is Changed, its original gzip
                    // bytes are used, so unchanged NBT comes back byte for byte.
                    return Convert.ToBase64String(nbt.Changed ? new NbtFile(nbt.RootTag).SaveToBuffer(NbtCompression.GZip) : nbt.OriginalData);
                // Only text bound for an NbtWrapper property is decoded; other strings fall
                // through and, having no Xaml partner type, are returned unchanged.
                case string text when type == typeof(NbtWrapper):
                    var data = Convert.FromBase64String(text);
                    var file = new NbtFile();
                    file.LoadFromBuffer(data, NbtCompression.GZip);
                    return new NbtWrapper { OriginalData = data, RootTag = file.RootTag };
                // An array or list that does not already fit the target, such as Quest[] for a
                // List<XamlQuest> property, is rebuilt item by item; one that fits is passed
                // through as the same object.
                case IList list when !type.IsInstanceOfType(list):
                    // The element type of an array, or T of List<T>.
                    var itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    // Null items are dropped here, which is what removes deleted quests; it also
                    // shortens any other list that holds nulls.
                    var items = list.Cast<object>().Where(i => i != null).ToArray();
                    var array = Array.CreateInstance(itemType, items.Length);
                    for (var i = 0; i < items.Length; ++i)
                        array.SetValue(Copy(items[i], itemType), i);
                    // The filled array goes to the List<T> constructor that takes a collection.
                    return type.IsArray ? array : Activator.CreateInstance(type, array);
            }

            var sourceType = value.GetType();
            // Paired names differ only by the prefix, so Quest gives XamlQuest and XamlItemStack
            // gives ItemStack. The runtime type is used, so a task subclass maps to the Xaml class
            // named after it rather than to the abstract base.
            var name = sourceType.Name.StartsWith("Xaml") ? sourceType.Name.Substring(4) : "Xaml" + sourceType.Name;
            var targetType = sourceType.Assembly.GetType(sourceType.Namespace + "." + name);
            // With no partner, as for Int32, String or ReputationBar, the same object goes to the
            // other side.
            if (targetType == null)
                return value;
            // Needs a public parameterless constructor, which each shown concrete model and Xaml
            // class has.
            var target = Activator.CreateInstance(targetType);
            CopyProperties(value, target);
            return target;
        }

        private static void CopyProperties(object source, object target)
        {
            // Driven by the target's public properties: one with no same-named source property is
            // skipped and keeps its default.
            foreach (var property in target.GetType().GetProperties())
            {
                var sourceProperty = source.GetType().GetProperty(property.Name);
                // If the copied value does not fit the target property's type, SetValue throws.
                if (sourceProperty != null)
                    property.SetValue(target, Copy(sourceProperty.GetValue(source), property.PropertyType));
            }
        }
    }

    public sealed class XamlQuestSet
    {
        [ConstructorArgument("id")] public int Id { get; set; }
        [ConstructorArgument("name")] public string Name { get; set; }
        [ConstructorArgument("description")] public string Description { get; set; }
        public List<ReputationBar> ReputationBars { get; set; }
    }

    public sealed class XamlReputation
    {
        [ConstructorArgument("id")] public int Id { get; set; }
        [ConstructorArgument("name")] public string Name { get; set; }
        public List<ReputationMarker> Markers { get; set; }
    }

    public sealed class XamlQuest
    {
        [ConstructorArgument("id")] public int Id { get; set; }
        [ConstructorArgument("name")] public string Name { get; set; }
        [ConstructorArgument("description")] public string Description { get; set; }
        [ConstructorArgument("xPos")] public int XPos { get; set; }
        [ConstructorArgument("yPos")] public int YPos { get; set; }
        [ConstructorArgument("isBig")] public bool IsBig { get; set; }
        [ConstructorArgument("questSetId")] public int QuestSetId { get; set; }
        public XamlItemStack Icon { get; set; }
        public List<int> RequiredQuestIds { get; set; }
        public List<int> OptionLinks { get; set; }
        [ConstructorArgument("repeatType")] public RepeatType RepeatType { get; set; }
        [ConstructorArgument("repeatIntervalHours")] public int RepeatIntervalHours { get; set; }
        [ConstructorArgument("triggerType")] public TriggerType TriggerType { get; set; }
        [ConstructorArgument("triggerTaskCount")] public int TriggerTaskCount { get; set; }
        [ConstructorArgument("modifiedParentRequirementCount")] public int? ModifiedParentRequirementCount { get; set; }
        public List<XamlQuestTask> Tasks { get; set; }
        public List<XamlItemStack> CommonRewards { get; set; }
        public List<XamlItemStack> PickOneRewards { get; set; }
        public List<ReputationReward> ReputationRewards { get; set; }
    }

    public abstract class XamlQuestTask
    {
        [ConstructorArgument("taskType")] public QuestTaskType TaskType { get; set; }
        [ConstructorArgument("name")] public string Name { get; set; }
        [ConstructorArgument("description")] public string Description { get; set; }
    }

    public sealed class XamlItemQuestTask : XamlQuestTask
    {
        public List<XamlItemRequirement> Requirements { get; set; }
    }

    public sealed class XamlLocationQuestTask : XamlQuestTask
    {
        public List<XamlLocationRequirement> Requirements { get; set; }
    }

    public sealed class XamlMobQuestTask : XamlQuestTask
    {
        public List<XamlMobRequirement> Requirements { get; set; }
    }

    /// <summary>
    /// Not sealed, because XamlReputationKillQuestTask extends it with KillCount.
    /// </summary>
    public class XamlReputationTargetQuestTask : XamlQuestTask
    {
        /// <summary>
        /// ReputationTargetRequirement has no Xaml form, so the model's objects are stored as they
        /// are.
        /// </summary>
        public List<ReputationTargetRequirement> Requirements { get; set; }
    }

    public sealed class XamlReputationKillQuestTask : XamlReputationTargetQuestTask
    {
        [ConstructorArgument("killCount")] public int KillCount { get; set; }
    }

    public sealed class XamlDeathQuestTask : XamlQuestTask
    {
        /// <summary>
        /// Left unmarked because this form has no list or object member, so every member can go
        /// into an attribute.
        /// </summary>
        public int DeathCount { get; set; }
    }

    public sealed class XamlItemRequirement
    {
        public XamlItemStack ItemStack { get; set; }
        [ConstructorArgument("type")] public ItemType Type { get; set; }
        [ConstructorArgument("amount")] public int Amount { get; set; }
        [ConstructorArgument("precisionId")] public string PrecisionId { get; set; }
    }

    public sealed class XamlLocationRequirement
    {
        public XamlItemStack Icon { get; set; }
        [ConstructorArgument("name")] public string Name { get; set; }
        [ConstructorArgument("xPos")] public int XPos { get; set; }
        [ConstructorArgument("yPos")] public int YPos { get; set; }
        [ConstructorArgument("zPos")] public int ZPos { get; set; }
        [ConstructorArgument("radius")] public int Radius { get; set; }
        [ConstructorArgument("visibility")] public Visibility Visibility { get; set; }
        [ConstructorArgument("dimensionId")] public int DimensionId { get; set; }
    }

    public sealed class XamlMobRequirement
    {
        public XamlItemStack Icon { get; set; }
        [ConstructorArgument("mobName")] public string MobName { get; set; }
        [ConstructorArgument("mobID")] public string MobID { get; set; }
        [ConstructorArgument("amount")] public int Amount { get; set; }
        [ConstructorArgument("isExact")] public bool IsExact { get; set; }
    }

    public sealed class XamlRewardBag
    {
        [ConstructorArgument("id")] public int Id { get; set; }
        [ConstructorArgument("name")] public string Name { get; set; }
        [ConstructorArgument("tierId")] public int TierId { get; set; }
        public List<XamlItemStack> Rewards { get; set; }
        /// <summary>
        /// Marked even though it follows Rewards, so that it is still written before the list.
        /// </summary>
        [ConstructorArgument("limit")] public int? Limit { get; set; }
    }

    public sealed class XamlItemStack
    {
        /// <summary>
        /// With no list or object member, nothing here needs marking, so all four go into
        /// attributes.
        /// </summary>
        public string ItemId { get; set; }
        public int? Size { get; set; }
        public int Damage { get; set; }
        public string NBT { get; set; }
    }
}
