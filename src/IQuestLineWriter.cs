/*
 * Contract for writing a QuestLine to a stream, met by the XAML writer.
 */
using System.IO;

namespace HQMFileConverter
{
    public interface IQuestLineWriter
    {
        void WriteQuestLine(QuestLine questLine, Stream outputStream);
    }
}
