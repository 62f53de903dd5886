/*
 * Builds SQLite project databases for tests from SQL scripts, then writes a text dump of each
 * database's design tables. CreateTestDatabase works out the project, configuration and HLCD paths
 * and returns them through its ref parameters. It deletes a project file that is older than the
 * executing assembly. When the file is missing, it runs the schema script through
 * CreateProjectDatabase, then fills the database either with the region's script through
 * AddDataProjectDatabase or through DataProvider.CreateProjectDatabaseFromSql. The two enums pick
 * the region and configuration, and GetProjectFilename, GetConfigurationFilename and
 * AddDataProjectDatabase turn them into file and script names. Every call ends with
 * CreateDesignTableFile reading the resulting database.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using HydraRingAccess;

namespace HydraRing.Database.TestUtils
{
    #region enums
    /// <remarks>values to create specific project.sqlite with some data in it, used in several unittests </remarks>
    public enum RegionForDbCreation
    {
        /// <summary>
        /// Each member's value is also the number in its project file name from GetProjectFilename,
        /// so TC_DKPiping2017 = 100 maps to project100.sqlite. A new member needs a case there and
        /// in AddDataProjectDatabase, otherwise both methods throw ApplicationException for it.
        /// </summary>
        TC_DKPiping2017 = 100,
        DKR50_full2017 = 101,
        IntegrationForeland2017 = 102,
        TC_MHW2017 = 103,
        TC_MHWAutomat2017 = 104,
        TC_HBN2017 = 105,
        TC_HBNAutomat2017 = 106,
        TC_Qvariant2017 = 107,
        TC_QvariantAutomat2017 = 108,
        TC_SpectralWavePeriod2017 = 109,
        TC_WaterLevel2017 = 110,
        TC_WaveHeight2017 = 111,
        TC_WaveHeightAutomat2017 = 112,
        TC_WavePeakPeriod2017 = 113,
        TC_KWConstrFalenLageDrempelKwad2017 = 114,
        TC_KWConstrFalenLageDrempelLin2017 = 115,
        TC_KWConstrFalenVerdrKokKwad2017 = 116,
        TC_KWConstrFalenVerdrKokLin2017 = 117,
        TC_KWNietSluitenLageDrem2017 = 118,
        TC_KWNietSluitenVerdrKok2017 = 119,
        TC_KWNietSluitenVertWand2017 = 120,
        TC_KWOverslag2017 = 121,
        UnittestProject2017 = 122,
        TC_PerformanceSQLOutput = 123,
        UnittestProject = 124,
        TC_QCritical2017 = 125,
        /// <summary>
        /// Values 1 to 17 are declared after 100 to 125; with explicit values the declaration order
        /// has no effect, only the numbers and the switch cases matter.
        /// </summary>
        BovenRijn2017 = 1,
        BovenMaas2017 = 2,
        BenedenRijn2017 = 3,
        BenedenMaas2017 = 4,
        IJsseldelta2017 = 5,
        Vechtdelta2017 = 6,
        IJsselmeer2017 = 7,
        Markermeer2017 = 8,
        WaddenzeeOost2017 = 9,
        WaddenzeeWest2017 = 10,
        HollandseKustNoord2017 = 11,
        HollandseKustMidden2017 = 12,
        HollandseKustZuid2017 = 13,
        Oosterschelde2017 = 14,
        Westerschelde2017 = 15,
        Duinen2017 = 16,
        Europoort2017 = 17,
        /// <summary>
        /// This block of six members maps to project200.sqlite through project205.sqlite.
        /// </summary>
        PreprocessClosures2017 = 200,
        UncertaintyOutIntegration2017 = 201,
        PreprocessorLocalWaterLevel2017 = 202,
        RunPreprocessorLocalWaterLevel2017 = 203,
        RunPreprocessorLocalWLClosures2017 = 204,
        PreprocessorLocalWLTidalRhine2017 = 205,
        APT2017 = 400,
        BasicStochast2017 = 401,
        CalculationSchemes2017 = 402,
        DuneErosion2017 = 403,
        HBN2017 = 404,
        IntegrationDuneErosion2017 = 405,
        IntegrationInterpolateHydraulics = 406,
        IntegrationPiping2017 = 407,
        IntegrationStrucConstrFail2017 = 408,
        IntegrationStrucNotClosing2017 = 409,
        IntegrationStrucOvertop2017 = 410,
        IntegrationStrucPiping = 411,
        LakeRegions2017 = 412,
        Macrostability2017 = 413,
        Macrostability2017Version1 = 414,
        MHWDunes2017 = 415,
        OvertoppingRTO2017 = 416,
        Piping2017 = 417,
        PipingAll2017 = 418,
        Qvariant2017 = 419,
        SpectralWavePeriod2017 = 420,
        StrucConstrFail2017 = 421,
        StrucConstrFailAll2017 = 422,
        StrucNotClosing2017 = 423,
        StrucNotClosingAll2017 = 424,
        StrucOvertop2017 = 425,
        StrucOvertopAll2017 = 426,
        StrucPiping = 427,
        UnitTestRingComputation = 428,
        WaterLevel2017 = 429,
        WaveHeight2017 = 430,
        WavePeakPeriod2017 = 431,
        /// <summary>
        /// No member takes 432 or 433; these last three map to project434.sqlite through
        /// project436.sqlite.
        /// </summary>
        StrucOvertopRealCases = 434,
        StrucNotClosingRealCases = 435,
        StrucConstrFailRealCases = 436,
    }

    /// <remarks>configurations for which the configuration database name is determined</remarks>
    public enum ConfigurationForDbCreation
    {
        /// <summary>
        /// The only configuration member; GetConfigurationFilename maps it to config.sqlite, and
        /// any other cast value throws there.
        /// </summary>
        Plain,
    }
    #endregion

    /// <summary>
    /// Stateless helper with no fields: each method works only from its arguments, the executing
    /// assembly and the file system. CreateTestDatabase is virtual, so a derived test class can
    /// replace the whole setup sequence.
    /// </summary>
    public class TestSupport
    {
        #region Create Test DB from Sql
        /// <summary>
        /// In case the executing assembly is newer than the project database file,
        /// the project database gets deleted, because it is an artefact from the building of a prev version
        /// Then the project database gets created again with the tables
        /// and is filled with the Sql data for the region
        /// </summary>
        /// <param name="regionForDbCreation">region for which the project database is created</param>
        /// <param name="configurationForDbCreation">configuration for which the configuration database name is determined</param>
        /// <param name="projectDatabase">project database name in which sql data is filled</param>
        /// <param name="configDatabase">configuration database name</param>
        /// <param name="hlcdDatabase">fabricated databasename</param>
        /// <param name="projectDirectory">projectDirectory is the project directory that is specified in the HydraulicDataDirectoryUnitTests.xml</param>
        /// <param name="hydraulicDirectory">directory holding the HLCD database</param>
        public virtual void CreateTestDatabase( RegionForDbCreation regionForDbCreation,
                                                  ConfigurationForDbCreation configurationForDbCreation,
                                                  ref string projectDatabase,
                                                  ref string configDatabase,
                                                  ref string hlcdDatabase,
                                                  string projectDirectory,
                                                  string hydraulicDirectory
            )
        {
            // Decides which HLCD file name is tried first. "WTI2017" and "issue" are matched
            // case-sensitively and "preprocessor" in any case. For example, D:\hyd\WTI2017 and
            // C:\Data\PreProcessor\x give true, while d:\hyd\wti2017 gives false.
            bool runningWTI2017 = hydraulicDirectory.Contains("WTI2017") || hydraulicDirectory.Contains("issue") || hydraulicDirectory.ToLower().Contains("preprocessor");
            // First HLCD candidate when the hydraulic directory matches none of the markers tested
            // in runningWTI2017.
            const string hydraDbFilename = "HLCDGeneral.sqlite";
            string hydraDbFilenamePostSclIt = "HLCD.sqlite";
            // Trailing NUL characters are stripped from both directories before anything else, so
            // the emptiness check and the path joins below see only the real text. The parameters
            // are not ref, so the caller's variables keep their original strings.
            projectDirectory = projectDirectory.TrimEnd('\0');
            //For testing the 2017-release the tests for both htc (DatabaseRead?) and frm use a different HLCD database.
            hydraulicDirectory = hydraulicDirectory.TrimEnd('\0');
            // Whitespace-only directories count as missing here: for example "  \0\0" becomes "  "
            // after TrimEnd and "" after Trim, so the exception is thrown.
            if (string.IsNullOrEmpty(projectDirectory.Trim()) || string.IsNullOrEmpty(hydraulicDirectory.Trim()))
            {
                throw new Exception("projectDirectory and hydraulicDirectory are not specified, but are mandatory");
            }
            // Only this trimmed hydraulic directory is used to build the HLCD candidate paths
            // below.
            string hlcdDirectory = hydraulicDirectory.Trim();

            // Keeps the caller's untouched value before projectDatabase is rewritten; only the
            // .sql branch uses it, passing it on to DataProvider.CreateProjectDatabaseFromSql.
            string projectDatabaseFileName = projectDatabase;
            // True means the schema script is followed by the region fill script; the .sql branch
            // sets it to false so that the database is filled from the caller's SQL file instead.
            bool createUsingSql = true;

            // Three cases, each checked case-sensitively on the trimmed name. A name ending in
            // .sqlite is used as given, relative or absolute. A name ending in .sql becomes the
            // matching .sqlite name. Anything else, including an empty string or MyProject.SQLITE,
            // is replaced by the region's file in projectDirectory.
            if ((projectDatabase.Trim().EndsWith(".sqlite")))
            {
                projectDatabase = projectDatabase.Trim();
            }
            else
            {
                if ((projectDatabase.Trim().EndsWith(".sql")))
                {
                    // Appending "ite" turns the extension into .sqlite: for example tests\Fill.sql
                    // becomes tests\Fill.sqlite, the database that the SQL file will fill.
                    projectDatabase = projectDatabase.Trim() + "ite";
                    createUsingSql = false;
                }
                else
                {
                    // For example, projectDirectory C:\proj and TC_MHW2017 give
                    // C:\proj\project103.sqlite. GetFullPath then resolves a relative directory
                    // such as ..\proj against the current working directory.
                    projectDatabase = projectDirectory.Trim() + Path.DirectorySeparatorChar + GetProjectFilename(regionForDbCreation);
                    projectDatabase = Path.GetFullPath(projectDatabase);
                }
            }

            // overrule the database file name if for configuration  Assessment
            configDatabase = projectDirectory.Trim() + Path.DirectorySeparatorChar + GetConfigurationFilename(configurationForDbCreation);
            // The incoming configDatabase value is always discarded: the result is config.sqlite
            // in projectDirectory, made absolute the same way as the project file.
            configDatabase = Path.GetFullPath(configDatabase);

            // sometimes the HLCD.sqlite is used in stead of HLCD2.sqlite, so get the name of sqlite file
            // which does exist by checking if file exists
            foreach (string filename in new string[] { (runningWTI2017 ? hydraDbFilenamePostSclIt : hydraDbFilename), "hlcd.sqlite" })
            {
                // Candidates are tried in order and the loop stops at the first file that exists.
                // For a WTI2017 run in C:\hyd the tries are C:\hyd\HLCD.sqlite and then
                // C:\hyd\hlcd.sqlite; otherwise C:\hyd\HLCDGeneral.sqlite comes first. If none
                // exists, hlcdDatabase is left holding the last candidate path.
                hlcdDatabase = hlcdDirectory + Path.DirectorySeparatorChar + filename;
                if (File.Exists(hlcdDatabase)) { break; }
            }

            // Write time of the assembly that contains this code, used as the reference point for
            // deciding whether an existing project database must be rebuilt.
            DateTime dateTimeAssemblyWriteTime = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);

            // An existing database is kept only if it is not older than the assembly, so it is
            // rebuilt whenever the assembly has been written after it.
            if (File.Exists(projectDatabase)) // test whether Project-test.sqlite is current 
            // we don't want to use SQL files that are generated and stored in the
            // bin directory of UnitTest which are not up to date in the test
            {
                DateTime dateTimeProjectDatabaseWriteTime = File.GetLastWriteTime(projectDatabase);
                // Strict comparison: a database written at the same moment as the assembly or
                // later is kept. For example, an assembly written at 10:05 and a database written
                // at 10:00 causes the file to be deleted.
                if (dateTimeAssemblyWriteTime > dateTimeProjectDatabaseWriteTime) // test is only valid if delta > 0
                {
                    // File.Delete raises an IOException if another process still has the database
                    // open, and that aborts the whole setup.
                    File.Delete(projectDatabase);
                }
            }
            // Reached both when the file never existed and when it was just deleted; an up-to-date
            // file is reused untouched, with neither the schema nor the data scripts run again.
            if (!File.Exists(projectDatabase))
            {
                // The schema script runs first in every rebuild, before either fill path writes
                // into the new database.
                CreateProjectDatabase(projectDatabase);
                // When false, the else branch passes both the derived .sqlite path and the
                // original .sql name by reference to DataProvider.CreateProjectDatabaseFromSql
                // instead of running a region script.
                if (createUsingSql)
                {
                    // This path is taken for a name ending in .sqlite and for the region-derived
                    // name; the region alone picks the fill script.
                    AddDataProjectDatabase(regionForDbCreation, projectDatabase);
                }
                else
                {
                    // Fill the Project with SQL data in the Sql file
                    DataProvider.CreateProjectDatabaseFromSql(ref projectDatabase, ref projectDatabaseFileName);
                    
                }
            }

            // Runs on every call, whether the database was rebuilt or reused, so the design table
            // text file is rewritten from the database each time. An exception here propagates
            // after the database has already been set up.
            CreateDesignTableFile(projectDatabase);
        }

        /// <summary>
        /// create a design table file for each project database
        /// </summary>
        /// <param name="projectDatabase">.sqlite file</param>
        private static void CreateDesignTableFile(string projectDatabase)
        {
            // Collects the whole text in memory; nothing is written to disk until every design
            // table row has been read.
            StringBuilder sb = new StringBuilder();
            // Only the file name part is kept, so the text file is written to the current working
            // directory rather than next to the database: C:\proj\project103.sqlite yields
            // project103DesignTable.txt.
            string outputfile = Path.GetFileNameWithoutExtension(projectDatabase) + "DesignTable.txt";
            // Saved so that the finally block can restore the thread's culture even when a query
            // or the file write throws.
            CultureInfo orgCultureInfo = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Set culture for using '.' as decimal separator
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                // The database must already contain the HydraulicModels, DesignTables and Sections
                // tables that the queries below read.
                using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + projectDatabase, true))
                {
                    // The connection and both readers are disposed by their using blocks before
                    // the finally block restores the culture.
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        // Reads the calculation scheme identifier that heads the output file.
                        cmd.CommandText = "select CalculationSchemeId from HydraulicModels";
                        int i;
                        // The first reader is closed at the end of its using block before the
                        // command text is replaced, so the same command object can run the second
                        // query.
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            // Only the first row is used. HydraulicModels needs at least one row,
                            // because GetInt32 on a reader that returned no row throws instead of
                            // yielding a default.
                            rdr.Read();
                            i = rdr.GetInt32(0);
                        }
                        // Output layout: a caption line, the scheme number on its own line, then a
                        // header line naming the seven comma-separated columns written for each
                        // design table row.
                        sb.AppendLine("Calculation scheme");
                        sb.AppendLine(string.Format("{0}", i));
                        sb.AppendLine("SectionId, MechanismId, LayerId, AlternativeId, Beta, XCoordinate, YCoordinate");
                        // Inner join on SectionId: design table rows whose section is missing from
                        // Sections are left out, and a section with several design rows appears
                        // once per row. No ORDER BY is given, so rows come in whatever order
                        // SQLite returns them.
                        cmd.CommandText =
                            "select D.SectionId," +
                            "       D.MechanismId," +
                            "       D.LayerId," +
                            "       D.AlternativeId," +
                            "       D.Beta," +
                            "       S.XCoordinate," +
                            "       S.YCoordinate" +
                            "  from   DesignTables D, Sections S" +
                            " where S.SectionId = D.SectionId";
                        using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                // With the invariant culture set above, doubles use '.' as the
                                // decimal separator whatever the machine's regional settings, so a
                                // row might read 12, 1, 0, 0, 3.5, 181234.5, 432100.25. The first
                                // four columns must hold integer values for GetInt32.
                                sb.AppendLine(string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}",
                                        rdr.GetInt32(0),  // section ID
                                        rdr.GetInt32(1),  // mechanism ID
                                        rdr.GetInt32(2),  // layer ID
                                        rdr.GetInt32(3),  // altern ID
                                        rdr.GetDouble(4), // beta
                                        rdr.GetDouble(5), // X
                                        rdr.GetDouble(6)) // Y
                                    );
                            }
                            // Overwrites any earlier file of the same name. It is reached only
                            // after the loop finishes without error, and an empty join still
                            // writes the three heading lines.
                            File.WriteAllText(outputfile, sb.ToString());
                        }
                    }
                }
            }
            finally
            {
                // Restores the culture captured before the try, so callers of CreateTestDatabase
                // keep their own number formatting.
                Thread.CurrentThread.CurrentCulture = orgCultureInfo;
            }
        }

        /// <summary>
        /// Creates the schema in fileName by passing the executing assembly and the script name
        /// CreateProject.sql to DataProvider.ExecuteScript; CreateTestDatabase calls it before
        /// either fill step.
        /// </summary>
        public void CreateProjectDatabase(string fileName)
        {
            Assembly _assembly = Assembly.GetExecutingAssembly();
            DataProvider.ExecuteScript(_assembly,fileName, "CreateProject.sql");
        }



        #region AddData
        /// <summary>
        /// Chooses the fill script for the region, runs it against the project database in
        /// fileName, and then calls DataProvider.FillFiles with the same assembly and file.
        /// CreateTestDatabase calls it only right after CreateProjectDatabase on a newly created
        /// file.
        /// </summary>
        public void AddDataProjectDatabase(RegionForDbCreation regionForDbCreation, string fileName)
        {
            string sqlfile;
            // Script names are not derived from member names, and several differ: for example
            // TC_MHW2017 uses FillProjectIntegrationMHW2017.sql and BasicStochast2017 uses
            // FillProjectStochast2017Test.sql. Each new member therefore needs its own explicit
            // case.
            switch (regionForDbCreation)
            {
                case RegionForDbCreation.TC_DKPiping2017:
                    sqlfile = "FillProjectDKPiping.sql";
                    break;
                case RegionForDbCreation.DKR50_full2017:
                    sqlfile = "FillProjectDKR50_full2017.sql";
                    break;
                case RegionForDbCreation.IntegrationForeland2017:
                    sqlfile = "FillProjectIntegrationForeland2017.sql";
                    break;
                case RegionForDbCreation.TC_MHW2017:
                    sqlfile = "FillProjectIntegrationMHW2017.sql";
                    break;
                case RegionForDbCreation.TC_MHWAutomat2017:
                    sqlfile = "FillProjectIntegrationMHWAutomat2017.sql";
                    break;
                case RegionForDbCreation.TC_HBN2017:
                    sqlfile = "FillProjectIntegrationHBN2017.sql";
                    break;
                case RegionForDbCreation.TC_HBNAutomat2017:
                    sqlfile = "FillProjectIntegrationHBNAutomat2017.sql";
                    break;
                case RegionForDbCreation.TC_QCritical2017:
                    sqlfile = "FillProjectIntegrationQCritical2017.sql";
                    break;
                case RegionForDbCreation.TC_Qvariant2017:
                    sqlfile = "FillProjectIntegrationQvariant2017.sql";
                    break;
                case RegionForDbCreation.TC_QvariantAutomat2017:
                    sqlfile = "FillProjectIntegrationQvariantAutomat2017.sql";
                    break;
                case RegionForDbCreation.TC_SpectralWavePeriod2017:
                    sqlfile = "FillProjectIntegrationSpectralWavePeriod2017.sql";
                    break;
                case RegionForDbCreation.TC_WaterLevel2017:
                    sqlfile = "FillProjectIntegrationWaterLevel2017.sql";
                    break;
                case RegionForDbCreation.TC_WaveHeight2017:
                    sqlfile = "FillProjectIntegrationWaveHeight2017.sql";
                    break;
                case RegionForDbCreation.TC_WaveHeightAutomat2017:
                    sqlfile = "FillProjectIntegrationWaveHeightAutomat2017.sql";
                    break;
                case RegionForDbCreation.TC_WavePeakPeriod2017:
                    sqlfile = "FillProjectIntegrationWavePeakPeriod2017.sql";
                    break;
                // The eight TC_KW members drop the 2017 suffix in their script names.
                case RegionForDbCreation.TC_KWConstrFalenLageDrempelKwad2017:
                    sqlfile = "FillProjectKWConstrFalenLageDrempelKwad.sql";
                    break;
                case RegionForDbCreation.TC_KWConstrFalenLageDrempelLin2017:
                    sqlfile = "FillProjectKWConstrFalenLageDrempelLin.sql";
                    break;
                case RegionForDbCreation.TC_KWConstrFalenVerdrKokKwad2017:
                    sqlfile = "FillProjectKWConstrFalenVerdrKokKwad.sql";
                    break;
                case RegionForDbCreation.TC_KWConstrFalenVerdrKokLin2017:
                    sqlfile = "FillProjectKWConstrFalenVerdrKokLin.sql";
                    break;
                case RegionForDbCreation.TC_KWNietSluitenLageDrem2017:
                    sqlfile = "FillProjectKWNietSluitenLageDrem.sql";
                    break;
                case RegionForDbCreation.TC_KWNietSluitenVerdrKok2017:
                    sqlfile = "FillProjectKWNietSluitenVerdrKok.sql";
                    break;
                case RegionForDbCreation.TC_KWNietSluitenVertWand2017:
                    sqlfile = "FillProjectKWNietSluitenVertWand.sql";
                    break;
                case RegionForDbCreation.TC_KWOverslag2017:
                    sqlfile = "FillProjectKWOverslag.sql";
                    break;
                case RegionForDbCreation.UnittestProject2017:
                    sqlfile = "FillProjectTest2017.sql";
                    break;
                // The only case whose script name does not start with FillProject.
                case RegionForDbCreation.TC_PerformanceSQLOutput:
                    sqlfile = "QuickQVariantProject.sql";
                    break;
                case RegionForDbCreation.UnittestProject:
                    sqlfile = "FillProjectTest.sql";
                    break;
                case RegionForDbCreation.PreprocessClosures2017:
                    sqlfile = "FillProjectPreprocessClosures2017.sql";
                    break;
                case RegionForDbCreation.UncertaintyOutIntegration2017:
                    sqlfile = "FillProjectUncertaintyOutIntegration2017Test.sql";
                    break;
                case RegionForDbCreation.PreprocessorLocalWaterLevel2017:
                    sqlfile = "FillProjectPreprocessorLocalWaterLevel2017.sql";
                    break;
                case RegionForDbCreation.RunPreprocessorLocalWaterLevel2017:
                    sqlfile = "FillProjectRunPreprocessorLocalWaterLevel2017.sql";
                    break;
                case RegionForDbCreation.RunPreprocessorLocalWLClosures2017:
                    sqlfile = "FillProjectRunPreprocessorLocalWLClosures2017.sql";
                    break;
                case RegionForDbCreation.PreprocessorLocalWLTidalRhine2017:
                    sqlfile = "FillProjectPreprocessorLocalWLTidalRhine2017.sql";
                    break;
                // The regions numbered 1 to 17 all follow the pattern FillProject, then the member
                // name, then .sql.
                case RegionForDbCreation.BovenRijn2017:
                    sqlfile = "FillProjectBovenRijn2017.sql";
                    break;
                case RegionForDbCreation.BovenMaas2017:
                    sqlfile = "FillProjectBovenMaas2017.sql";
                    break;
                case RegionForDbCreation.BenedenRijn2017:
                    sqlfile = "FillProjectBenedenRijn2017.sql";
                    break;
                case RegionForDbCreation.BenedenMaas2017:
                    sqlfile = "FillProjectBenedenMaas2017.sql";
                    break;
                case RegionForDbCreation.IJsseldelta2017:
                    sqlfile = "FillProjectIJsseldelta2017.sql";
                    break;
                case RegionForDbCreation.Vechtdelta2017:
                    sqlfile = "FillProjectVechtdelta2017.sql";
                    break;
                case RegionForDbCreation.IJsselmeer2017:
                    sqlfile = "FillProjectIJsselmeer2017.sql";
                    break;
                case RegionForDbCreation.Markermeer2017:
                    sqlfile = "FillProjectMarkermeer2017.sql";
                    break;
                case RegionForDbCreation.WaddenzeeOost2017:
                    sqlfile = "FillProjectWaddenzeeOost2017.sql";
                    break;
                case RegionForDbCreation.WaddenzeeWest2017:
                    sqlfile = "FillProjectWaddenzeeWest2017.sql";
                    break;
                case RegionForDbCreation.HollandseKustNoord2017:
                    sqlfile = "FillProjectHollandseKustNoord2017.sql";
                    break;
                case RegionForDbCreation.HollandseKustMidden2017:
                    sqlfile = "FillProjectHollandseKustMidden2017.sql";
                    break;
                case RegionForDbCreation.HollandseKustZuid2017:
                    sqlfile = "FillProjectHollandseKustZuid2017.sql";
                    break;
                case RegionForDbCreation.Westerschelde2017:
                    sqlfile = "FillProjectWesterschelde2017.sql";
                    break;
                case RegionForDbCreation.Oosterschelde2017:
                    sqlfile = "FillProjectOosterschelde2017.sql";
                    break;
                case RegionForDbCreation.Europoort2017:
                    sqlfile = "FillProjectEuropoort2017.sql";
                    break;
                case RegionForDbCreation.Duinen2017:
                    sqlfile = "FillProjectDuinen2017.sql";
                    break;
                case RegionForDbCreation.APT2017:
                    sqlfile = "FillProjectAPT2017.sql";
                    break;
                case RegionForDbCreation.CalculationSchemes2017:
                    sqlfile = "FillProjectCalculationSchemes2017.sql";
                    break;
                case RegionForDbCreation.DuneErosion2017:
                    sqlfile = "FillProjectDuneErosion2017.sql";
                    break;
                case RegionForDbCreation.HBN2017:
                    sqlfile = "FillProjectHBN2017.sql";
                    break;
                case RegionForDbCreation.IntegrationDuneErosion2017:
                    sqlfile = "FillProjectIntegrationDuneErosion2017.sql";
                    break;
                case RegionForDbCreation.IntegrationPiping2017:
                    sqlfile = "FillProjectIntegrationPiping2017.sql";
                    break;
                case RegionForDbCreation.IntegrationStrucConstrFail2017:
                    sqlfile = "FillProjectIntegrationStrucConstrFail2017.sql";
                    break;
                case RegionForDbCreation.IntegrationStrucNotClosing2017:
                    sqlfile = "FillProjectIntegrationStrucNotClosing2017.sql";
                    break;
                case RegionForDbCreation.IntegrationStrucOvertop2017:
                    sqlfile = "FillProjectIntegrationStrucOvertop2017.sql";
                    break;
                case RegionForDbCreation.IntegrationStrucPiping:
                    sqlfile = "FillProjectIntegrationStrucPiping.sql";
                    break;
                case RegionForDbCreation.IntegrationInterpolateHydraulics:
                    sqlfile = "FillProjectInterpolateHydraulics.sql";
                    break;
                case RegionForDbCreation.LakeRegions2017:
                    sqlfile = "FillProjectLakeRegions2017.sql";
                    break;
                case RegionForDbCreation.Macrostability2017:
                    sqlfile = "FillProjectMacrostability2017.sql";
                    break;
                case RegionForDbCreation.Macrostability2017Version1:
                    sqlfile = "FillProjectMacrostability2017Version1.sql";
                    break;
                case RegionForDbCreation.MHWDunes2017:
                    sqlfile = "FillProjectMHWDunes2017.sql";
                    break;
                case RegionForDbCreation.OvertoppingRTO2017:
                    sqlfile = "FillProjectOvertoppingRTO2017.sql";
                    break;
                case RegionForDbCreation.Piping2017:
                    sqlfile = "FillProjectPiping2017.sql";
                    break;
                case RegionForDbCreation.PipingAll2017:
                    sqlfile = "FillProjectPipingAll2017.sql";
                    break;
                case RegionForDbCreation.Qvariant2017:
                    sqlfile = "FillProjectQvariant2017.sql";
                    break;
                case RegionForDbCreation.SpectralWavePeriod2017:
                    sqlfile = "FillProjectSpectralWavePeriod2017.sql";
                    break;
                case RegionForDbCreation.BasicStochast2017:
                    sqlfile = "FillProjectStochast2017Test.sql";
                    break;
                case RegionForDbCreation.StrucPiping:
                    sqlfile = "FillProjectStrucPiping.sql";
                    break;
                case RegionForDbCreation.UnitTestRingComputation:
                    sqlfile = "FillProjectTestRingComputation.sql";
                    break;
                case RegionForDbCreation.StrucConstrFail2017:
                    sqlfile = "FillProjectStrucConstrFail2017.sql";
                    break;
                case RegionForDbCreation.StrucConstrFailAll2017:
                    sqlfile = "FillProjectStrucConstrFailAll2017.sql";
                    break;
                case RegionForDbCreation.StrucNotClosing2017:
                    sqlfile = "FillProjectStrucNotClosing2017.sql";
                    break;
                case RegionForDbCreation.StrucNotClosingAll2017:
                    sqlfile = "FillProjectStrucNotClosingAll2017.sql";
                    break;
                case RegionForDbCreation.StrucOvertop2017:
                    sqlfile = "FillProjectStrucOvertop2017.sql";
                    break;
                case RegionForDbCreation.StrucOvertopAll2017:
                    sqlfile = "FillProjectStrucOvertopAll2017.sql";
                    break;
                case RegionForDbCreation.WaterLevel2017:
                    sqlfile = "FillProjectWaterLevel2017.sql";
                    break;
                case RegionForDbCreation.WaveHeight2017:
                    sqlfile = "FillProjectWaveHeight2017.sql";
                    break;
                case RegionForDbCreation.WavePeakPeriod2017:
                    sqlfile = "FillProjectWavePeakPeriod2017.sql";
                    break;
                case RegionForDbCreation.StrucOvertopRealCases:
                    sqlfile = "FillProjectStrucOvertopRealCases.sql";
                    break;
                case RegionForDbCreation.StrucNotClosingRealCases:
                    sqlfile = "FillProjectStrucNotClosingRealCases.sql";
                    break;
                case RegionForDbCreation.StrucConstrFailRealCases:
                    sqlfile = "FillProjectStrucConstrFailRealCases.sql";
                    break;
                default:
                    // Every member of RegionForDbCreation has a case above, so this is reached
                    // only for an integer cast to the enum that matches no member, such as
                    // (RegionForDbCreation)999. The exception is thrown before any script runs.
                    throw new ApplicationException("Region not implemented yet");
            }

            // Both DataProvider calls receive the assembly that contains this code, the same one
            // CreateProjectDatabase passes for the schema script.
            Assembly _assembly = Assembly.GetExecutingAssembly();
            DataProvider.ExecuteScript(_assembly, fileName, sqlfile);

            // Runs after the fill script, in the same order for every region.
            DataProvider.FillFiles(_assembly, fileName);



        }

        /// <summary>
        /// Maps the configuration to the database file name that CreateTestDatabase joins to
        /// projectDirectory.
        /// </summary>
        private static string GetConfigurationFilename(ConfigurationForDbCreation configurationForDbCreation)
        {
            string dbFileName;
            switch (configurationForDbCreation)
            {
                case ConfigurationForDbCreation.Plain:
                    dbFileName = "config.sqlite";
                    break;

                default:
                    // Reached only for an integer cast to ConfigurationForDbCreation other than
                    // Plain, because Plain is the only member.
                    throw new ApplicationException("Configuration not implemented yet");
            }
            return dbFileName;
        }

        /// <summary>
        /// Returns project&lt;N&gt;.sqlite, where N equals the member's numeric value; for example
        /// StrucConstrFailRealCases = 436 gives project436.sqlite. CreateTestDatabase uses it only
        /// when the caller's projectDatabase ends in neither .sqlite nor .sql.
        /// </summary>
        private static string GetProjectFilename(RegionForDbCreation regionForDbCreation)
        {
            string dbFileName;
            // The mapping is written out case by case rather than formatted from the value, so a
            // changed enum value and its file number have to be kept in step by hand.
            switch (regionForDbCreation)
            {
                case RegionForDbCreation.TC_DKPiping2017:
                    dbFileName = "project100.sqlite";
                    break;

                case RegionForDbCreation.DKR50_full2017:
                    dbFileName = "project101.sqlite";
                    break;
                case RegionForDbCreation.IntegrationForeland2017:
                    dbFileName = "project102.sqlite";
                    break;
                case RegionForDbCreation.TC_MHW2017:
                    dbFileName = "project103.sqlite";
                    break;
                case RegionForDbCreation.TC_MHWAutomat2017:
                    dbFileName = "project104.sqlite";
                    break;
                case RegionForDbCreation.TC_HBN2017:
                    dbFileName = "project105.sqlite";
                    break;
                case RegionForDbCreation.TC_HBNAutomat2017:
                    dbFileName = "project106.sqlite";
                    break;
                case RegionForDbCreation.TC_Qvariant2017:
                    dbFileName = "project107.sqlite";
                    break;
                case RegionForDbCreation.TC_QvariantAutomat2017:
                    dbFileName = "project108.sqlite";
                    break;
                case RegionForDbCreation.TC_SpectralWavePeriod2017:
                    dbFileName = "project109.sqlite";
                    break;
                case RegionForDbCreation.TC_WaterLevel2017:
                    dbFileName = "project110.sqlite";
                    break;
                case RegionForDbCreation.TC_WaveHeight2017:
                    dbFileName = "project111.sqlite";
                    break;
                case RegionForDbCreation.TC_WaveHeightAutomat2017:
                    dbFileName = "project112.sqlite";
                    break;
                case RegionForDbCreation.TC_WavePeakPeriod2017:
                    dbFileName = "project113.sqlite";
                    break;
                case RegionForDbCreation.TC_KWConstrFalenLageDrempelKwad2017:
                    dbFileName = "project114.sqlite";
                    break;
                case RegionForDbCreation.TC_KWConstrFalenLageDrempelLin2017:
                    dbFileName = "project115.sqlite";
                    break;
                case RegionForDbCreation.TC_KWConstrFalenVerdrKokKwad2017:
                    dbFileName = "project116.sqlite";
                    break;
                case RegionForDbCreation.TC_KWConstrFalenVerdrKokLin2017:
                    dbFileName = "project117.sqlite";
                    break;
                case RegionForDbCreation.TC_KWNietSluitenLageDrem2017:
                    dbFileName = "project118.sqlite";
                    break;
                case RegionForDbCreation.TC_KWNietSluitenVerdrKok2017:
                    dbFileName = "project119.sqlite";
                    break;
                case RegionForDbCreation.TC_KWNietSluitenVertWand2017:
                    dbFileName = "project120.sqlite";
                    break;
                case RegionForDbCreation.TC_KWOverslag2017:
                    dbFileName = "project121.sqlite";
                    break;
                case RegionForDbCreation.UnittestProject2017:
                    dbFileName = "project122.sqlite";
                    break;
                case RegionForDbCreation.TC_PerformanceSQLOutput:
                    dbFileName = "project123.sqlite";
                    break;
                case RegionForDbCreation.UnittestProject:
                    dbFileName = "project124.sqlite";
                    break;
                case RegionForDbCreation.TC_QCritical2017:
                    dbFileName = "project125.sqlite";
                    break;
                // One- and two-digit regions get unpadded names, so BovenRijn2017 gives
                // project1.sqlite, not project001.sqlite.
                case RegionForDbCreation.BovenRijn2017:
                    dbFileName = "project1.sqlite";
                    break;
                case RegionForDbCreation.BovenMaas2017:
                    dbFileName = "project2.sqlite";
                    break;
                case RegionForDbCreation.BenedenRijn2017:
                    dbFileName = "project3.sqlite";
                    break;
                case RegionForDbCreation.BenedenMaas2017:
                    dbFileName = "project4.sqlite";
                    break;
                case RegionForDbCreation.IJsseldelta2017:
                    dbFileName = "project5.sqlite";
                    break;
                case RegionForDbCreation.Vechtdelta2017:
                    dbFileName = "project6.sqlite";
                    break;
                case RegionForDbCreation.IJsselmeer2017:
                    dbFileName = "project7.sqlite";
                    break;
                case RegionForDbCreation.Markermeer2017:
                    dbFileName = "project8.sqlite";
                    break;
                case RegionForDbCreation.WaddenzeeOost2017:
                    dbFileName = "project9.sqlite";
                    break;
                case RegionForDbCreation.WaddenzeeWest2017:
                    dbFileName = "project10.sqlite";
                    break;
                case RegionForDbCreation.HollandseKustNoord2017:
                    dbFileName = "project11.sqlite";
                    break;
                case RegionForDbCreation.HollandseKustMidden2017:
                    dbFileName = "project12.sqlite";
                    break;
                case RegionForDbCreation.HollandseKustZuid2017:
                    dbFileName = "project13.sqlite";
                    break;
                case RegionForDbCreation.Oosterschelde2017:
                    dbFileName = "project14.sqlite";
                    break;
                case RegionForDbCreation.Westerschelde2017:
                    dbFileName = "project15.sqlite";
                    break;
                case RegionForDbCreation.Duinen2017:
                    dbFileName = "project16.sqlite";
                    break;
                case RegionForDbCreation.Europoort2017:
                    dbFileName = "project17.sqlite";
                    break;
                case RegionForDbCreation.PreprocessClosures2017:
                    dbFileName = "project200.sqlite";
                    break;
                case RegionForDbCreation.UncertaintyOutIntegration2017:
                    dbFileName = "project201.sqlite";
                    break;
                case RegionForDbCreation.PreprocessorLocalWaterLevel2017:
                    dbFileName = "project202.sqlite";
                    break;
                case RegionForDbCreation.RunPreprocessorLocalWaterLevel2017:
                    dbFileName = "project203.sqlite";
                    break;
                case RegionForDbCreation.RunPreprocessorLocalWLClosures2017:
                    dbFileName = "project204.sqlite";
                    break;
                case RegionForDbCreation.PreprocessorLocalWLTidalRhine2017:
                    dbFileName = "project205.sqlite";
                    break;
                case RegionForDbCreation.APT2017:
                    dbFileName = "project400.sqlite";
                    break;
                case RegionForDbCreation.BasicStochast2017:
                    dbFileName = "project401.sqlite";
                    break;
                case RegionForDbCreation.CalculationSchemes2017:
                    dbFileName = "project402.sqlite";
                    break;
                case RegionForDbCreation.DuneErosion2017:
                    dbFileName = "project403.sqlite";
                    break;
                case RegionForDbCreation.HBN2017:
                    dbFileName = "project404.sqlite";
                    break;
                case RegionForDbCreation.IntegrationDuneErosion2017:
                    dbFileName = "project405.sqlite";
                    break;
                case RegionForDbCreation.IntegrationInterpolateHydraulics:
                    dbFileName = "project406.sqlite";
                    break;
                case RegionForDbCreation.IntegrationPiping2017:
                    dbFileName = "project407.sqlite";
                    break;
                case RegionForDbCreation.IntegrationStrucConstrFail2017:
                    dbFileName = "project408.sqlite";
                    break;
                case RegionForDbCreation.IntegrationStrucNotClosing2017:
                    dbFileName = "project409.sqlite";
                    break;
                case RegionForDbCreation.IntegrationStrucOvertop2017:
                    dbFileName = "project410.sqlite";
                    break;
                case RegionForDbCreation.IntegrationStrucPiping:
                    dbFileName = "project411.sqlite";
                    break;
                case RegionForDbCreation.LakeRegions2017:
                    dbFileName = "project412.sqlite";
                    break;
                case RegionForDbCreation.Macrostability2017:
                    dbFileName = "project413.sqlite";
                    break;
                case RegionForDbCreation.Macrostability2017Version1:
                    dbFileName = "project414.sqlite";
                    break;
                case RegionForDbCreation.MHWDunes2017:
                    dbFileName = "project415.sqlite";
                    break;
                case RegionForDbCreation.OvertoppingRTO2017:
                    dbFileName = "project416.sqlite";
                    break;
                case RegionForDbCreation.Piping2017:
                    dbFileName = "project417.sqlite";
                    break;
                case RegionForDbCreation.PipingAll2017:
                    dbFileName = "project418.sqlite";
                    break;
                case RegionForDbCreation.Qvariant2017:
                    dbFileName = "project419.sqlite";
                    break;
                case RegionForDbCreation.SpectralWavePeriod2017:
                    dbFileName = "project420.sqlite";
                    break;
                case RegionForDbCreation.StrucConstrFail2017:
                    dbFileName = "project421.sqlite";
                    break;
                case RegionForDbCreation.StrucConstrFailAll2017:
                    dbFileName = "project422.sqlite";
                    break;
                case RegionForDbCreation.StrucNotClosing2017:
                    dbFileName = "project423.sqlite";
                    break;
                case RegionForDbCreation.StrucNotClosingAll2017:
                    dbFileName = "project424.sqlite";
                    break;
                case RegionForDbCreation.StrucOvertop2017:
                    dbFileName = "project425.sqlite";
                    break;
                case RegionForDbCreation.StrucOvertopAll2017:
                    dbFileName = "project426.sqlite";
                    break;
                case RegionForDbCreation.StrucPiping:
                    dbFileName = "project427.sqlite";
                    break;
                case RegionForDbCreation.UnitTestRingComputation:
                    dbFileName = "project428.sqlite";
                    break;
                case RegionForDbCreation.WaterLevel2017:
                    dbFileName = "project429.sqlite";
                    break;
                case RegionForDbCreation.WaveHeight2017:
                    dbFileName = "project430.sqlite";
                    break;
                case RegionForDbCreation.WavePeakPeriod2017:
                    dbFileName = "project431.sqlite";
                    break;

                case RegionForDbCreation.StrucOvertopRealCases:
                    dbFileName = "project434.sqlite";
                    break;
                case RegionForDbCreation.StrucNotClosingRealCases:
                    dbFileName = "project435.sqlite";
                    break;
                case RegionForDbCreation.StrucConstrFailRealCases:
                    dbFileName = "project436.sqlite";
                    break;
                    
                default:
                    // Same rule as in AddDataProjectDatabase: every member has a case, so only an
                    // undefined cast value lands here. It throws before CreateTestDatabase deletes
                    // or creates any project file.
                    throw new ApplicationException("Region not implemented yet");
            }
            return dbFileName;
        }
        #endregion
    }
        #endregion
}
