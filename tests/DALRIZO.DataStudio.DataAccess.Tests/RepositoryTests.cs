/*
 * Tests the SQLite repository against a small schema: stations, samples with a cascading foreign
 * key to stations, and notes. Each test instance creates its own temporary database file from
 * Schema and inserts stations 1 and 2 through the IRepository interface. Dispose closes the
 * repository, clears the connection pools and deletes the file. The tests cover typed CRUD and
 * counts, the key and SQL forms of Single, max id and parent-bound min/max, bulk insert
 * transactions, multi-statement scripts and foreign key enforcement.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using DALRIZO.DataStudio.DataAccess.PetaPoco;
using Xunit;

namespace DALRIZO.DataStudio.DataAccess.Tests
{
    [ExplicitColumns]
    public class Station
    {
        [Column] public long Id { get; set; }
        [Column] public string Name { get; set; }
    }

    // Columns declared in another order than the table's, as the positional insert must follow the table.
    [ExplicitColumns]
    public class Sample
    {
        [Column] public long Id { get; set; }
        [Column] public long Station_id { get; set; }
        [Column] public double? Value { get; set; }
        /// <summary>
        /// Read back with DateTimeKind.Utc, as the first test asserts after the round trip.
        /// </summary>
        [Column(ForceToUtc = true)] public DateTime Timestamp { get; set; }
        /// <summary>
        /// Without a Column attribute under ExplicitColumns, this property is left out of inserts
        /// and reads.
        /// </summary>
        public string NotMapped { get; set; }
    }

    public class RepositoryTests : IDisposable
    {
        private const string Schema =
            "CREATE TABLE Station (Id INTEGER PRIMARY KEY, Name TEXT);\n" +
            "CREATE TABLE Sample (Id INTEGER PRIMARY KEY, Timestamp DATETIME, Value REAL NULL,\n" +
            "  Station_id INTEGER NOT NULL REFERENCES Station(Id) ON DELETE CASCADE);\n" +
            "CREATE TABLE Note (Id INTEGER PRIMARY KEY, Text TEXT);";

        private static readonly DateTime T0 = new DateTime(2020, 5, 1, 10, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// A new Guid per instance gives every test its own file, since xUnit builds a new instance
        /// for each test.
        /// </summary>
        private readonly string m_Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        private readonly Repository.Repository m_Repos;
        private readonly IRepository m_IRepos;

        public RepositoryTests()
        {
            Repository.Repository.ExecuteNonQuery(m_Path, Schema);
            m_Repos = new Repository.Repository(m_Path);
            m_IRepos = m_Repos;
            m_IRepos.Insert(new Station { Id = 1, Name = "North" });
            m_IRepos.Insert(new Station { Id = 2, Name = "South" });
        }

        public void Dispose()
        {
            m_Repos.Dispose();
            // Pooled connections could keep the file open; clearing them lets File.Delete remove
            // it.
            SQLiteConnection.ClearAllPools();
            File.Delete(m_Path);
        }

        private void InsertSamples(long stationId, params int[] ids)
        {
            foreach (var id in ids)
            {
                // Values follow the id: id 2 stores 3.0 at T0 + 2 minutes, which the first test
                // reads back.
                m_IRepos.Insert(new Sample { Id = id, Station_id = stationId, Value = id * 1.5, Timestamp = T0.AddMinutes(id) });
            }
        }

        [Fact]
        public void InsertQueryUpdateDeleteCount()
        {
            Assert.True(File.Exists(m_Path));
            InsertSamples(1, 1, 2);
            m_IRepos.Insert(new Sample { Id = 3, Station_id = 2, Value = null, Timestamp = T0 });

            var read = m_IRepos.Query<Sample>().OrderBy(s => s.Id).ToList();
            Assert.Equal(new long[] { 1, 2, 3 }, read.Select(s => s.Id));
            Assert.Equal(3.0, read[1].Value);
            Assert.Null(read[2].Value);
            Assert.Equal(T0.AddMinutes(2), read[1].Timestamp);
            Assert.Equal(DateTimeKind.Utc, read[1].Timestamp.Kind);
            // Counts only the samples whose Station_id is 1.
            Assert.Equal(2, m_IRepos.Query<Sample, Station>(1).Count());
            Assert.Equal(3, m_IRepos.Count<Sample>());

            var sample = m_IRepos.Single<Sample>(2L);
            sample.Value = 7.25;
            Assert.Equal(1, m_IRepos.Update(sample, sample.Id));
            Assert.Equal(7.25, m_IRepos.Single<Sample>(2L).Value);

            Assert.Equal(1, m_IRepos.Delete(sample));
            // Single by key gives null rather than throwing once the row is gone.
            Assert.Null(m_IRepos.Single<Sample>(2L));
            Assert.Equal(2, m_IRepos.Count<Sample>());
        }

        [Fact]
        public void SingleWithOnlySqlRunsTheSqlNotAKeyLookup()
        {
            InsertSamples(1, 1, 2, 3);
            Assert.Equal(3, m_IRepos.Single<int>("select count(*) from Sample"));
        }

        [Fact]
        public void GetMaxIdIsZeroForAnEmptyTable()
        {
            Assert.Equal(0, m_IRepos.GetMaxId("Sample"));
            InsertSamples(1, 7, 3);
            // The result is the maximum, not the last inserted id: inserting 7 and then 3 gives 7.
            Assert.Equal(7, m_IRepos.GetMaxId("Sample"));
        }

        [Fact]
        public void GetMinMaxBindsTheParentIdByName()
        {
            InsertSamples(1, 5, 2, 9);
            InsertSamples(2, 1, 20);
            // Only station 1's samples at 2, 5 and 9 minutes count. Station 2's samples at 1 and
            // 20 minutes would widen the range if the parent id were not bound.
            var minMax = m_IRepos.GetMinMax<DateTime, Sample, Station>("Timestamp", 1L);
            Assert.Equal(T0.AddMinutes(2), minMax.Item1);
            Assert.Equal(T0.AddMinutes(9), minMax.Item2);
        }

        [Theory]
        [InlineData(true, 0)]
        [InlineData(false, 2)]
        public void BulkInsertIsCommittedOrRolledBackAsOneTransaction(bool rollback, int expected)
        {
            m_IRepos.StartBulkInsert();
            // Table column order: Id, Timestamp, Value, Station_id.
            m_IRepos.Insert<Sample>(10L, T0, 1.0, 2L);
            m_IRepos.Insert<Sample>(11L, T0, null, 2L);
            // Inside the open transaction the two rows are already visible to Count.
            Assert.Equal(2, m_IRepos.Count<Sample>());
            m_IRepos.EndBulkInsert(rollback);

            Assert.Equal(expected, m_IRepos.Count<Sample>());
        }

        [Fact]
        public void ScriptsRunWholeAndForeignKeysAreEnforced()
        {
            InsertSamples(2, 1, 2);
            // Both statements run in one call with @0 bound to 2. The cascade on Station_id
            // deletes station 2's samples along with the station.
            m_IRepos.ExecuteNonQuery("delete from Note; delete from Station where Id = @0;", 2L);
            Assert.Equal(0, m_IRepos.Count<Sample>());
            // Station 42 does not exist, so the insert breaks the foreign key and SQLite throws.
            Assert.Throws<SQLiteException>(() => InsertSamples(42, 3));
            m_IRepos.Vacuum();
            Assert.Equal(1, m_IRepos.Count<Station>());
        }
    }
}
