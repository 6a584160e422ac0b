/*
 * Checks the wizard's helpers that find free numbers for counted names: against the database for
 * radio names written "Zone (n)", and against plain rows written "Zone n".
 */
using System;
using System.Data;
using Wrapper;
using Xunit;
using WizardUtils = NetSpk.ConfigurationWizard.Utils;

namespace NetSpk.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void GetFirstUsableCounteredNames_FillsTheGapsOfTheRadioNames()
        {
            WizardFunctionsTests.Register();
            DbXmlExecutor.Execute("InsertRadio", null, "Zone (1)", "http://radio.example.org/1");
            DbXmlExecutor.Execute("InsertRadio", null, "Zone (3)", "http://radio.example.org/3");
            string[] names = null;

            // With Zone (1) and Zone (3) stored, the gap and the next number above it give Zone
            // (2) and Zone (4); the callback must have run by the time the call returns.
            WizardUtils.GetFirstUsableCounteredNames(new DbAccessor(), "Zone", "NET_MEDIA_RADIO", "Key_Name", 2, result => names = result);

            Assert.Equal(new[] { "Zone (2)", "Zone (4)" }, names);
        }

        static DataRow[] Names(params string[] names)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Key_Name", typeof(string));
            foreach (string name in names)
            {
                table.Rows.Add(name);
            }
            return table.Select();
        }

        /// <summary>
        /// Expected results: Zone 2 and Zone 3 leave 1 free, a bare Zone still gives 1, and rows
        /// with no Zone at all give null.
        /// </summary>
        [Theory]
        [InlineData(1, "Zone 2", "Zone 3")]
        [InlineData(3, "Zone 1", "Zone 2", "Other 1")]
        [InlineData(1, "Zone")]
        [InlineData(2, "Zone 1", "Zone")]
        [InlineData(null, "Other 1")]
        public void GetFirstUsableCounteredName_TakesTheLowestFreeNumber(int? expected, params string[] names)
        {
            Assert.Equal(expected, WizardUtils.GetFirstUsableCounteredName("Zone", Names(names), "Key_Name"));
        }

        [Fact]
        public void GetFirstUsableCounteredName_RejectsANullPrefix()
        {
            Assert.Throws<ArgumentNullException>(() => WizardUtils.GetFirstUsableCounteredName(null, Names(), "Key_Name"));
        }
    }
}
