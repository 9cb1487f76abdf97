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
            Assert.Null(Functions.oPG);
            Functions.Init_PG();
            Assert.Equal("1111", Functions.GetPWD(" zlavy "));
        }
    }
}
