using System;

namespace RestV25PG
{
    public class TlOBJ
    {
        public String NAZOV { get; set; }
        public String PORT { get; set; }
        public String TCPIP { get; set; }
        public String TLTOSK { get; set; }
        public String STRIH { get; set; }
        public String OBSAH { get; set; }
        public String POZ { get; set; }
        public String ONLINE { get; set; }
        public String DW { get; set; }
        public String OWIDTH { get; set; }
        public int POSUND { get; set; }
        public int POSUNH { get; set; }
        public String SETCP { get; set; }


        public TlOBJ(String cNaz, String cPort, String cTCP, String cZTSK, String cStrih, String cObsah, String cPoz, String cOnLine, String cDW, String cOW, int nPosunD, int nPosunH, String xSetCP)
        {
            NAZOV = cNaz;
            PORT = cPort;
            TCPIP = cTCP;
            TLTOSK = cZTSK;
            STRIH = cStrih;
            OBSAH = cObsah;
            POZ = cPoz;
            ONLINE = cOnLine;
            DW = cDW;
            OWIDTH = cOW;
            POSUND = nPosunD;
            POSUNH = nPosunH;
            SETCP = xSetCP;
        }


    }
}
