/*
 * Checks that the component configuration survives a trip through the test database:
 * LoadFromDatabase builds the component tables and the manufacturer table, SaveToDatabase writes
 * an edited field name back, and a later load sees it. Unload is called before each load so the
 * load starts with no earlier configuration in place. A third test covers the adapter's
 * GetProperty and SetProperty.
 */
using System;
using SYDALIX.CIP;
using Xunit;

namespace CIP.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own adapter, but
        /// all of them share the one test database.
        /// </summary>
        private readonly CIPODBCDatabaseAdapter db = new CIPODBCDatabaseAdapter(TestDatabase.ConnectionString);

        [Fact]
        public void LoadsTheSeededTablesAndKeepsASavedDisplayName()
        {
            CIPConfiguration.Unload();
            CIPConfiguration config = CIPConfiguration.LoadFromDatabase(db);
            // ComponentTables can be indexed both by table id and by position, as the checks below
            // show.
            Assert.Equal(new[] { "Capacitors", "ICs", "Resistors" }, config.ComponentTables.ConvertAll(t => t.id).ToArray());
            Assert.Equal("Integrated Circuits", config.ComponentTables["ICs"].name);
            Assert.Equal("PART_NUMBER", config.ComponentTables["ICs"].primaryKeyField.id);
            Assert.Equal("ManufacturerParts", config.ManufacturerTable.TableName);
            Assert.Equal(new[] { "Manufacturer", "Manufacturer PN" }, config.ManufacturerTable.PrimaryKeyFieldIDs().ToArray());
            // Assert.Same requires the first table's manufacturer entry to be the very
            // ManufacturerTable object, not an equal copy.
            Assert.Same(config.ManufacturerTable, config.ComponentTables[0].manufacturers[0]);

            DataField description = config.ComponentTables["Resistors"].fields.Find(f => f.id == "Description");
            string saved = description.name;
            // The finally block puts back the old name and saves again, so the shared database
            // stays as seeded for other tests even when an assertion fails.
            try
            {
                description.name = "Resistor Description";
                config.SaveToDatabase(db);
                CIPConfiguration.Unload();
                CIPConfiguration reloaded = CIPConfiguration.LoadFromDatabase(db);
                Assert.True(reloaded.ComponentTables["Resistors"].fields.HasField("Description", "Resistor Description"));
                // Saving a changed name must not add or drop fields: Resistors still has its
                // eight.
                Assert.Equal(8, reloaded.ComponentTables["Resistors"].fields.Count);
                Assert.Equal("Integrated Circuits", reloaded.ComponentTables["ICs"].name);
            }
            finally
            {
                description.name = saved;
                config.SaveToDatabase(db);
                CIPConfiguration.Unload();
            }
        }

        [Fact]
        public void AFailedLoadIsTriedAgain()
        {
            CIPConfiguration.Unload();
            // An unreadable sort direction makes the load throw ArgumentException. The value is
            // put back in finally, before the retry.
            db.SetProperty("PNSortDirection", "Sideways");
            try
            {
                Assert.Throws<ArgumentException>(() => CIPConfiguration.LoadFromDatabase(db));
            }
            finally
            {
                db.SetProperty("PNSortDirection", "Ascending");
            }
            // After the failure, a new load succeeds and reads all three seeded tables, so the
            // failed attempt left nothing behind that blocks it.
            Assert.Equal(3, CIPConfiguration.LoadFromDatabase(db).ComponentTables.Count);
            CIPConfiguration.Unload();
        }

        [Fact]
        public void GetPropertyFallsBackToTheDefaultUntilSet()
        {
            // The GUID in N format gives a property name that no earlier run has set, so the
            // default really is returned.
            string name = "TestProperty" + Guid.NewGuid().ToString("N");
            Assert.Equal("fallback", db.GetProperty(name, "fallback"));
            // With no default given, a missing property reads as an empty string.
            Assert.Equal("", db.GetProperty(name));
            db.SetProperty(name, "one");
            // A second SetProperty on the same name must overwrite the first value rather than
            // fail as a duplicate.
            db.SetProperty(name, "two");
            Assert.Equal("two", db.GetProperty(name, "fallback"));
        }
    }
}
