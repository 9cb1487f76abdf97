using System;
using Xunit;

namespace RestV25PG.Tests
{
    [Collection("db")]
    public class AccountTests
    {
        public AccountTests() { Db.Reset(); }

        [Fact]
        public void PaidPersonalAccountIsStoredAndKept()
        {
            Db.Line("OU1", "1", "1", "Pivo", 2, 1.8m);
            Db.Line("OU1", "1", "1", "Pivo", 1, 1.8m);
            Functions.PripravOU("OU1");

            Functions.UlozUcetPGOU("OU1", 0, "H", Db.Receipt(5.4m));

            Assert.True(Functions.gUlozUcetPG);
            var bill = Db.Rows("SELECT ID,SUMA,STOL FROM UCTY" + Functions.gRok);
            Assert.Equal("OU1", bill.Rows[0]["STOL"]);
            Assert.Equal(5.4m, bill.Rows[0]["SUMA"]);
            Assert.Equal(2m, Db.Dec("SELECT COUNT(*) FROM ZOPR" + Functions.gRok + " WHERE DOKLAD=" + bill.Rows[0]["ID"]));
            // The bill's lines, grouped by PripravOU, go to the receipt book.
            var zuct = Db.Rows("SELECT MNOZ,STOL FROM ZUCT" + Functions.gRok + " WHERE DOKLAD=" + bill.Rows[0]["ID"]);
            Assert.Single(zuct.Rows);
            Assert.Equal(3m, zuct.Rows[0]["MNOZ"]);
            Assert.True(Functions.oPG.IsTable("OU1"));
        }
    }
}
