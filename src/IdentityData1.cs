/*
 * Groups fifteen settable string properties with no logic, conversion or validation; each stays
 * null until assigned.
 */
namespace RestV25PG
{
    public class IdentityData1
    {   
        public string ICO { get; set; } 
        public string DIC { get; set; } 
        public string ICDPH { get; set; } 
        public string FULLNAME { get; set; } 
        /// <summary>
        /// ADRKIRAJINA through ADRPCS and PREVKIRAJINA through PREVPCS form two parallel
        /// five-property groups whose names differ only by prefix.
        /// </summary>
        public string ADRKIRAJINA { get; set; } 
        public string ADRMESTO { get; set; } 
        public string ADRULICA { get; set; } 
        public string ADRCISLO { get; set; } 
        public string ADRPCS { get; set; } 
        public string KODPOK { get; set; } 
        public string PREVKIRAJINA { get; set; } 
        public string PREVMESTO { get; set; } 
        public string PREVULICA { get; set; } 
        public string PREVCISLO { get; set; } 
        public string PREVPCS { get; set; }
    }

}
