/*
 * Checks, on inline CSV text, the column map shared with the window, FixData, the distinct ID and
 * name lists, MainDataAsset construction and Filter. Read mirrors the reader setup of the import
 * so each test works on records parsed the same way without touching files.
 */
using CsvHelper;
using CsvHelper.Configuration;
using GraphOfSystemDependencies.Entities;
using GraphOfSystemDependencies.Structures;
using GraphOfSystemDependencies.Unloads;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace GraphOfSystemDependencies.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Reads CSV text with CsvHelper set up as ImportDataFromCsv.ByTemplate sets it up.
        /// </summary>
        private static List<ItSystemDependence> Read(string csv)
        {
            // DetectDelimiter lets the same helper parse the semicolon-separated older layout and
            // the comma-separated newer one.
            var configuration = new CsvConfiguration(CultureInfo.InvariantCulture) { Encoding = Encoding.Default, DetectDelimiter = true };
            using (var reader = new CsvReader(new StringReader(csv), configuration))
            {
                // Takes the map from DataAssetForGraph, so these tests exercise the same column
                // mapping the window uses.
                reader.Context.RegisterClassMap(new DataAssetForGraph().MapForImportFromCsv);
                return reader.GetRecords<ItSystemDependence>().ToList();
            }
        }

        [Fact]
        public void MapReadsBothHeaderSetsAndDelimiters()
        {
            // Older layout: the ID cell "12_34" reads as 12, the missing provider ID as 0, the
            // missing technology as null, and "Не критично" as not critical.
            var older = Read("ID из РИС;Наименование ИС;Сервисы/смежные ИС;Влияние недоступности ИС на сервисы/смежные ИС\n" +
                             "12_34;Billing;Auth;Не критично\n").Single();
            Assert.Equal(12, older.ConsumerRisId);
            Assert.Equal("Billing", older.ConsumerName);
            Assert.Equal("Auth", older.ProviderName);
            Assert.Equal(0, older.ProviderRisId);
            Assert.Null(older.UsedTechnology);
            Assert.False(older.IsCriticalLink);

            // Newer layout: "ИС 5" reads as 5, and "Критично" marks the link as critical.
            var newer = Read("RISID потребителя,Наименование потребителя,RISID поставщика,Наименование поставщика,Используемая технология,Влияние недоступности ИС на сервисы/смежные ИС\n" +
                             "ИС 5,Billing,7,Auth,REST,Критично\n").Single();
            Assert.Equal(5, newer.ConsumerRisId);
            Assert.Equal(7, newer.ProviderRisId);
            Assert.Equal("REST", newer.UsedTechnology);
            Assert.True(newer.IsCriticalLink);
        }

        [Fact]
        public void FixDataMovesFamilyPrefixIntoRisId()
        {
            var asset = new DataAssetForGraph();
            // Traced rows: an empty ID with name "12_3Billing" becomes Billing with ID 12; ID 9
            // with "5_Auth" becomes Auth but keeps 9; "Plain" has no prefix and keeps ID 0.
            asset.Data = Read("ID из РИС;Наименование ИС;Сервисы/смежные ИС\n;12_3Billing;A\n9;5_Auth;A\n;Plain;A\n");

            asset.FixData();

            Assert.Equal(new[] { "Billing", "Auth", "Plain" }, asset.Data.Select(i => i.ConsumerName));
            Assert.Equal(new[] { 12, 9, 0 }, asset.Data.Select(i => i.ConsumerRisId));
        }

        [Fact]
        public void ListsAreDistinctInFirstSeenOrder()
        {
            var rows = Read("RISID потребителя,Наименование потребителя,RISID поставщика,Наименование поставщика\n" +
                            "3,A,8,Z\n1,B,7,Y\n3,C,8,Z\n");
            var asset = new DataAssetForGraph() { Data = rows };
            var main = new MainDataAsset() { ListOfDependencies = rows };
            var older = new BrireraCsv() { ListOfDependencies = rows };

            // Consumer IDs 3, 1, 3 collapse to 3, 1, keeping first-seen order rather than sorting.
            Assert.Equal(new[] { 3, 1 }, asset.GetAllConsumersRisIds());
            Assert.Equal(new[] { 8, 7 }, asset.GetAllProvidersRisIds());
            Assert.Equal(new[] { 3, 1 }, main.GetAllRisIds());
            // The service names are the provider names Z, Y, Z, reduced to Z, Y.
            Assert.Equal(new[] { "Z", "Y" }, main.GetAllServicesNames());
            Assert.Equal(new[] { 3, 1 }, older.GetAllRisIds());
            Assert.Equal(new[] { "Z", "Y" }, older.GetAllServicesNames());
        }

        [Fact]
        public void MainDataAssetDoesNotImportWithoutPermission()
        {
            // With default settings no import happens, and the list stays null rather than empty.
            Assert.Null(new MainDataAsset(new DataAssetSettings()).ListOfDependencies);
        }

        [Fact]
        public void FilterPassesRowsByConsumerRisIdAndProviderName()
        {
            var row = new ItSystemDependence() { ConsumerRisId = 3, ProviderName = "Z" };
            var filter = new Filter();

            // An empty filter passes everything.
            Assert.True(filter.IsPassed(row));
            filter.RisIdFilters = new List<int>() { 3 };
            Assert.True(filter.IsPassed(row));
            filter.ServiceNamesFilters = new List<string>() { "Y" };
            // The ID still matches, but the provider name list lacks "Z", so both filters must
            // pass.
            Assert.False(filter.IsPassed(row));
            // A null name list counts as no name filter, so the rejection that follows comes from
            // the ID list alone.
            filter.ServiceNamesFilters = null;
            filter.RisIdFilters = new List<int>() { 1 };
            Assert.False(filter.IsPassed(row));
        }
    }
}
