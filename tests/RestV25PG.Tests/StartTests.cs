using System;
using System.IO;
using Xunit;

namespace RestV25PG.Tests
{
    [Collection("db")]
    public class StartTests
    {
        public StartTests() { Db.Reset(); }

        [Fact]
        public void StartSetUpMakesFloorPlanPasswordsAndPrinterTable()
        {
            Functions.ZOZGSTest();
            Functions.InitPWD();
            // A printer table of the old layout (seven columns) and a taken table on the floor plan.
            Functions.oPG.MSQ("CREATE TABLE dtsetup01 (ID serial, NAZOV text, PORT text, TLTOSK text, STRIH text, TCPIP text, POZ text, OWIDTH text)");
            Functions.oPG.MSQ("INSERT INTO dtsetup01 (NAZOV,PORT,TCPIP) VALUES ('KUCHYNA','9100','127.0.0.1')");
            Functions.oPG.MSQ("UPDATE ZOZGS SET SUMA=12.5");
            // A second start adds nothing.
            Functions.ZOZGSTest();
            Functions.InitPWD();
            Functions.TestDTSetup();

            var zozgs = Db.Rows("SELECT NAZITEM,DRUH,NAZCHAR,NAZNUM,SUMA FROM ZOZGS");
            Assert.Single(zozgs.Rows);
            Assert.Equal("ST-S01", zozgs.Rows[0]["NAZITEM"]);
            // This is 0 although it was set to 12.5, because a start resets table sums.
            Assert.Equal(0m, zozgs.Rows[0]["SUMA"]);
            var pwds = Db.Rows("SELECT USNAME,PWD FROM PWDS ORDER BY ID");
            Assert.Equal(3, pwds.Rows.Count);
            // The three default passwords, in ID order.
            Assert.Equal("9999", Functions.MyDecrypt(pwds.Rows[0]["PWD"].ToString().Trim()));
            Assert.Equal("1111", Functions.MyDecrypt(pwds.Rows[1]["PWD"].ToString().Trim()));
            Assert.Equal("0000", Functions.MyDecrypt(pwds.Rows[2]["PWD"].ToString().Trim()));
            var dt = Db.Rows("SELECT * FROM dtsetup01");
            // The old table now has every column of StructDT, with new ones such as POSUNH set to
            // 0.
            Assert.Equal(Functions.StructDT().Rows.Count, dt.Columns.Count);
            Assert.Equal("KUCHYNA", dt.Rows[0]["NAZOV"]);
            Assert.Equal(0m, Convert.ToDecimal(dt.Rows[0]["POSUNH"]));
            Assert.False(Functions.oPG.IsTable("dtsetuptmp"));
        }

        [Fact]
        public void StartConnectsAgainOnceDatabaseIsReachable()
        {
            string ini = File.ReadAllText("PGSETUP.INI");
            // Port 1 makes the connection fail.
            File.WriteAllText("PGSETUP.INI", ini.Replace("PORT=5432", "PORT=1"));
            // Nulled so Init_PG builds the connection anew.
            Functions.oPG = null;
            Functions.Init_PG();
            // A failed connect still gives an object, with Connected false.
            Assert.False(Functions.oPG.Connected);

            File.WriteAllText("PGSETUP.INI", ini);
            Functions.Init_PG();

            Assert.True(Functions.oPG.Connected);
        }
    }
}
