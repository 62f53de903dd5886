/*
 * Builds the test databases for one region and prints where they went. The first argument is
 * parsed as a RegionForDbCreation value and handed to TestSupport with the plain configuration,
 * together with the project and hydraulic directories. The three database paths come back through
 * the ref variables. The design table text file named after the project database is then echoed.
 * The exit code is 2 for a wrong argument count, 1 when parsing or creation throws (message on
 * stderr), and 0 otherwise.
 */
using System;
using System.IO;
using HydraRing.Database.TestUtils;

namespace HydraRing.Database.Example
{
    /// <summary>
    /// Creates the test database of a region: Example REGION PROJECTDIRECTORY HYDRAULICDIRECTORY
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Example REGION PROJECTDIRECTORY HYDRAULICDIRECTORY");
                return 2;
            }
            string projectDatabase = string.Empty;
            string configDatabase = string.Empty;
            string hlcdDatabase = string.Empty;
            try
            {
                // Enum.Parse matches names case-sensitively and also accepts numeric strings; an
                // unknown name throws and ends up in the catch below.
                RegionForDbCreation region = (RegionForDbCreation)Enum.Parse(typeof(RegionForDbCreation), args[0]);
                new TestSupport().CreateTestDatabase(region, ConfigurationForDbCreation.Plain,
                    ref projectDatabase, ref configDatabase, ref hlcdDatabase, args[1], args[2]);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            // The name is relative, so it resolves against the current directory: for example
            // …/project124.sqlite gives project124DesignTable.txt there.
            string designTable = Path.GetFileNameWithoutExtension(projectDatabase) + "DesignTable.txt";
            Console.WriteLine(string.Format("project: {0}", projectDatabase));
            Console.WriteLine(string.Format("configuration: {0}", configDatabase));
            Console.WriteLine(string.Format("HLCD: {0}", hlcdDatabase));
            Console.WriteLine(string.Format("{0}:", Path.GetFullPath(designTable)));
            Console.Write(File.ReadAllText(designTable));
            return 0;
        }
    }
}
