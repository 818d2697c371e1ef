/*
 * Command-line entry point: chooses a reader by the input's extension, reads the whole quest line,
 * then writes it as XAML to the second path.
 */
using System;
using System.IO;

namespace HQMFileConverter
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            IQuestLineReader reader;
            // Needs exactly two arguments, and the extension test is case-sensitive.
            if (args.Length == 2 && args[0].EndsWith(".hqm"))
                reader = new HQMQuestLineReader();
            else if (args.Length == 2 && args[0].EndsWith(".xaml"))
                reader = new XamlQuestLineReader();
            else
            {
                Console.WriteLine("usage: HQMFileConverter <input.hqm|input.xaml> <output.xaml>");
                return 1;
            }

            QuestLine questLine;
            using (var input = File.OpenRead(args[0]))
                questLine = reader.ReadQuestLine(input);
            // File.Create truncates an existing output, so no old bytes remain past the new end.
            using (var output = File.Create(args[1]))
                new XamlQuestLineWriter().WriteQuestLine(questLine, output);
            return 0;
        }
    }
}
