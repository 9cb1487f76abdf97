using System.IO;
using Xunit;

namespace RestV25PG.Tests
{
    [Collection("db")]
    public class SettingsTests
    {
        public SettingsTests() { Db.Reset(); Functions.InitPWD(); }

        [Fact]
        public void ChangedPasswordIsReadBack()
        {
            // As ChangePWD stores it.
            Functions.oPG.MSQ("UPDATE PWDS SET PWD='" + Functions.MyCrypt("4321xy").Replace("'", "''") + "' WHERE USNAME='ADMIN'");

            Assert.Equal("4321xy", Functions.GetPWD("ADMIN"));
            // The program's open connection stays open for what follows.
            Assert.True(Functions.oPG.Connected);
            // A name padded with spaces still finds its password.
            Assert.Equal("1111", Functions.GetPWD(" zlavy "));
        }

        [Fact]
        public void ReceiptHeaderFromIdentityPrintsStreetWhenAddressTakesTwoLines()
        {
            File.WriteAllText("IdentityData.XML", "<Identity><CorporateBodyFullName>Bistro</CorporateBodyFullName><Dic>2020</Dic>"
                + "<PhysicalAddress><StreetName>Hlavná</StreetName><BuildingNumber>12</BuildingNumber><Municipality>97401 Banská Bystrica</Municipality>"
                + "<Country>Slovenská republika</Country><CashRegisterCode>88812345678</CashRegisterCode></PhysicalAddress></Identity>");

            Functions.Identity2IU(Path.GetFullPath("IdentityData.XML"));

            string head = File.ReadAllText(Directory.GetCurrentDirectory() + "\\PDBUCETH.TXT");
            // Other tests start without a header of their own.
            File.Delete(Directory.GetCurrentDirectory() + "\\PDBUCETH.TXT");
            Assert.Contains("Hlavná 12", head);
            // The postal code is left out: "97401 Banská Bystrica" prints as "Banská Bystrica",
            // followed by the country.
            Assert.Contains("Banská Bystrica Slovenská republika", head);
        }
    }
}
