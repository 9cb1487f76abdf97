using System;
using System.Data;
using System.Linq;
using Xunit;

namespace RestV25PG.Tests
{
    [Collection("db")]
    public class SaleTests
    {
        /// <summary>
        /// ZOZGSTest makes the floor plan row that parking a sale updates.
        /// </summary>
        public SaleTests() { Db.Reset(); Functions.ZOZGSTest(); }

        private static void Sale(string nazov, decimal mnoz, decimal predaj)
        {
            if (!Functions.oPG.IsTable("PREDAJ01"))
                Functions.oPG.ZalTab("PREDAJ01", Functions.StructOBJ(), true);
            Functions.oPG.MSQ("INSERT INTO PREDAJ01 (TOSK,KOD,NAZOV,MNOZ,PREDAJ,DAKO,MJ) VALUES ('1','1',@p0,@p1,@p2,1.2,'ks')", nazov, mnoz, predaj);
        }

        [Fact]
        public void SaleParkedOnTableIsAddedToItsLinesOrderLogAndFloorPlan()
        {
            Sale("Pivo", 2, 1.8m);
            Functions.oPG.MSQ("UPDATE PREDAJ01 SET STOL='S01',GCPC='01',DATUM='" + Functions.DTOCW(DateTime.Today) + "',CAS='10:00:00',MENO=''");
            Functions.PredajUlozNaStol(Functions.GetNazST("S01"), "");
            // Dropping the table leaves only Guláš in PREDAJ01 for the second save.
            Functions.oPG.MSQ("DROP TABLE PREDAJ01");
            Sale("Guláš", 1, 6.5m);
            Functions.oPG.MSQ("UPDATE PREDAJ01 SET STOL='S01',GCPC='01',DATUM='" + Functions.DTOCW(DateTime.Today) + "',CAS='10:05:00',MENO=''");
            Functions.PredajUlozNaStol(Functions.GetNazST("S01"), "");

            // The lines of table S01 for GCPC "01" are kept in COS01S01.
            var lines = Db.Rows("SELECT NAZOV,MNOZ,STOL,DATUM FROM COS01S01 ORDER BY ID");
            Assert.Equal(2, lines.Rows.Count);
            Assert.Equal("Guláš", lines.Rows[1]["NAZOV"]);
            Assert.Equal(DateTime.Today, lines.Rows[1]["DATUM"]);
            // Each save onto the table logs one order.
            Assert.Equal(2m, Db.Dec("SELECT COUNT(*) FROM ZOBJ" + Functions.gRok));
            // 10.1 = 2 × 1.8 + 6.5, with table S01 being NAZCHAR 'S', NAZNUM 1.
            Assert.Equal(10.1m, Db.Dec("SELECT SUMA FROM ZOZGS WHERE NAZCHAR='S' AND NAZNUM=1"));
        }

        [Fact]
        public void NoteLineParkedOnTableComesIntoItsBill()
        {
            Sale("Hranolky", 1, 2.5m);
            // The note becomes its own line.
            Functions.PBSEPF("Bez soli", "1");
            Functions.oPG.MSQ("UPDATE PREDAJ01 SET STOL='S01',GCPC='01',DATUM='" + Functions.DTOCW(DateTime.Today) + "',CAS='10:00:00',MENO=''");
            Functions.PredajUlozNaStol(Functions.GetNazST("S01"), "");

            Functions.PripravUcet("COS01S01");

            var bill = Db.Rows("SELECT KOD,NAZOV,MNOZ,DAKO FROM PUCET1 ORDER BY KOD");
            Assert.Equal(2, bill.Rows.Count);
            Assert.Equal("00", bill.Rows[0]["KOD"].ToString().Trim());
            Assert.StartsWith("Bez soli *", bill.Rows[0]["NAZOV"].ToString());
            Assert.Equal(0m, bill.Rows[0]["DAKO"]);
            Assert.Equal(20m, bill.Rows[1]["DAKO"]);
            // The note line adds nothing to the sum: 2.5 is the fries alone.
            Assert.Equal(2.5m, Functions.SumaStolu("PUCET1"));
        }

        [Fact]
        public void PreBillOnNewDatabaseHasDefaultHeader()
        {
            // No PDBUCETH.TXT exists, so the default header is used.
            Db.Line("PUCET1", "1", "1", "Pivo", 2, 1.8m);

            string text = Functions.Ucet2TXT25(Db.Rows("SELECT NAZOV,MNOZ,PREDAJ,DAKO,MJ FROM PUCET1"));

            // The bill text is in code page 852, so the expected text is converted the same way.
            Assert.Contains(Functions.UniTo852("P r e d b e ž n ý   ú č e t"), text);
            Assert.Contains("Pivo", text);
        }

