/*
 * Checks paying bills from an account table OU1 through Functions. One test stores a full payment
 * into the year's UCTY, ZOPR and ZUCT tables while OU1 remains. One checks the DAKO values that
 * PripravOU writes to PUCET1. One makes a part payment, after which UpravOU leaves only the unpaid
 * quantity. Each test starts from Db.Reset, since xUnit builds a new class instance per test, and
 * the "db" collection keeps these tests from running in parallel with one another.
 */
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
            // Two lines of the same code, 2 and 1 at 1.80, give SUMA 2*1.8 + 1*1.8 = 5.40, two
            // ZOPR rows and one ZUCT row of quantity 3.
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

        [Fact]
        public void AccountBillKeepsRateOfGoodsAndTurnsCoefficientIntoPercent()
        {
            Db.Line("OU1", "1", "1", "Pivo", 1, 1.8m);
            Db.Line("OU1", "1", "2", "Džús", 1, 2.0m);
            Functions.oPG.MSQ("UPDATE OU1 SET DAKO=23 WHERE KOD='2'");

            Functions.PripravOU("OU1");

            // The expected 20 for code 1 matches the DAKO*100-100 turn used in the next test (a
            // coefficient 1.2 gives 20), while the 23 written directly is expected unchanged.
            var bill = Db.Rows("SELECT KOD,DAKO FROM PUCET1 ORDER BY KOD");
            Assert.Equal(20m, bill.Rows[0]["DAKO"]);
            Assert.Equal(23m, bill.Rows[1]["DAKO"]);
        }

        [Fact]
        public void PartOfAccountPaidLeavesTheRest()
        {
            Db.Line("OU1", "1", "1", "Pivo", 3, 1.8m);
            Db.Line("OU1", "1", "2", "Kofola", 1, 1.5m);
            // The part as DelenyUcetOU picks it: KODKL the line's ID, CELKUZ its whole quantity.
            Functions.oPG.ZalTab("PUCET1", Functions.StructPredaj(), true);
            // Pays 1 of the 3 Pivo (ID 1) and the only Kofola (ID 2), relying on the two lines
            // getting IDs 1 and 2; the part comes to 1.80 + 1.50 = 3.30.
            foreach (var (id, part, whole) in new[] { (1, 1m, "3"), (2, 1m, "1") })
                Functions.oPG.MSQ("INSERT INTO PUCET1 (DATUM,CAS,KODKL,TOSK,KOD,NAZOV,MNOZ,PREDAJ,CELKUZ,DAKO,MJ) SELECT DATUM,CAS,CAST(ID AS TEXT),TOSK,KOD,NAZOV,@p0,PREDAJ,@p1,DAKO*100-100,MJ FROM OU1 WHERE ID=@p2",
                    part, whole, id);
            Functions.gDelenyUcet = "A";

            Functions.UlozUcetPGOU("OU1", 0, "H", Db.Receipt(3.3m));
            Functions.UpravOU("OU1");

            var rest = Db.Rows("SELECT NAZOV,MNOZ FROM OU1");
            Assert.Single(rest.Rows);
            Assert.Equal("Pivo", rest.Rows[0]["NAZOV"]);
            Assert.Equal(2m, rest.Rows[0]["MNOZ"]);
            // OU1 keeps 3 - 1 = 2 Pivo, while ZOPR holds only the paid 3.30.
            Assert.Equal(3.3m, Db.Dec("SELECT SUM(MNOZ*PREDAJ) FROM ZOPR" + Functions.gRok + " WHERE STOL='OU1'"));
        }
    }
}
