namespace RestV25PG
{
  /// <summary>
  /// One line of an account handed to PRMNOZ: its name and its whole quantity.
  /// </summary>
  public class STOL
  {
    public string NAZOV;
    public decimal MNOZ;

    public STOL(string xNazov, decimal xMnoz)
    {
      NAZOV = xNazov;
      MNOZ = xMnoz;
    }
  }
}
