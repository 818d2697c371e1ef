/*
 * Loads a quest line from UTF-8 XAML text into its XAML model, then converts that model to a
 * QuestLine with ToQuestLine.
 */
using System.IO;
using System.Text;
using System.Xaml;
using fNbt;

namespace HQMFileConverter
{
    public sealed class XamlQuestLineReader : IQuestLineReader
    {
        private static readonly Encoding UTF8NoBOM = new UTF8Encoding(false);

        public QuestLine ReadQuestLine(Stream inputStream)
        {
            XamlQuestLine xamlQuestLine;
            // The schema context must see the model, fNbt, core and System.Xaml assemblies so that
            // every type named in the markup can resolve.
            var schemaContext = new XamlSchemaContext(new[]
            {
                typeof(XamlQuestLine).Assembly,
                typeof(NbtCompound).Assembly,
                typeof(object).Assembly,
                typeof(XamlServices).Assembly
            });
            var readerSettings = new XamlXmlReaderSettings
            {
                LocalAssembly = typeof(XamlQuestLine).Assembly
            };
            // leaveOpen is true, so the caller's stream stays open after reading.
            using (var stream = new StreamReader(inputStream, UTF8NoBOM, false, 4096, true))
            using (var reader = new XamlXmlReader(stream, schemaContext, readerSettings))
            {
                xamlQuestLine = (XamlQuestLine)XamlServices.Load(reader);
            }

            return xamlQuestLine.ToQuestLine();
        }
    }
}
