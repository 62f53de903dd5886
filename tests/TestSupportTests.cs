/*
 * Tests check TestSupport's database creation and DataProvider's resource errors against real
 * SQLite files. Each test gets its own temporary root, with project and hydraulic subfolders,
 * which also becomes the current directory because design table files are written there. Create
 * wraps the ref-parameter API and returns the project, configuration and HLCD paths in that order.
 * Query reads one scalar and also serves for plain statements. Dispose restores culture and
 * directory before deleting the root.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using HydraRing.Database.TestUtils;
using HydraRingAccess;
using Xunit;

// CreateDesignTableFile writes into the current directory, which each test sets to its own folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HydraRing.Database.TestUtils.Tests
{
    public class TestSupportTests : IDisposable
    {
        private const string Header = "SectionId, MechanismId, LayerId, AlternativeId, Beta, XCoordinate, YCoordinate";
        /// <summary>
        /// xUnit builds a new instance per test, so every test starts from a fresh, empty root.
        /// </summary>
        private readonly string root = Directory.CreateTempSubdirectory().FullName;
        private readonly string projectDirectory;
        private readonly string hydraulicDirectory;
        /// <summary>
        /// Captured before the constructor changes them so that Dispose can put both back.
        /// </summary>
        private readonly string orgDirectory = Directory.GetCurrentDirectory();
        private readonly CultureInfo orgCulture = CultureInfo.CurrentCulture;
        private readonly TestSupport support = new TestSupport();

        public TestSupportTests()
        {
            projectDirectory = Directory.CreateDirectory(Path.Combine(root, "project")).FullName;
            hydraulicDirectory = Directory.CreateDirectory(Path.Combine(root, "hydraulic")).FullName;
            Directory.SetCurrentDirectory(root);
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = orgCulture;
            Directory.SetCurrentDirectory(orgDirectory);
            // The current directory is moved off root first; deleting a directory still in use as
            // current can fail on Windows.
            Directory.Delete(root, true);
        }

        /// <summary>
        /// A null project means the default project directory. An empty projectDatabase leaves the
        /// database name to TestSupport; the ref local then carries back the chosen path.
        /// </summary>
        private string[] Create(RegionForDbCreation region, string projectDatabase, string hydraulic,
            string project = null, ConfigurationForDbCreation configuration = ConfigurationForDbCreation.Plain)
        {
            string configDatabase = string.Empty;
            string hlcdDatabase = string.Empty;
            support.CreateTestDatabase(region, configuration, ref projectDatabase,
                ref configDatabase, ref hlcdDatabase, project ?? projectDirectory, hydraulic);
            return new[] { projectDatabase, configDatabase, hlcdDatabase };
        }

        private static object Query(string database, string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + database, true))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    // ExecuteScalar yields the first column of the first row, or null for an
                    // insert.
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Joins the four table counts into one string, e.g. "1 1 1 1" after one region's data, so
        /// a single comparison checks every table.
        /// </summary>
        private const string Counts = "select (select count(*) from HydraulicModels) || ' ' || (select count(*) from Sections)"
            + " || ' ' || (select count(*) from DesignTables) || ' ' || (select count(*) from Files)";

        [Fact]
        public void CreateTestDatabaseBuildsEachRegionAndItsDesignTable()
        {
            // A comma culture shows that the design table is written with '.' as decimal separator.
            CultureInfo.CurrentCulture = new CultureInfo("nl-NL");
            foreach (RegionForDbCreation region in Enum.GetValues(typeof(RegionForDbCreation)))
            {
                // The region's numeric value appears both in the expected file name and as the
                // first design table field, e.g. 124 for UnittestProject.
                int number = (int)region;
                string[] paths = Create(region, string.Empty, hydraulicDirectory);
                Assert.Equal(Path.Combine(projectDirectory, string.Format("project{0}.sqlite", number)), paths[0]);
                Assert.True(File.Exists(paths[0]));
                Assert.Equal(Path.Combine(projectDirectory, "config.sqlite"), paths[1]);
                Assert.Equal(Path.Combine(hydraulicDirectory, "hlcd.sqlite"), paths[2]);
                // Under nl-NL, culture-based formatting would have given 1,5 and broken the
                // comma-separated line.
                Assert.Equal(new[] { "Calculation scheme", "1", Header, string.Format("{0}, 1, 1, 1, 1.5, 0.5, 0.5", number) },
                    File.ReadAllLines(string.Format("project{0}DesignTable.txt", number)));
            }
            // The creation call is expected to leave the caller's culture as it was.
            Assert.Equal("nl-NL", CultureInfo.CurrentCulture.Name);
        }

        [Theory]
        [InlineData("WTI2017", "HLCD.sqlite", "HLCD.sqlite")]
        [InlineData("PreProcessor", "HLCD.sqlite", "HLCD.sqlite")]
        [InlineData("plain", "HLCD.sqlite,HLCDGeneral.sqlite", "HLCDGeneral.sqlite")]
        [InlineData("plain", "HLCD.sqlite", "hlcd.sqlite")]
        [InlineData("WTI2017", "", "hlcd.sqlite")]
        public void CreateTestDatabaseChoosesTheHlcdDatabase(string directoryName, string files, string expected)
        {
            string hydraulic = Directory.CreateDirectory(Path.Combine(root, directoryName)).FullName;
            // RemoveEmptyEntries turns the empty case into no files at all, leaving only the
            // directory.
            foreach (string file in files.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                File.WriteAllText(Path.Combine(hydraulic, file), string.Empty);
            }
            // Assert.Equal compares strings exactly, so the expected HLCD.sqlite versus
            // hlcd.sqlite casing is part of what each case checks.
            Assert.Equal(Path.Combine(hydraulic, expected), Create(RegionForDbCreation.UnittestProject, string.Empty, hydraulic)[2]);
        }

        [Fact]
        public void CreateTestDatabaseFillsFromACallersSqlFile()
        {
            string sql = Path.Combine(projectDirectory, "case.sql");
            // One model, one section at (1.5, 2.5) and two design rows. Only section 7 has a
            // Sections row.
            File.WriteAllText(sql, "insert into HydraulicModels values (3);" +
                " insert into Sections values (7, 1.5, 2.5);" +
                " insert into DesignTables values (7, 1, 2, 3, 4.5);" +
                " insert into DesignTables values (8, 1, 2, 3, 5.5);");
            // The name is handed over untrimmed.
            string[] paths = Create(RegionForDbCreation.UnittestProject, sql + " ", hydraulicDirectory);
            // The database is expected to take the .sql file's base name with a .sqlite extension,
            // in the project directory.
            Assert.Equal(Path.Combine(projectDirectory, "case.sqlite"), paths[0]);
            // The second line carries model number 3. The only row expected joins section 7's
            // design values with its coordinates; the row for section 8, which lacks a section, is
            // not expected.
            Assert.Equal(new[] { "Calculation scheme", "3", Header, "7, 1, 2, 3, 4.5, 1.5, 2.5" },
                File.ReadAllLines("caseDesignTable.txt"));
        }

        [Fact]
        public void CreateTestDatabaseUsesASqliteNameAsGiven()
        {
            string own = Path.Combine(root, "own.sqlite");
            // The surrounding spaces are expected to be dropped from the returned path. The counts
            // check that the named file, not a default one, received the region's data.
            Assert.Equal(own, Create(RegionForDbCreation.UnittestProject, " " + own + " ", hydraulicDirectory)[0]);
            Assert.Equal("1 1 1 1", Query(own, Counts));
            Assert.False(File.Exists(Path.Combine(projectDirectory, "project124.sqlite")));
            Assert.Equal("124, 1, 1, 1, 1.5, 0.5, 0.5", File.ReadAllLines("ownDesignTable.txt")[3]);
        }

        [Fact]
        public void CreateTestDatabaseKeepsANewerDatabaseAndRebuildsAnOlderOne()
        {
            DateTime assemblyTime = File.GetLastWriteTime(typeof(TestSupport).Assembly.Location);
            string projectDatabase = Create(RegionForDbCreation.UnittestProject, string.Empty, hydraulicDirectory)[0];
            // Adds a second design row so that a kept database yields one line more in the design
            // table file.
            Query(projectDatabase, "insert into DesignTables values (124, 2, 1, 1, 2.5)");

            // A database newer than the assembly is expected to be reused, keeping the extra row:
            // 4 lines plus 1 gives 5.
            File.SetLastWriteTime(projectDatabase, assemblyTime.AddMinutes(1));
            Create(RegionForDbCreation.UnittestProject, string.Empty, hydraulicDirectory);
            Assert.Equal(5, File.ReadAllLines("project124DesignTable.txt").Length);

            // A database older than the assembly is expected to be rebuilt, dropping the extra row
            // back to 4 lines.
            File.SetLastWriteTime(projectDatabase, assemblyTime.AddMinutes(-1));
            Create(RegionForDbCreation.UnittestProject, string.Empty, hydraulicDirectory);
            Assert.Equal(4, File.ReadAllLines("project124DesignTable.txt").Length);
        }

        [Theory]
        [InlineData("", "h")]
        [InlineData(" ", "h")]
        [InlineData("p", "\0\0")]
        public void CreateTestDatabaseThrowsForAMissingDirectory(string project, string hydraulic)
        {
            // Assert.Throws requires the exact Exception type, so a derived exception here would
            // fail the test.
            Exception e = Assert.Throws<Exception>(() => Create(RegionForDbCreation.UnittestProject, string.Empty, hydraulic, project));
            Assert.Equal("projectDirectory and hydraulicDirectory are not specified, but are mandatory", e.Message);
        }

        [Fact]
        public void UnknownRegionOrConfigurationThrows()
        {
            Assert.Throws<ApplicationException>(() => Create((RegionForDbCreation)999, string.Empty, hydraulicDirectory));
            // The configuration comes from a plain cast of 1; only the ApplicationException is
            // checked.
            Assert.Throws<ApplicationException>(() => Create(RegionForDbCreation.UnittestProject, string.Empty,
                hydraulicDirectory, projectDirectory, (ConfigurationForDbCreation)1));
            string own = Path.Combine(root, "own.sqlite");
            support.CreateProjectDatabase(own);
            Assert.Throws<ApplicationException>(() => support.AddDataProjectDatabase((RegionForDbCreation)999, own));
            // A failed AddDataProjectDatabase is expected to leave every table empty, not partly
            // filled.
            Assert.Equal("0 0 0 0", Query(own, Counts));
        }

        [Fact]
        public void CreateProjectDatabaseGivesTheEmptySchemaAndAddDataFillsIt()
        {
            string own = Path.Combine(root, "own.sqlite");
            support.CreateProjectDatabase(own);
            Assert.Equal("0 0 0 0", Query(own, Counts));
            support.AddDataProjectDatabase(RegionForDbCreation.UnittestProject, own);
            Assert.Equal("1 1 1 1", Query(own, Counts));
            // Content is stored as bytes, so it is decoded as UTF-8, including the trailing
            // newline.
            Assert.Equal("Unit test project file\n",
                Encoding.UTF8.GetString((byte[])Query(own, "select Content from Files where FileName = 'UnittestProject.txt'")));
        }

        [Fact]
        public void DataProviderThrowsForAResourceThatIsNotEmbedded()
        {
            Assembly assembly = typeof(TestSupport).Assembly;
            string own = Path.Combine(root, "own.sqlite");
            support.CreateProjectDatabase(own);
            Exception e = Assert.Throws<ApplicationException>(() => DataProvider.ExecuteScript(assembly, own, "Missing.sql"));
            Assert.Contains("Missing.sql", e.Message);
            // A Files row whose name matches no embedded resource makes FillFiles throw with that
            // name in the message.
            Query(own, "insert into Files (FileName) values ('Missing.txt')");
            e = Assert.Throws<ApplicationException>(() => DataProvider.FillFiles(assembly, own));
            Assert.Contains("Missing.txt", e.Message);
        }
    }
}
