/*
 * Groups twelve settable string properties with no logic, defaults or validation; each stays null
 * until assigned, so code reading them must handle null.
 */
namespace RestV25PG
{
    public class IdentityData
    {
        public string ICO { get; set; }                
        public string DIC { get; set; }  
        public string ICDPH { get; set; } 
        public string MENO { get; set; } 
        public string SKRAJINA { get; set; }         
        public string SMESTO { get; set; } 
        public string SULICA { get; set; } 
        public string KODPOK { get; set; } 
        public string PKRAJINA { get; set; } 
        public string PMESTO { get; set; } 
        public string PULICA { get; set; } 
        public string PREVPCS { get; set; } 
    }

}
