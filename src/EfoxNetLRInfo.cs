/*
 * Holds the data of one registered receipt as plain settable properties, with no behaviour of its
 * own.
 */
namespace RestV25PG
{
    public class EFoxNetLRInfo
    {
        public string DATUM { get; set; }
        public int DOKLAD { get; set; }
        public int REGSTATUS { get; set; }
        public string RECUID { get; set; }
        public string OKP { get; set; }
        public string PKP { get; set; }
        public int EKASAERROR { get; set; }
        public string EKASAERRORTEXT { get; set; }
        public decimal SUMA { get; set; }
        public string IDTRANSAC { get; set; }


        /// <summary>
        /// The strings start empty rather than null, and REGSTATUS starts at -1, not 0. SUMA is not
        /// assigned and keeps the decimal default of 0.
        /// </summary>
        public EFoxNetLRInfo()
        {
            DATUM = "";
            DOKLAD = 0;
            REGSTATUS = -1;
            RECUID = "";
            OKP = "";
            PKP = "";
            EKASAERROR = 0;
            EKASAERRORTEXT = "";
            IDTRANSAC = "";
        }

        /// <summary>
        /// Copies each argument into the matching property without checks, so a null string stays
        /// null.
        /// </summary>
        public EFoxNetLRInfo(string xDat, int xDok, int xRegS, string xUID, string xOKP, string xPKP, int xEERROR, string xEERRORTEXT, decimal xSuma , string xIDT)
        {
            DATUM = xDat;
            DOKLAD = xDok;
            REGSTATUS = xRegS;
            RECUID = xUID;
            OKP = xOKP;
            PKP = xPKP;
            EKASAERROR = xEERROR;
            EKASAERRORTEXT = xEERRORTEXT;
            SUMA = xSuma;
            IDTRANSAC = xIDT;
        }
    }
    
}
