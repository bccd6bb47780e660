/*
 * Checks the configuration tree parsed from RTConfigSchema XML: node lookups, property reads, a
 * binary round trip, and editing of instances and values under access levels, with undo and
 * commit. ConfigXml holds two nodes. One is a sensor at address 3 with one user maintenance
 * property. The other is a platform node whose system configuration has a multi-instance Ports
 * category with two instances (Min 1, Max 3) and a single Recording Interval of 60.
 */
using System;
using System.Linq;
using DALRIZO.Realtime.ClientInterface.DataContracts;
using DALRIZO.Realtime.RTConfigSchema;
using Xunit;

namespace DALRIZO.Realtime.Tests
{
    public class ConfigTests
    {
        private const string ConfigXml =
            "<Config ID=\"cfg\" xmlns=\"http://www.dalrizo.no/RTConfigSchema\">" +
            "<NodeConfig ID=\"4017-11\" SerialNo=\"11\" ProdNo=\"4017\" ProdName=\"Temperature Sensor\" IsSensor=\"true\" NodeTypeID=\"2110\" Adr=\"3\">" +
            "<ConfigCategory ID=\"1\" Descr=\"User Maintenance\"><PropertyCategory ID=\"0\" Descr=\"Mandatory\">" +
            "<Property Access=\"R3W3\" Type=\"VT_BSTR\" Descr=\"Node Description\" ID=\"0\">Temp 1</Property>" +
            "</PropertyCategory></ConfigCategory></NodeConfig>" +
            "<NodeConfig ID=\"5059-42\" SerialNo=\"42\" ProdNo=\"5059\" ProdName=\"Seaguard\" IsSensor=\"false\" NodeTypeID=\"100\">" +
            "<ConfigCategory ID=\"2\" Descr=\"System Configuration\">" +
            "<PropertyCategory ID=\"1\" Descr=\"Ports\" MultiInstance=\"true\">" +
            "<InstanceCount Min=\"1\" Max=\"3\" Access=\"R2W2\">2</InstanceCount>" +
            "<Property Access=\"R2W2\" Type=\"VT_I4\" Descr=\"Port\" ID=\"0\"><Instance Index=\"0\">1</Instance><Instance Index=\"1\">2</Instance></Property>" +
            "<Property Access=\"R2W2\" Type=\"VT_BSTR\" Descr=\"Name\" ID=\"1\"><Instance Index=\"0\">A</Instance><Instance Index=\"1\">B</Instance></Property>" +
            "</PropertyCategory>" +
            "<PropertyCategory ID=\"2\" Descr=\"Recording\"><Property Access=\"R2W2\" Type=\"VT_R8\" Descr=\"Interval\" ID=\"0\">60</Property></PropertyCategory>" +
            "</ConfigCategory></NodeConfig></Config>";

        [Fact]
        public void QueriesFindNodesByIdProductTypeAndAddress()
        {
            var config = Config.Deserialize(ConfigXml);

            Assert.Equal("5059", config.GetNodeConfigById("5059-42").ProdNo);
            Assert.Equal("4017-11", config.GetNodeConfigByProdNumber("4017").ID);
            Assert.Equal("4017-11", config.GetNodeConfigBySensorAddress("3").ID);
            // A node type with no matching node gives null rather than an exception.
            Assert.Equal("5059-42", config.GetNodeConfigByNodeType(ENodeType.SeaguardPlatform).ID);
            Assert.Null(config.GetNodeConfigByNodeType(ENodeType.RdcpPlatform));
            Assert.Equal("Temp 1", config.GetPropertyValue(ENodeType.WaterTemperature, EConfigType.UserMaintenance, "Mandatory", "Node Description"));
            Assert.Equal("60", config.GetPropertyValue(ENodeType.SeaguardPlatform, EConfigType.SystemConfiguration, "Recording", "Interval"));
            Assert.Equal("B", config.GetPropertyInstanceValue(ENodeType.SeaguardPlatform, EConfigType.SystemConfiguration, "Ports", "Name", 1));
            // The last argument is returned when the property is missing.
            Assert.Equal("none", config.GetPropertyValue(ENodeType.SeaguardPlatform, EConfigType.SystemConfiguration, "Recording", "Missing", "none"));
        }

        [Fact]
        public void BinaryRoundTripKeepsTheConfig()
        {
            var config = Config.Deserialize(ConfigXml);

            // Comparing the XML text of both configs checks that the binary form keeps everything
            // the XML shows.
            Assert.Equal(config.Serialize(), Config.BinaryDeserialize(config.BinarySerialize()).Serialize());
        }

        [Fact]
        public void PropertyCategoryInstancesAndValuesAreEditedCommittedAndUndone()
        {
            var config = Config.Deserialize(ConfigXml);
            var ports = config.GetNodeConfigById("5059-42").GetConfigCategory(EConfigType.SystemConfiguration).GetPropertyCategoryByDescr("Ports");

            // Instance count edits need the category's write level.
            Assert.Throws<InvalidOperationException>(() => ports.AddInstance(ESystemConfigAccessLevel.Level1));
            ports.AddInstance(ESystemConfigAccessLevel.Level2);
            Assert.Equal(3, ports.InstanceCountValue);
            // The count now equals the Max of 3, and adding is refused even at Level4.
            Assert.False(ports.AddInstanceAllowed(ESystemConfigAccessLevel.Level4));
            // A new instance reads as the empty string.
            Assert.Equal(string.Empty, ports.GetPropertyInstanceValue("Name", 2));

            // Removing instance 0 renumbers the rest from zero.
            ports.RemoveInstance(0, ESystemConfigAccessLevel.Level2);
            Assert.Equal(2, ports.InstanceCountValue);
            Assert.Equal("B", ports.GetPropertyInstanceValue("Name", 0));

            // Undo reverts both the add and the remove: the count went to 3, then 2, and is back
            // at the original 2 with Name 0 as A again.
            ports.UndoValueModifications();
            Assert.Equal(2, ports.InstanceCountValue);
            Assert.Equal("A", ports.GetPropertyInstanceValue("Name", 0));

            // A changed value is the only thing a clone of the modifications holds, until committed.
            var recording = config.GetNodeConfigById("5059-42").GetConfigCategory(EConfigType.SystemConfiguration).GetPropertyCategoryByDescr("Recording");
            recording.GetPropertyByDescr("Interval").Value = "60.0";
            // Setting 60.0 over the stored 60 is not counted as a modification.
            Assert.False(recording.GetPropertyByDescr("Interval").IsValueModified);
            recording.GetPropertyByDescr("Interval").Value = "30";
            // The clone keeps only modified properties, so every level down to Interval holds one
            // element.
            var modified = config.DeepClone(EPropertySearchOptions.Modified, false, ESystemConfigAccessLevel.IncludeAll);
            Assert.Equal("30", modified.NodeConfig.Single().ConfigCategory.Single().PropertyCategory.Single().Property.Single().Value);
            config.CommitValueModifications();
            // After the commit nothing is modified, so the clone has no nodes, and the value stays
            // 30.
            Assert.Null(config.DeepClone(EPropertySearchOptions.Modified, false, ESystemConfigAccessLevel.IncludeAll).NodeConfig);
            Assert.Equal("30", recording.GetPropertyValue("Interval"));
        }
    }
}
