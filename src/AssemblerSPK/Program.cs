/*
 * Assembles a text source with one instruction per line into 16-bit hex words, keeping one Rozkaz
 * record per non-blank line in the shared array R, whose length is Ilosc_rozkazow. Read must run
 * first, because it sizes R and fills it with trimmed lines and their source line numbers, and
 * every other method walks R. AssignValues splits each line into a label, mnemonic, address, alias
 * or variable definition and sets an error code. InterprateVariables and MaintainLoops then
 * resolve aliases to variable cells and label targets, MaintainDirectives completes unfinished hex
 * words, and CasesHandling turns the error codes into the Errors report.
 */
using System.IO;
using System.Text;
using System.Windows;

namespace AssemblerSPKFCS
{
    public class Program
    {
        /// <summary>
        /// Count of non-blank source lines, set by Read. It is the length of R and the bound of
        /// every loop over it, so it must stay equal to R.Length.
        /// </summary>
        public int Ilosc_rozkazow;
        /// <summary>
        /// Mnemonic table indexed by opcode. LOAD at index 1 becomes the leading hex digit 1 of its
        /// instruction word, and when a 4-digit hex word is read back, its first digit selects the
        /// name at that index.
        /// </summary>
        public string[] T_mnemonik;
        /// <summary>
        /// Hex digit characters indexed by value 0 to 15. They turn an opcode into its
        /// one-character hex form, and DecToHex uses them for every digit.
        /// </summary>
        public char[] T_hex;
        /// <summary>
        /// Report text, written only by CasesHandling.
        /// </summary>
        public string Errors;
        /// <summary>
        /// One record per non-blank source line, in file order. Read allocates it, so it stays null
        /// until Read has found a file.
        /// </summary>
        public Rozkaz[] R;
        //-------------------
        // CONSTRUCTOR
        //-------------------
        public Program()
        {
            Ilosc_rozkazow              = 0; 
            Errors                      = "";
            // The 16 entries cover every value of the top hex digit of a 16-bit word, so any
            // 4-digit hex word that is read back names a mnemonic.
            T_mnemonik                  = new string[16];
            T_mnemonik[0]               = "JNS";
            T_mnemonik[1]               = "LOAD";
            T_mnemonik[2]               = "STORE";
            T_mnemonik[3]               = "ADD";
            T_mnemonik[4]               = "SUBT";
            T_mnemonik[5]               = "INPUT";
            T_mnemonik[6]               = "OUTPUT";
            T_mnemonik[7]               = "HALT";
            T_mnemonik[8]               = "SKIPCOND";
            T_mnemonik[9]               = "JUMP";
            T_mnemonik[10]              = "CLEAR";
            T_mnemonik[11]              = "ADDI";
            T_mnemonik[12]              = "JUMPI";
            T_mnemonik[13]              = "LOADI";
            T_mnemonik[14]              = "STOREI";
            T_mnemonik[15]              = "END";
            T_hex                       = new char[16];
            T_hex[0]                    = '0';
            T_hex[1]                    = '1';
            T_hex[2]                    = '2';
            T_hex[3]                    = '3';
            T_hex[4]                    = '4';
            T_hex[5]                    = '5';
            T_hex[6]                    = '6';
            T_hex[7]                    = '7';
            T_hex[8]                    = '8';
            T_hex[9]                    = '9';
            T_hex[10]                   = 'A';
            T_hex[11]                   = 'B';
            T_hex[12]                   = 'C';
            T_hex[13]                   = 'D';
            T_hex[14]                   = 'E';
            T_hex[15]                   = 'F';
        }
        //-------------------
        // DESTRUCTOR 
        //-------------------
        ~Program()
        {
        }
        //----------------------
        // CHECK HEX SIGN
        //----------------------
        public bool HexSign(char znak) {
            // Uppercasing lets 'a' to 'f' pass as well as 'A' to 'F'.
            znak = char.ToUpper(znak);
            if ((znak >= '0' && znak <= '9') || (znak >= 'A' && znak <= 'F')) 
                return true;
            else 
                return false;
        }
        //----------------------
        // CHECK HEX STRING
        //----------------------
        public bool HexString(string napis) {
            // An empty string passes, because the loop never runs and the result is true.
            for (int i = 0; i < napis.Length; i++) {
                if (!HexSign(napis[i])) return false;
            }
            return true;
        }
        //----------------------
        // CHECK IF ADRESS IS JnS ROUTINE
        //----------------------
        public bool JnS(string alias) {
            // True when any JNS instruction uses this alias as its operand. InterprateVariables
            // uses it to lay out the records that follow such a variable in consecutive cells.
            for (int i = 0; i < Ilosc_rozkazow; i++) {
                if (R[i].Mnemonik == "JNS" && R[i].Alias == alias) return true;
            }
            return false;
        }
        //----------------------
        // FIND MNEMONIC
        // FIND DEC VALUE BY STRING 
        //----------------------
        public int FindMnemonic(string napis) {
            // Exact, case-sensitive comparison, so callers uppercase first. The returned index is
            // the opcode, and -1 means the text is not a mnemonic.
            for (int i = 0; i < T_mnemonik.Length; i++) {
                if (napis == T_mnemonik[i]) {
                    return i;
                }
            }
            return -1;
        }
        //----------------------
        // FIND FREE CELL
        // FIND FIRST UNUSED ADDRESS STARTING FROM GIVEN ONE
        //----------------------
        public int FindFreeCell(int poczatek) {
            // Returns the lowest address from poczatek upward that no record holds as Dec_adres.
            // After each clash it restarts the scan at i = 0, so records earlier in R are checked
            // again against the new candidate. Example: with records at 2048 and 2049,
            // FindFreeCell(2048) moves to 2049, then to 2050, and returns 2050. A candidate above
            // 4095 is divided by 4 (5000 gives 1250), and a negative one becomes 0, before the
            // search goes on. With no records, the start is returned unchanged even when it is out
            // of range.
            var i = 0;
            while (i < Ilosc_rozkazow) {
                if (poczatek >= 0 && poczatek <= 4095) {
                    if (R[i].Dec_adres == poczatek) {
                        i = 0;
                        poczatek++;
                    }
                    else {
                        i++;
                    }
                }
                else if (poczatek > 4095) {
                    poczatek /= 4;
                }
                else if (poczatek < 0) {
                    poczatek = 0;
                }
            }
            return poczatek;
        }
        //-------------------
        // SIGN POSITION
        // FINDS POSITION OF GIVEN SIGN IN STRING 
        //-------------------
        public int SignPosition(string napis, char znak) {
            // First index of znak, or -1 if it is absent. AssignValues uses it to locate the first
            // space and the first comma.
            for (int i = 0; i < napis.Length; i++) {
                if (napis[i] == znak) return i;
            }
            return -1;
        }
        //-------------------
        // COUNT OF SIGNS
        // COUNT NUMEBR OF  TIMS GIVEN SIGN IN NPIS OCCURED 
        //-------------------
        public int CountSign(string napis, char znak) {
            // AssignValues chooses the shape it parses from these counts of spaces and commas.
            var count = 0;
            for (int i = 0; i < napis.Length; i++) {
                if (napis[i] == znak) count++;
            }
            return count;
        }
        //-------------------
        // CONVERT TO BINARY
        //-------------------
        public string DecToBin(int liczba, int i) {
            // Writes the binary digits of liczba right-aligned into a string of i + 1 zeros,
            // filling from index i leftward, so the value must fit in i + 1 bits. Example:
            // DecToBin(5, 15) gives "0000000000000101". A value outside 0 to 65535 prints a
            // console message and returns "ERROR".
            var napis = "ERROR";
            int temp = 0;
            if (liczba >= 0 && liczba <= 65535) {
                napis = "0000000000000000";
                napis = napis.Substring(0, i + 1);
                StringBuilder stb = new StringBuilder(napis);
                // A value of zero leaves the zero-filled string unchanged.
                while (liczba != 0) {
                    temp = liczba % 2;
                    if (temp == 0) {
                        stb[i] = '0';
                    }
                    else if (temp == 1) {
                        stb[i] = '1';
                    }
                    liczba /= 2;
                    i--;
                }
                napis = stb.ToString();
            }
            else {
                System.Console.WriteLine("ERROR! Number given for conversion is out of range 0 - 65535\nPlease give correct number!");
                return napis;
            }

            return napis;
        }
        //--------------------
        // CONVERT TO HEX
        //--------------------
        public string DecToHex(int liczba, int i) {
            // Same scheme as DecToBin in base 16, on a string of at most four zeros, so i is 0 to
            // 3 and the value must fit in i + 1 hex digits. Example: DecToHex(2048, 2) puts 2048 %
            // 16 = 0 at index 2, 128 % 16 = 0 at index 1 and 8 at index 0, giving "800". With i =
            // 3, the value 10 gives "000A".
            var napis = "ERROR";
            int temp = 0;

            if (liczba >= 0 && liczba <= 65535) {
                napis = "0000";
                napis = napis.Substring(0, i + 1);
                StringBuilder stb = new StringBuilder(napis);
                while (liczba != 0) {
                    temp = liczba % 16;
                    // temp is always 0 to 15 here, so T_hex holds its digit.
                    stb[i] = T_hex[temp];
                    liczba /= 16;
                    i--;
                }
                napis = stb.ToString();
            }
            else {
                System.Console.WriteLine("ERROR! Number given for conversion is out of range 0 - 65535\nPlease give correct number!");
                return napis;
            }

            return napis;
        }
        //---------------------
        // CLEAN STRING
        // REMOVE LEADING AND TRAILING ODD SIGNS FROM THE STRING
        //---------------------
        public string CleanString(string napis) {
            // Trims spaces, tabs, carriage returns, line feeds, vertical tabs and form feeds from
            // both ends. k starts at the full length and loses one for each trimmed character, so
            // it ends as the length that is kept. Example: "  LOAD X " gives i = 2, j = 7 and k =
            // 6, and returns "LOAD X".
            int i = 0;
            int j = napis.Length - 1;
            int k = napis.Length;
            // Strings of length 0 or 1 skip the trimming and come back empty, so Read treats a
            // one-character line as blank.
            if (i < j) {
                while (napis[i] == ' ' || napis[i] == '\n' || napis[i] == '\r' || napis[i] == '\t' || napis[i] == '\v' || napis[i] == '\f') {
                    i++;
                    k--;
                    // Stopping before the last index keeps the scan inside the string when it is
                    // all whitespace.
                    if (i >= napis.Length - 1) {
                        break;
                    }
                }
                // The trailing scan stops at index 0 for the same reason.
                while (napis[j] == ' ' || napis[j] == '\n' || napis[j] == '\r' || napis[j] == '\t' || napis[j] == '\v' || napis[j] == '\f') {
                    j--;
                    k--;
                    if (j <= 0) {
                        break;
                    }
                }
                // Input that is entirely whitespace leaves j at 0 and comes back as an empty
                // string.
                if (j > i) {
                    napis = napis.Substring(i, k);
                }
                else if (j <= 0 || i >= napis.Length - 1) {
                    napis = "";
                }
            }
            else if (j == -1 || j == 0) {
                napis = "";
            }
            else {
                napis = "ERROR";
            }
            return napis;
        }
        //---------------------
        // CUT LEADING ZERO 
        // REMOVE LEADING ZEROS FROM THE STRING
        //---------------------
        public string CutLeadingZeros(string napis) {
            // Strips leading '0' characters but always keeps the last character, so "0050" gives
            // "50" and "000" gives "0". The input must be non-empty, because napis[0] is read
            // first.
            int i = 0;
            while (napis[i] == '0') {
                i++;
                if (i >= napis.Length - 1) {
                    break;
                }
            }
            if (i > 0 && i < napis.Length) {
                napis = napis.Substring(i, napis.Length - i);
            }
            else if (i == napis.Length) {
                napis = "0";
            }
            return napis;
        }
        //-----------------
        // READ 
        //-----------------
        public void Read(string path) {
            // Reads the file twice. The first pass only counts lines that are non-empty after
            // CleanString, so R can be allocated at its exact size; the second pass fills those
            // records in the same order.
            var count = 0;
            if (File.Exists(path)) {
                string linia;
                StreamReader plik = new StreamReader(path);
                // ReadLine drops the line ending, so CleanString sees only the text of the line.
                while ((linia = plik.ReadLine()) != null) {
                    linia = CleanString(linia);
                    if (linia.Length > 0 && linia != "ERROR") {
                        count++;
                    }
                }
                plik.Close();
                Ilosc_rozkazow = count;
                // Replaces any records left from an earlier call.
                R = new Rozkaz[Ilosc_rozkazow];
                // TO FILL WIITH NON-EMPTY COMMANDS
                StreamReader plik2;
                int k;

                // Every slot first gets a fresh record, so all fields start at the Rozkaz defaults
                // (-1 or empty). Later methods test those defaults, for example Dec_adres == -1
                // and Dec_error == -1.
                for (int i = 0; i < Ilosc_rozkazow; i++) {
                    R[i] = new Rozkaz();
                }
                plik2 = new StreamReader(path);
                // k counts every physical line from 1, blank lines included, so Nr_linii is the
                // line number shown in error messages.
                k = 1;
                count = 0;
                while ((linia = plik2.ReadLine()) != null) {
                    linia = CleanString(linia);
                    // This is the same test as in the first pass, which keeps count within the
                    // bounds of R.
                    if (linia.Length > 0 && linia != "ERROR") {
                        R[count].Id = count;
                        // Provisional ids in file order; AssignValues renumbers the instruction
                        // records afterwards. Example: count 26 gives Hex_id "1A".
                        R[count].Hex_id = System.Convert.ToString(count, 16).ToUpper();
                        R[count].Linia_rozkazu = linia;
                        R[count].Nr_linii = k;
                        count++;
                    }
                    k++;
                }
                plik2.Close();
            }
            else {
                // When the file is missing, R and Ilosc_rozkazow keep their previous values.
                System.Windows.MessageBox.Show("File " + path + " not found!");
            }
        }
        //---------------------
        // ASSIGN VALUE
        // ASSIGN VALUES TO THE PROPER ELEEMENS OF THE COMMAND STRUCT
        //---------------------
        public void AssignValues() {
            // Parses each record's Linia_rozkazu according to its number of spaces and commas,
            // then renumbers the instructions. Dec_error 0 means the record is fully encoded.
            // Codes 4 and 6 mark an operand that may be an alias, which InterprateVariables or
            // MaintainLoops can later resolve and clear. Other codes are final and are reported by
            // CasesHandling. A line that matches none of the branches keeps Dec_error -1.
            int count;
            for (int i = 0; i < Ilosc_rozkazow; i++) {
                int space_pos = SignPosition(R[i].Linia_rozkazu, ' ');
                int space_count = CountSign(R[i].Linia_rozkazu, ' ');
                int coma_pos = SignPosition(R[i].Linia_rozkazu, ',');
                int coma_count = CountSign(R[i].Linia_rozkazu, ',');
                // Split(' ') separates tokens on single spaces, so the space count is the token
                // count minus one.
                switch (space_count) {
                    case 0:
                        if (coma_count == 0) {
                            // One token and no comma: a bare mnemonic such as HALT is encoded with
                            // address 000, giving "7000".
                            if (FindMnemonic(R[i].Linia_rozkazu.ToUpper()) >= 0) {
                                R[i].Mnemonik = R[i].Linia_rozkazu.Substring(0, R[i].Linia_rozkazu.Length).ToUpper();
                                R[i].Dec_mnemonik = FindMnemonic(R[i].Mnemonik);
                                R[i].Hex_mnemonik = T_hex[R[i].Dec_mnemonik].ToString();
                                R[i].Dec_adres = 0;
                                R[i].Hex_adres = "000";
                                R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                R[i].Dec_error = 0;
                            }
                            else {
                                // Otherwise the token must be a complete 4-digit hex word. "1ABC"
                                // splits into opcode 1 (LOAD) and address ABC = 2748. Hex of any
                                // other length gives code 1, and non-hex text gives code 2.
                                if (HexString(R[i].Linia_rozkazu)) {
                                    if (R[i].Linia_rozkazu.Length == 4) {
                                        R[i].Hex_rozkaz = R[i].Linia_rozkazu.Substring(0, R[i].Linia_rozkazu.Length).ToUpper();
                                        R[i].Hex_mnemonik = R[i].Hex_rozkaz[0].ToString();
                                        R[i].Dec_mnemonik = System.Convert.ToInt32(R[i].Hex_mnemonik, 16);
                                        // The mnemonic comes from the first hex digit, and every
                                        // digit 0 to F has an entry in T_mnemonik.
                                        R[i].Mnemonik = T_mnemonik[R[i].Dec_mnemonik];
                                        R[i].Hex_adres = R[i].Hex_rozkaz.Substring(1, 3);
                                        R[i].Dec_adres = System.Convert.ToInt32(R[i].Hex_adres, 16);
                                        R[i].Dec_error = 0;
                                    }
                                    else {
                                        R[i].Dec_error = 1; // first STRING BUT NO RENCOGNIZABLE MNEMONIC OR HEX
                                    }
                                }
                                else {
                                    R[i].Dec_error = 2; //first STRING BUT NO RENCOGNIZABLE MNEMONIC OR HEX
                                }
                            }
                        }
                        else {
                            // A comma inside a single token is a structure error, code 3.
                            R[i].Dec_error = 3;
                        }
                        break;
                    case 1:
                        if (coma_count == 0) {
                            // Two tokens and no comma: a mnemonic and its operand. Both are
                            // uppercased, so mnemonics and hex operands are accepted in any case.
                            string[] split_instruction = R[i].Linia_rozkazu.Split(' ');
                            split_instruction[0] = split_instruction[0].ToUpper();
                            split_instruction[1] = split_instruction[1].ToUpper();
                            if (FindMnemonic(split_instruction[0]) >= 0) {
                                R[i].Mnemonik = split_instruction[0];
                                R[i].Dec_mnemonik = FindMnemonic(R[i].Mnemonik);
                                R[i].Hex_mnemonik = T_hex[R[i].Dec_mnemonik].ToString();
                                // A 3-digit hex operand that starts with a digit is a literal
                                // address: "LOAD 0A1" gives address 161 and the word "10A1". One
                                // that starts with a letter, such as ABC, could be hex or an
                                // alias. It is encoded as an address but flagged 4 until
                                // InterprateVariables or MaintainLoops matches it.
                                if (HexString(split_instruction[1])) {
                                    if (split_instruction[1].Length == 3) {
                                        if (split_instruction[1][0] >= '0' && split_instruction[1][0] <= '9') {
                                            R[i].Hex_adres = split_instruction[1];
                                            R[i].Dec_adres = System.Int32.Parse(R[i].Hex_adres, System.Globalization.NumberStyles.HexNumber);
                                            R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                            R[i].Dec_error = 0;
                                        }
                                        else {
                                            R[i].Alias = split_instruction[1];
                                            R[i].Hex_adres = split_instruction[1];
                                            R[i].Dec_adres = System.Convert.ToInt32(R[i].Hex_adres, 16);
                                            R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                            R[i].Dec_error = 4;

                                        }
                                    }
                                    else {
                                        // Longer hex operands give code 5 if they start with a
                                        // digit; otherwise they are kept as an alias with code 6,
                                        // to be resolved later.
                                        if (split_instruction[1][0] >= '0' && split_instruction[1][0] <= '9') {
                                            R[i].Dec_error = 5; // ERROR NO 5: ADRESS INSTEAD VARIABLE BUT TOO LONG
                                        }
                                        else {
                                            R[i].Alias = split_instruction[1];
                                            R[i].Dec_error = 6; // ERROR NO 6: ADRESS NOT RECOGNIZABLE, MNEMONIC + VARIABLE ALIAS 
                                        }
                                    }
                                }
                                else {
                                    // For non-hex operands, a leading digit gives code 7, and
                                    // anything else becomes an alias with code 6.
                                    if (split_instruction[1][0] >= '0' && split_instruction[1][0] <= '9') {
                                        R[i].Dec_error = 7; // ERROR NO 7: ADRESS STARTS FROM DIGIT BUT NOT HEX
                                    }
                                    else {
                                        R[i].Alias = split_instruction[1];
                                        R[i].Dec_error = 6; // ERROR NO 6: ADRESS NOT RECOGNIZABLE, MNEMONIC + VARIABLE ALIAS 
                                    }
                                }

                            }
                            else { // ADRESS RECOGNIZABLE BUT MNEMONIC NOT
                                R[i].Dec_error = 8; // ERROR NO 8: MNEMONIC NOT RECOGNIZABLE
                            }
                        } //two strings
                        else if (coma_count == 1) {
                            // Two tokens with one comma form a label line only when the comma ends
                            // the first token, as in "LOOP, HALT". The comma is cut off to form
                            // the label LOOP, and the mnemonic gets address 000, giving "7000". A
                            // comma anywhere else gives code 3, and an unknown mnemonic gives code
                            // 1.
                            if (coma_pos == (SignPosition(R[i].Linia_rozkazu, ' ') - 1)) {
                                string[] split_instruction = R[i].Linia_rozkazu.Split(' ');
                                split_instruction[0] = split_instruction[0].Substring(0, (split_instruction[0].Length - 1)).ToUpper();
                                split_instruction[1] = split_instruction[1].ToUpper();
                                int check_mnemonic = FindMnemonic(split_instruction[1]);
                                if (check_mnemonic >= 0) {
                                    R[i].Label = split_instruction[0];
                                    R[i].Mnemonik = split_instruction[1];
                                    R[i].Dec_mnemonik = FindMnemonic(R[i].Mnemonik);
                                    R[i].Hex_mnemonik = T_hex[R[i].Dec_mnemonik].ToString();
                                    R[i].Dec_adres = 0;
                                    R[i].Hex_adres = "000";
                                    R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                    R[i].Dec_error = 0;
                                }
                                else {
                                    R[i].Dec_error = 1; //first STRING BUT NO RENCOGNIZABLE MNEMONIC OR HEX
                                }
                            }
                            else {
                                R[i].Dec_error = 3;
                            }
                        } //two strings
                        else {
                            R[i].Dec_error = 3;
                        }
                        break;

                    case 2:
                        // Three tokens and no comma. Because napis2 is rebuilt from tokens 1 and
                        // 2, count_pos is the length of the second token, and space_pos == 3 means
                        // the first token has 3 characters.
                        if (coma_count == 0) {
                            string[] split_instruction = R[i].Linia_rozkazu.Split(' ');
                            split_instruction[0] = split_instruction[0].ToUpper();
                            split_instruction[1] = split_instruction[1].ToUpper();
                            split_instruction[2] = split_instruction[2].ToUpper();
                            string napis2 = split_instruction[1] + " " + split_instruction[2];
                            int count_pos = SignPosition(napis2, ' ');
                            int check_mnemonic = FindMnemonic(split_instruction[1]);
                            //hex ADR DEC/HEX/BIN numeral
                            if (space_pos == 3 && count_pos == 3 && check_mnemonic == -1) {
                                if (HexString(split_instruction[0])) {
                                    R[i].Mnemonik = "VAR";
                                    R[i].Hex_adres = split_instruction[0];
                                    R[i].Hex_id = R[i].Hex_adres;
                                    R[i].Dec_adres = System.Convert.ToInt32(split_instruction[0], 16);
                                    R[i].Dec_error = 0;
                                    if (split_instruction[1] == "DEC") {
                                        try {
                                            R[i].Wartosc = System.Convert.ToInt32(split_instruction[2], 10);
                                        }
                                        catch (System.Exception ex) {
                                            R[i].Dec_error = 9;
                                            R[i].Wartosc = 0;
                                            // A parse failure sets the value to 0 and keeps the
                                            // exception text in Hex_mnemonik, which CasesHandling
                                            // prints for code 9.
                                            R[i].Hex_mnemonik = " Variable value has been set to 0 . An error occurred: " + ex + " .";
                                        }
                                    }

                                    else if (split_instruction[1] == "HEX") {
                                        try {
                                            R[i].Wartosc = System.Convert.ToInt32(split_instruction[2], 16);
                                        }
                                        catch (System.Exception ex) {
                                            R[i].Dec_error = 9;
                                            R[i].Wartosc = 0;
                                            R[i].Hex_mnemonik = " Variable value has been set to 0 . An error occurred: " + ex + " .";
                                        }
                                    }

                                    else if (split_instruction[1] == "BIN") {
                                        try {
                                            R[i].Wartosc = System.Convert.ToInt32(split_instruction[2], 2);
                                        }
                                        catch (System.Exception ex) {
                                            R[i].Dec_error = 9;
                                            R[i].Wartosc = 0;
                                            R[i].Hex_mnemonik = " Variable value has been set to 0 . An error occurred: " + ex + " .";
                                        }
                                    }
                                    else {
                                        R[i].Dec_error = 11;
                                    }
                                }

                            }
                            else if (space_pos == 3 && check_mnemonic >= 0) {
                                R[i].Label = split_instruction[0];
                                napis2 = split_instruction[2];
                                R[i].Mnemonik = split_instruction[1];
                                R[i].Dec_mnemonik = FindMnemonic(R[i].Mnemonik);
                                R[i].Hex_mnemonik = T_hex[R[i].Dec_mnemonik].ToString();
                                if (HexString(napis2)) {
                                    if (napis2.Length == 3) {
                                        if (napis2[0] >= '0' && napis2[0] <= '9') {
                                            R[i].Hex_adres = napis2;
                                            R[i].Dec_adres = System.Convert.ToInt32(R[i].Hex_adres, 16);
                                            R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                            R[i].Dec_error = 0;
                                        }
                                        else {
                                            R[i].Alias = napis2;
                                            R[i].Hex_adres = napis2;
                                            R[i].Dec_adres = System.Convert.ToInt32(R[i].Hex_adres, 16);
                                            R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                            R[i].Dec_error = 4;
                                        }
                                    }
                                    else {
                                        if (napis2[0] >= '0' && napis2[0] <= '9') {
                                            R[i].Dec_error = 5; // ERROR NO 5: ADRESS INSTEAD VARIABLE BUT TOO LONG
                                        }
                                        else {
                                            R[i].Alias = napis2;
                                            R[i].Dec_error = 6; // ERROR NO 6: ADRESS NOT RECOGNIZABLE, MNEMONIC + VARIABLE ALIAS 
                                        }
                                    }
                                }
                                else {
                                    if (napis2[0] >= '0' && napis2[0] <= '9') {
                                        R[i].Dec_error = 7; // ERROR NO 7: ADRESS STARTS FROM DIGIT BUT NOT HEX
                                    }
                                    else {
                                        R[i].Alias = napis2;
                                        R[i].Dec_error = 6; // ERROR NO 6: ADRESS NOT RECOGNIZABLE, MNEMONIC + VARIABLE ALIAS 
                                    }
                                }
                            }
                        } // 3 strings
                        else if (coma_count == 1) {
                            // Three tokens with one comma, which must end the first token;
                            // otherwise the code is 15. The comma is cut off to give the label or
                            // the variable name.
                            string[] split_instruction = R[i].Linia_rozkazu.Split(' ');
                            if (coma_pos == (SignPosition(R[i].Linia_rozkazu, ' ') - 1)) {
                                split_instruction[0] = split_instruction[0].Substring(0, (split_instruction[0].Length - 1)).ToUpper();
                                split_instruction[1] = split_instruction[1].ToUpper();
                                split_instruction[2] = split_instruction[2].ToUpper();
                                string napis2 = split_instruction[1] + " " + split_instruction[2];
                                int count_pos = SignPosition(napis2, ' ');
                                int check_mnemonic = FindMnemonic(split_instruction[1]);
                                // A mnemonic in the middle makes a labelled instruction with an
                                // operand, as in "LOOP, ADD X". Its operand is handled like the
                                // two-token case.
                                if (check_mnemonic >= 0) {
                                    R[i].Label = split_instruction[0];
                                    napis2 = split_instruction[2];
                                    R[i].Mnemonik = split_instruction[1];
                                    R[i].Dec_mnemonik = FindMnemonic(R[i].Mnemonik);
                                    R[i].Hex_mnemonik = T_hex[R[i].Dec_mnemonik].ToString();
                                    if (HexString(napis2)) {
                                        if (napis2.Length == 3) {
                                            if (napis2[0] >= '0' && napis2[0] <= '9') {
                                                R[i].Hex_adres = napis2;
                                                R[i].Dec_adres = System.Convert.ToInt32(R[i].Hex_adres, 16);
                                                R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                                R[i].Dec_error = 0;
                                            }
                                            else {
                                                R[i].Alias = napis2;
                                                R[i].Hex_adres = napis2;
                                                R[i].Dec_adres = System.Convert.ToInt32(R[i].Hex_adres, 16);
                                                R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                                R[i].Dec_error = 4;
                                            }
                                        }
                                        else {
                                            if (napis2[0] >= '0' && napis2[0] <= '9') {
                                                R[i].Dec_error = 5; // ERROR NO 5: ADRESS INSTEAD VARIABLE BUT TOO LONG
                                            }
                                            else {
                                                R[i].Alias = napis2;
                                                R[i].Dec_error = 6; // ERROR NO 6: ADRESS NOT RECOGNIZABLE, MNEMONIC + VARIABLE ALIAS 
                                            }
                                        }
                                    }
                                    else {
                                        if (napis2[0] >= '0' && napis2[0] <= '9') {
                                            R[i].Dec_error = 7; // ERROR NO 7: ADRESS STARTS FROM DIGIT BUT NOT HEX
                                        }
                                        else {
                                            R[i].Alias = napis2;
                                            R[i].Dec_error = 6; // ERROR NO 6: ADRESS NOT RECOGNIZABLE, MNEMONIC + VARIABLE ALIAS 
                                        }
                                    }
                                }
                                else if (space_pos == coma_pos + 1 && count_pos == 3 && check_mnemonic == -1) {//VARIABLE
                                    R[i].Mnemonik = "VAR";
                                    R[i].Alias = split_instruction[0];
                                    R[i].Dec_error = 0;
                                    if (split_instruction[1] == "DEC") {
                                        try {
                                            R[i].Wartosc = System.Convert.ToInt32(split_instruction[2], 10);
                                        }
                                        catch (System.Exception ex) {
                                            R[i].Dec_error = 9;
                                            R[i].Wartosc = 0;
                                            R[i].Hex_mnemonik = " Variable value has been set to 0 . An error occurred: " + ex + " .";
                                        }
                                    }

                                    else if (split_instruction[1] == "HEX") {
                                        try {
                                            R[i].Wartosc = System.Convert.ToInt32(split_instruction[2], 16);
                                        }
                                        catch (System.Exception ex) {
                                            R[i].Dec_error = 9;
                                            R[i].Wartosc = 0;
                                            R[i].Hex_mnemonik = " Variable value has been set to 0 . An error occurred: " + ex + " .";
                                        }
                                    }

                                    else if (split_instruction[1] == "BIN") {
                                        try {
                                            R[i].Wartosc = System.Convert.ToInt32(split_instruction[2], 2);
                                        }
                                        catch (System.Exception ex) {
                                            R[i].Dec_error = 9;
                                            R[i].Wartosc = 0;
                                            R[i].Hex_mnemonik = " Variable value has been set to 0 . An error occurred: " + ex + " .";
                                        }
                                    }
                                    else {
                                        R[i].Dec_error = 14;
                                    }
                                }
                                else { // None of allowed commands found
                                    R[i].Dec_error = 10;
                                }
                            }
                            else {
                                R[i].Dec_error = 15;
                            }
                        } //three strings
                        else if (coma_count > 1) {
                            // More than one comma gives code 3.
                            R[i].Dec_error = 3;
                        }
                        break;
                    default:
                        // Four or more tokens give code 3.
                        R[i].Dec_error = 3;
                        break;
                }
            }
            // Renumbers only the instructions, starting from 0; this Id is what MaintainLoops uses
            // as a jump target address. VAR records keep their earlier Id and Hex_id. Example:
            // with a VAR on the second line, the instruction on the third line gets Id 1 and
            // Hex_id "0001".
            count = 0;
            for (int i = 0; i < Ilosc_rozkazow; i++) {
                if (R[i].Mnemonik != "VAR") {
                    R[i].Id = count;
                    R[i].Hex_id = DecToHex(R[i].Id, 3);
                    count++;
                }
            }
        }
        //---------------------
        // INTERPRATE VARIABLES
        // ASSING ADRESSES TO THE VARIABLES 
        // FIND PROPER COMMANDS AND CHANGE OR ADJUST INSTRUCTION IN THIER HEXADECIMAL REPRESENTATION
        //---------------------
        public void InterprateVariables() {
            // Named variables are placed from 2048 (hex 800) upward, in cells that no record
            // already holds. start is not advanced after a placement, but the next FindFreeCell
            // call skips that cell because its record now holds it. Example: with "800 DEC 1"
            // fixed at 2048, the first named variable gets 2049 ("801") and the next gets 2050.
            int start = 2048;
            for (int i = 0; i < Ilosc_rozkazow; i++) {
                if (R[i].Mnemonik == "VAR") {
                    // Only named variables still at -1 are placed. Variables defined at a fixed
                    // hex address already have a cell, and variables with an error are skipped.
                    if (R[i].Dec_adres == -1) {
                        if (R[i].Alias != "" && R[i].Dec_error == 0) {
                            start = FindFreeCell(start);
                            R[i].Dec_adres = start;
                            R[i].Hex_adres = DecToHex(R[i].Dec_adres, 2);
                            R[i].Hex_id = R[i].Hex_adres;
                            R[i].Dec_error = 0;
                            // When the variable is the operand of a JNS, every record after it in
                            // R is also placed in the following free cells, each taking its Hex_id
                            // from its new address. The placement loop then stops, so any named
                            // variable later in R is placed only by this step.
                            if (JnS(R[i].Alias)) {
                                for (int j = i + 1; j < Ilosc_rozkazow; j++) {
                                    start = FindFreeCell(start);
                                    R[j].Dec_adres = start;
                                    R[j].Hex_adres = DecToHex(R[j].Dec_adres, 2);
                                    R[j].Hex_id = R[j].Hex_adres;
                                }
                                break;
                            }
                        }
                    }
                }
            }

            // Copies each variable's address and value onto every other record that shares its
            // non-empty alias. Example: X at 2048 turns "LOAD X", which is flagged 6, into "1800".
            for (int i = 0; i < Ilosc_rozkazow; i++) {
                if (R[i].Mnemonik == "VAR") {
                    for (int j = 0; j < Ilosc_rozkazow; j++) {
                        if (R[i].Alias == R[j].Alias && i != j && R[i].Alias != "") {
                            R[j].Dec_adres = R[i].Dec_adres;
                            R[j].Hex_adres = R[i].Hex_adres;
                            R[j].Wartosc = R[i].Wartosc;
                            // Only records whose Hex_mnemonik is a single opcode digit get their
                            // word rebuilt and their error cleared. This excludes VAR records,
                            // whose Hex_mnemonik is empty, and records holding exception text.
                            if (R[j].Hex_mnemonik.Length == 1) {
                                R[j].Hex_rozkaz = R[j].Hex_mnemonik + R[j].Hex_adres;
                                R[j].Dec_error = 0;
                            }
                            if (R[j].Dec_error == 4) R[j].Dec_error = 0;
                        }
                    }
                }
            }
        }
        //---------------------
        // MAINTAIN LOOPS
        // CONNECT LOOPS WITH THEIR TARGETS
        //---------------------
        public void MaintainLoops() {
            // For every labelled record i, each other record whose alias or operand text equals
            // the label gets R[i].Id as its address, written as 3 hex digits; its word is rebuilt
            // and its error cleared. Example: "LOOP, LOAD X" with Id 2 turns "JUMP LOOP" into
            // "9002". Matching Hex_adres as well covers a 3-letter label such as ABC that was read
            // as a hex operand with code 4.
            for (int i = 0; i < Ilosc_rozkazow; i++) {
                for (int j = 0; j < Ilosc_rozkazow; j++) {
                    if (R[i].Label.Length > 0) {
                        if (i != j && (R[i].Label == R[j].Alias || R[i].Label == R[j].Hex_adres)) {
                            R[j].Dec_adres = R[i].Id;
                            R[j].Hex_adres = DecToHex(R[i].Id, 2);
                            R[j].Hex_rozkaz = R[j].Hex_mnemonik + R[j].Hex_adres;
                            R[j].Dec_error = 0;
                        }
                    }
                }
            }
        }
        //---------------------
        // MAINTAIN DIRECTIVES
        // CHECK ASSIGNMENT OF COMMANDS
        //---------------------
        public void MaintainDirectives() {
            // Finishes records whose hex word is not yet 4 characters, leaving Hex_rozkaz
            // unchanged for code 9. Where an address exists, the word becomes the opcode digit
            // plus the address. A VAR, whose Hex_mnemonik is empty, therefore gets just its
            // 3-digit address.
            for (int i = 0; i < Ilosc_rozkazow; i++) {
                if (R[i].Hex_rozkaz.Length != 4) {
                    if (R[i].Hex_adres.Length > 0) {
                        if (R[i].Dec_error != 9) {
                            R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                            int Bin_Rozkaz = System.Convert.ToInt32(R[i].Hex_rozkaz, 16);
                            string Str_Bin_Rozkaz = DecToBin(Bin_Rozkaz, 15);
                        }
                    }
                    else if (R[i].Hex_adres.Length == 0) {
                        // An instruction with no address, other than VAR and END, gets its opcode
                        // plus "000" as its word; an unresolved "LOAD Y" becomes "1000". Hex_adres
                        // is then set back to empty, and its error code remains.
                        if (R[i].Mnemonik != "VAR" && R[i].Mnemonik != "END") {
                            if (R[i].Dec_error != 9) {
                                R[i].Hex_adres = "000";
                                R[i].Hex_rozkaz = R[i].Hex_mnemonik + R[i].Hex_adres;
                                int Bin_Rozkaz = System.Convert.ToInt32(R[i].Hex_rozkaz, 16);
                                string Str_Bin_Rozkaz = DecToBin(Bin_Rozkaz, 15);
                            }

                            R[i].Hex_adres = "";
                        }
                    }
                }
            }
        }
        //---------------------
        // CASES HANDLING
        // CHECK CASES AND FILL ERROR ARRAY WITH PROPER MESSAGE
        //---------------------
        public void CasesHandling() {
            // Builds one message for each record whose code is not 0, in source order, each naming
            // the source line number from Read and the original line text. Code 4 is worded as a
            // warning. Code 9 appends the exception text kept in Hex_mnemonik. Codes 11 and 14
            // quote the second token of the line as the unknown radix word.
            string Errors_str = "";
            for (int i = 0; i < Ilosc_rozkazow; i++) {
                switch (R[i].Dec_error) {
                    case -1:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") has not been converted!\r\n";
                        break;
                    case 0:
                        break;
                    case 1:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable.";
                        if (R[i].Mnemonik.Length != 0) {
                            Errors_str = Errors_str + " Mnemonic " + R[i].Mnemonik + " is unreadable.\r\n";
                        }
                        else {
                            Errors_str = Errors_str + " Hexadecimal instruction " + R[i].Linia_rozkazu + " is unreadable.\r\n";
                        }
                        break;
                    case 2:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Hexadecimal instruction (" + R[i].Linia_rozkazu + ") contain non-hexadecimal signs.\r\n";
                        break;
                    case 3:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Wrong instruction structure.\r\n";
                        break;
                    case 4:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains warning No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is ambiguous. Consider change of variable label name.\r\n";
                        break;
                    case 5:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Variable " + R[i].Alias + " starts from digit or hexadecimal adress longer than 3 signs.\r\n";
                        break;
                    case 6:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Mnemonic with variabe label (" + R[i].Mnemonik + " " + R[i].Alias + ") has not been processed.\r\n";
                        break;
                    case 7:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Variable " + R[i].Alias + " starts from digit or hexadecimal adress " + R[i].Hex_adres + " contains non-hexadecimal signs.\r\n";
                        break;
                    case 8:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Mnemonic " + R[i].Mnemonik + " not recognizable.\r\n";
                        break;
                    case 9:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Wrong instruction structure:\n" + R[i].Hex_mnemonik + " .\r\n";
                        break;
                    case 10:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Wrong instruction structure.\r\n";
                        break;
                    case 11:
                        string[] instr1 = R[i].Linia_rozkazu.Split(' ');
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Numeral system " + instr1[1].ToUpper() + "  is not recognizable.\r\n";
                        break;
                    case 12:
                        string[] instr2 = R[i].Linia_rozkazu.Split(' ');
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Hexadecimal address " + instr2[0].ToUpper() + "  contains non-hexadecimal signs.\r\n";
                        break;
                    case 13:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Wrong instruction structure.\r\n";
                        break;
                    case 14:
                        string[] instr3 = R[i].Linia_rozkazu.Split(' ');
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Numeral system " + instr3[1].ToUpper() + "  is not recognizable.\r\n";
                        break;
                    case 15:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Variable " + R[i].Alias + " starts from digit or hexadecimal adress " + R[i].Hex_adres + " contains non-hexadecimal signs.\r\n";
                        break;
                    case 16:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an warning No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable. Variable " + R[i].Alias + " need TWO following hexadecimal adresses starting from " + R[i].Hex_adres + ".  Next address has been taken by other variable!\r\n";
                        break;
                    default:
                        Errors_str = Errors_str + "Line number " + R[i].Nr_linii + " contains an error No " + R[i].Dec_error + ": Instruction (" + R[i].Linia_rozkazu + ") is not recognizable.\r\n";
                        break;
                }
            }
            // Errors always ends with a closing sentence, so it is never empty after this call.
            if (Errors_str != "") {
                Errors = Errors_str + "No more errors found.\r\n";
            }
            else {
                Errors = "No errors found.\r\n";
            }
        }
    }
}
