namespace AssemblerSPKFCS 
{
    /// <summary>
    /// ONE COMMAND LINE OF THE SOURCE; THE CONSTRUCTOR MARKS EVERY FIELD UNSET WITH -1 OR AN EMPTY
    /// STRING.
    /// </summary>
    public class Rozkaz {
        //--------------- ELEMNTS----------------------
        public int Id;                      // NUMBER CONSECUTIVE
        public string Hex_id;
        public int Nr_linii;                // NUMBER READ FROM SOURCE FILE 
        public string Linia_rozkazu;
        public string Hex_rozkaz;           // WHOLE COMMAND IN HEX FOR 16 BITS (WORLD)
        public string Mnemonik;
        public int Dec_mnemonik;            // POSITION OF MNEMONIC IN ARRAY OF MNEMONICS
        public string Hex_mnemonik;
        public int Dec_adres;
        public string Hex_adres;
        public string Alias;
        public string Label;
        public int Wartosc;
        public int Dec_error;               // ERROR CODE 
        //--------------- CONSTRUCTOR-----------------
        public Rozkaz() {
            Id              = -1;   
            Hex_id          = "";
            Nr_linii        = -1;
            Linia_rozkazu   = "";
            Hex_rozkaz      = "";
            Mnemonik        = "";
            Hex_mnemonik    = "";
            Dec_mnemonik    = -1;
            Dec_adres       = -1;
            Hex_adres       = "";
            Alias           = "";
            Label           = "";
            // A REAL VALUE OF -1 LOOKS THE SAME AS UNSET HERE.
            Wartosc         = -1;
            // STARTS AT -1, BEFORE ANY ERROR CODE IS ASSIGNED.
            Dec_error       = -1;
        }
        //----------------DESTRUCTOR-----------------
        ~Rozkaz() {
        }
    }
}
