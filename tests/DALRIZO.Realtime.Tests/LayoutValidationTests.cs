/*
 * Checks that entities judge a proposed property value and that Success and a null Error always
 * agree, across accepted and rejected values.
 */
using DALRIZO.Realtime.RTDeviceLayoutSchema;
using Xunit;

namespace DALRIZO.Realtime.Tests
{
    public class LayoutValidationTests
    {
        [Theory]
        [InlineData("ProductName", "CTD 4019", true)]
        [InlineData("ProductName", "CTD;4019", false)]
        [InlineData("SerialNumber", "", false)]
        [InlineData("SerialNumber", null, false)]
        [InlineData("NodeTypeID", 5, false)]
        [InlineData("NodeTypeID", "WaterTemperature", true)]
        [InlineData("FormatID", null, true)]
        public void SensorValuesAreValidatedAgainstTheSchema(string property, object value, bool valid)
        {
            var result = new SerialSensor().Validate(property, value);

            Assert.Equal(valid, result.Success);
            // A passing row must carry no error and a failing row must carry one.
            Assert.Equal(valid, result.Error == null);
        }

        [Fact]
        public void PropertyWithoutRulesPasses()
        {
            // Index is expected to have no rules on a message line, so any value passes.
            Assert.True(new MessageLine().Validate("Index", 1).Success);
        }
    }
}
