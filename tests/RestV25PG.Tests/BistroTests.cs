using System;
using Xunit;

namespace RestV25PG.Tests
{
    [Collection("db")]
    public class BistroTests
    {
        public BistroTests()
        {
            Db.Reset();
            // An order's lines as Bistro's OK stores them.
            Functions.oPG.ZalTab("bistrobj", Functions.StructBISOBJ(), true);
            foreach (var (nazov, mnoz, predaj) in new[] { ("Pizza", 2m, 7.5m), ("Kofola", 1m, 1.5m) })
                Functions.oPG.MSQ("insert into bistrobj (cisobj,tosk,kod,nazov,mnoz,predaj,dako,gcpc,datum,cas,mj) values ('12345','1','1',@p0,@p1,@p2,1.2,'01',@p3,'11:00:00','ks')",
                    nazov, mnoz, predaj, DateTime.Today);
            // A second order in the table checks that only the rows passed to Ucet2Tab become the
            // bill.
            Functions.oPG.MSQ("insert into bistrobj (cisobj,tosk,kod,nazov,mnoz,predaj,dako,gcpc,datum,cas,mj) values ('99999','1','1','Iné',1,1,1.2,'01',@p0,'11:00:00','ks')", DateTime.Today);
            Functions.Ucet2Tab(Db.Rows("select * from bistrobj where cisobj='12345'"));
        }

        [Fact]
        public void OrderLinesBecomeTheBill()
        {
            var bill = Db.Rows("SELECT NAZOV,MNOZ,PREDAJ,DAKO,DATUM,CAS FROM PUCET1 ORDER BY ID");
            Assert.Equal(2, bill.Rows.Count);
            Assert.Equal("Pizza", bill.Rows[0]["NAZOV"]);
            Assert.Equal(2m, bill.Rows[0]["MNOZ"]);
            Assert.Equal(DateTime.Today, bill.Rows[1]["DATUM"]);
            // 16.5 = 2 × 7.5 + 1 × 1.5. Order 99999 is left out.
            Assert.Equal(16.5m, Functions.SumaStolu("PUCET1"));
        }

        [Fact]
        public void PaidBistroBillIsStoredWithItsReceiptNumber()
        {
            Functions.BUlozUcetPG("H", Db.Receipt(16.5m));

            var bill = Db.Rows("SELECT ID,SUMA,STOL,SPUHR FROM UCTY" + Functions.gRok);
            Assert.Equal("BIS", bill.Rows[0]["STOL"]);
            Assert.Equal("H", bill.Rows[0]["SPUHR"]);
            // The receipt number comes back through gMessage.
            Assert.Equal("7", Functions.gMessage);
            var lines = Db.Rows("SELECT STOL,DOKLAD FROM ZOPR" + Functions.gRok);
            Assert.Equal(2, lines.Rows.Count);
            Assert.Equal(bill.Rows[0]["ID"], lines.Rows[0]["DOKLAD"]);
            // The lines go to the receipt book under table "BIS".
            Assert.Equal(2m, Db.Dec("SELECT COUNT(*) FROM ZUCT" + Functions.gRok + " WHERE STOL='BIS'"));
        }
    }
}