        [Fact]
        public void TableBillGroupsEqualItemsAndKeepsLinesSentToRegister()
        {
            Db.Line("COS01S01", "1", "1", "Pivo", 2, 1.8m);
            Db.Line("COS01S01", "1", "2", "Kofola", 1, 1.5m);
            Db.Line("COS01S01", "1", "1", "Pivo", 1, 1.8m);
            // Same KOD but another name and price stays its own line. The result is Pivo 2 + 1 =
            // 3, Pivo akcia 1 and Kofola 1.
            Db.Line("COS01S01", "1", "1", "Pivo akcia", 1, 1.0m);

            Functions.PripravUcet("COS01S01");
            // The three grouped lines, not the four stored ones, are sent with SPUHR "K".
            Functions.EfoxLastRec("K");

            var bill = Db.Rows("SELECT KOD,NAZOV,MNOZ,PREDAJ,DAKO FROM PUCET1 ORDER BY KOD,PREDAJ");
            Assert.Equal(3, bill.Rows.Count);
            Assert.Equal(1m, bill.Rows[0]["MNOZ"]);
            Assert.Equal(3m, bill.Rows[1]["MNOZ"]);
            Assert.Equal(20m, bill.Rows[1]["DAKO"]);
            var sent = Db.Rows("SELECT NAZOV,MNOZ,SPUHR FROM EFOXLR ORDER BY ID");
            Assert.Equal(3, sent.Rows.Count);
            Assert.All(sent.Rows.Cast<DataRow>(), r => Assert.Equal("K", r["SPUHR"]));
        }

        [Fact]
        public void PaidBillPutBackOnItsTableShowsOnFloorPlan()
        {
            Functions.oPG.ZalTab("COS01S01", Functions.StructPredaj(), true);
            var dt = new DataTable();
            foreach (var c in new[] { "NAZOV", "MJ", "TOSK", "KOD" }) dt.Columns.Add(c, typeof(string));
            foreach (var c in new[] { "MNOZ", "PREDAJ", "DAKO" }) dt.Columns.Add(c, typeof(decimal));
            dt.Rows.Add("Pivo", "ks", "1", "1", 2m, 1.8m, 20m);
            dt.Rows.Add("Kofola", "ks", "1", "2", 1m, 1.5m, 20m);

            // The date comes as day.month.year text and is stored as 5 November 2026. The time is
            // stored as given.
            Functions.UcetNaStol(dt, "S01", "05.11.2026 0:00:00", "21:30:00");

            var lines = Db.Rows("SELECT NAZOV,DATUM,CAS,STOL,GCPC FROM COS01S01 ORDER BY ID");
            Assert.Equal(2, lines.Rows.Count);
            Assert.Equal(new DateTime(2026, 11, 5), lines.Rows[0]["DATUM"]);
            Assert.Equal("21:30:00", lines.Rows[1]["CAS"]);
            Assert.Equal("S01", lines.Rows[1]["STOL"]);
            // 5.1 = 2 × 1.8 + 1.5.
            Assert.Equal(5.1m, Db.Dec("SELECT SUMA FROM ZOZGS WHERE NAZCHAR='S' AND NAZNUM=1"));
        }

        [Fact]
        public void RefundStoresNegatedLinesUnderNewBill()
        {
            var dt = new DataTable();
            foreach (var c in new[] { "NAZOV", "MJ", "TOSK", "KOD" }) dt.Columns.Add(c, typeof(string));
            foreach (var c in new[] { "MNOZ", "PREDAJ", "DAKO" }) dt.Columns.Add(c, typeof(decimal));
            dt.Rows.Add("Pivo", "ks", "1", "1", 2m, 1.8m, 20m);
            dt.Rows.Add("Kofola", "ks", "1", "2", 1m, 1.5m, 20m);

            // Lines are passed with positive quantities and stored negated, e.g. 2 becomes -2,
            // dated today.
            Functions.UlozUcetPGStorno(dt, "STO", 0, "H", Db.Receipt(-5.1m));

            var bill = Db.Rows("SELECT ID,SUMA,STOL,SPUHR FROM UCTY" + Functions.gRok);
            Assert.Single(bill.Rows);
            Assert.Equal(-5.1m, bill.Rows[0]["SUMA"]);
            Assert.Equal("STO", bill.Rows[0]["STOL"]);
            foreach (var t in new[] { "ZOPR", "ZUCT" })
            {
                var lines = Db.Rows("SELECT MNOZ,DOKLAD,DATUM FROM " + t + Functions.gRok + " ORDER BY KOD");
                Assert.Equal(2, lines.Rows.Count);
                Assert.Equal(-2m, lines.Rows[0]["MNOZ"]);
                Assert.Equal(bill.Rows[0]["ID"], lines.Rows[0]["DOKLAD"]);
                Assert.Equal(DateTime.Today, lines.Rows[1]["DATUM"]);
            }
        }
    }
}
