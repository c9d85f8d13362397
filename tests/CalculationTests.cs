/*
 * Checks H2O.ro and H2O.vc at 20 against fixed expected values.
 */
using selbeZa;
using Xunit;

namespace tests
{
    public class CalculationTests
    {
        [Fact]
        public void WaterDensityAndViscosityAt20Degrees()
        {
            Assert.Equal(998.16, H2O.ro(20), 2);
            // Rounded to nine decimals, 0.000001015 is compared down to its last digit.
            Assert.Equal(1.015E-06, H2O.vc(20), 9);
        }
    }
}
