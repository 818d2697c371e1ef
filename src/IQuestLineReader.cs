/*
 * Contract for turning a stream into a QuestLine, met by the HQM and XAML readers.
 */
using System.IO;

namespace HQMFileConverter
{
    public interface IQuestLineReader
    {
        QuestLine ReadQuestLine(Stream inputStream);
    }
}
