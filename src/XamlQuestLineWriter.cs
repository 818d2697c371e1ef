/*
 * Wraps a QuestLine in its XAML model and saves it as UTF-8 text without a byte order mark.
 */
using System.IO;
using System.Text;
using System.Xaml;

namespace HQMFileConverter
{
    public sealed class XamlQuestLineWriter : IQuestLineWriter
    {
        private static readonly Encoding UTF8NoBOM = new UTF8Encoding(false);

        public void WriteQuestLine(QuestLine questLine, Stream outputStream)
        {
            var xamlQuestLine = new XamlQuestLine(questLine);
            // Disposing the writer flushes the text; leaveOpen keeps outputStream open for the
            // caller.
            using (var stream = new StreamWriter(outputStream, UTF8NoBOM, 4096, true))
            {
                XamlServices.Save(stream, xamlQuestLine);
            }
        }
    }
}
