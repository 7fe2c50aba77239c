/*
 * TESTS THE ASSEMBLER PROGRAM WITHOUT THE WINDOW. ASSEMBLE TURNS GIVEN LINES INTO ROWS, THEN RUNS
 * THE PROCESSING STEPS IN THE WINDOW'S ORDER. LISTING REDUCES EACH ROW TO ADDRESS AND CODE. THE
 * FACTS CHECK CODES, STORED VALUES, THE ERROR REPORT AND THE NUMBER HELPERS.
 */
using Xunit;

namespace AssemblerSPKFCS.Tests
{
    public class ProgramTests
    {
        //-------------------
        // ASSEMBLE
        // FILL R[] AS READ DOES, THEN RUN THE STEPS IN THE WINDOW'S ORDER
        //-------------------
        private static Program Assemble(params string[] linie) {
            Program P = new Program();
            System.Collections.Generic.List<Rozkaz> rozkazy = new System.Collections.Generic.List<Rozkaz>();
            for (int k = 0; k < linie.Length; k++) {
                // BLANK OR UNCLEANABLE LINES GET NO ROW, SO ROW INDEX AND SOURCE LINE DRIFT APART.
                // NR_LINII KEEPS THE 1-BASED SOURCE LINE THAT ERROR MESSAGES QUOTE.
                string linia = P.CleanString(linie[k]);
                if (linia.Length > 0 && linia != "ERROR") {
                    Rozkaz r = new Rozkaz();
                    r.Id = rozkazy.Count;
                    // THIS IS ONLY A FIRST ADDRESS. LATER STEPS RENUMBER SOME ROWS, AS THE 800
                    // ADDRESSES IN THE FIRST FACT SHOW.
                    r.Hex_id = System.Convert.ToString(rozkazy.Count, 16).ToUpper();
                    r.Linia_rozkazu = linia;
                    r.Nr_linii = k + 1;
                    rozkazy.Add(r);
                }
            }
            P.R = rozkazy.ToArray();
            // THE STEPS AND LISTING LOOP OVER ILOSC_ROZKAZOW, SO IT MUST EQUAL THE LENGTH OF R.
            P.Ilosc_rozkazow = P.R.Length;
            P.AssignValues();
            P.InterprateVariables();
            P.MaintainLoops();
            P.MaintainDirectives();
            P.CasesHandling();
            return P;
        }
        //-------------------
        // LISTING
        // ADDRESS AND CODE OF EACH ROW, AS THE WINDOW SHOWS THEM
        //-------------------
        private static string[] Listing(Program P) {
            string[] listing = new string[P.Ilosc_rozkazow];
            for (int i = 0; i < P.Ilosc_rozkazow; i++) {
                listing[i] = P.R[i].Hex_id + " " + P.R[i].Hex_rozkaz;
            }
            return listing;
        }

        [Fact]
        public void AssemblesVariablesLabelsSubroutinesAndRawWords() {
            Program P = Assemble("LOAD A", "ADD b", "SUBT C", "LOOP, STORE 100", "JNS SUB", "SKIPCOND 400", "JUMP LOOP", "8400", "  HALT\t",
                                 "", "A, DEC 10", "b, HEX 1F", "C, BIN 101", "100 DEC 7", "SUB, DEC 0", "OUTPUT", "JUMPI SUB");
            // A IS AT 800, SO LOAD A GIVES 1800. LOOP IS ROW 3, SO JUMP LOOP GIVES 9003. SUB IS AT
            // 803, SO JUMPI SUB GIVES C803. ROWS AFTER THE BLANK LINE COUNT UP FROM 800, BUT "100
            // DEC 7" IS PLACED AT 100. THE RAW WORD 8400 AND SKIPCOND 400 END UP WITH THE SAME
            // CODE.
            Assert.Equal(new[] { "0000 1800", "0001 3801", "0002 4802", "0003 2100", "0004 0803", "0005 8400", "0006 9003", "0007 8400", "0008 7000",
                                 "800 800", "801 801", "802 802", "100 100", "803 803", "804 6000", "805 C803" }, Listing(P));
            // DEC 10 GIVES 10, HEX 1F GIVES 31 AND BIN 101 GIVES 5.
            Assert.Equal(new[] { 10, 31, 5, 7 }, new[] { P.R[9].Wartosc, P.R[10].Wartosc, P.R[11].Wartosc, P.R[12].Wartosc });
            Assert.Equal("No errors found.\r\n", P.Errors);
        }

        [Fact]
        public void ReportsEachErrorByItsSourceLine() {
            // EACH KIND OF FAULT HAS ITS OWN ERROR NUMBER. OCT IS NOT AN ACCEPTED NUMERAL SYSTEM,
            // WITH OR WITHOUT A LABEL.
            Program P = Assemble("LOAD X", "FOO X", "LOAD X Y Z", "", "X, DEC Z1", "Y, OCT 5", "200 OCT 5", "HALT");
            Assert.Contains("Line number 2 contains an error No 8: Instruction (FOO X) is not recognizable.", P.Errors);
            Assert.Contains("Line number 3 contains an error No 3: Instruction (LOAD X Y Z) is not recognizable. Wrong instruction structure.\r\n", P.Errors);
            Assert.Contains("Line number 5 contains an error No 9: Instruction (X, DEC Z1) is not recognizable.", P.Errors);
            Assert.Contains("Line number 6 contains an error No 14: Instruction (Y, OCT 5) is not recognizable. Numeral system OCT  is not recognizable.\r\n", P.Errors);
            Assert.Contains("Line number 7 contains an error No 11: Instruction (200 OCT 5) is not recognizable. Numeral system OCT  is not recognizable.\r\n", P.Errors);
            Assert.Equal(5, P.Errors.Split("Line number").Length - 1);
            Assert.EndsWith("No more errors found.\r\n", P.Errors);
            // A MISSING FILE LEAVES NO ROWS
            Assert.Equal("No errors found.\r\n", Assemble().Errors);
        }

        [Fact]
        public void ReportsErrorsOfLinesAfterJnSTarget() {
            Program P = Assemble("JNS SUB", "HALT", "SUB, DEC 0", "LOAD ONE", "JUMPI SUB", "ONE, DEC 1", "X, DEC Z1", "FOO BAR", "LOAD 1G0");
            Assert.Equal(new[] { "0800", "1803", "C800" }, new[] { P.R[0].Hex_rozkaz, P.R[3].Hex_rozkaz, P.R[4].Hex_rozkaz });
            Assert.Contains("Line number 7 contains an error No 9:", P.Errors);
            Assert.Contains("Line number 8 contains an error No 8:", P.Errors);
            Assert.Contains("Line number 9 contains an error No 7:", P.Errors);
            Assert.Equal(3, P.Errors.Split("Line number").Length - 1);
        }

        [Fact]
        public void NumberRules() {
            Program P = new Program();
            // THE SECOND ARGUMENT IS THE TOP BIT INDEX, SO 15 GIVES 16 DIGITS. 65536 NEEDS A
            // SEVENTEENTH BIT AND YIELDS ERROR.
            Assert.Equal("0000000000000101", P.DecToBin(5, 15));
            Assert.Equal("ERROR", P.DecToBin(65536, 15));
            // THE WIDTH IS THE SECOND ARGUMENT PLUS ONE: 3 PADS 255 TO 00FF, AND 2 GIVES 800.
            Assert.Equal("00FF", P.DecToHex(255, 3));
            Assert.Equal("800", P.DecToHex(2048, 2));
            Assert.Equal("ERROR", P.DecToHex(-1, 3));
            // SPACES, TABS AND CARRIAGE RETURNS ARE STRIPPED FROM BOTH ENDS.
            Assert.Equal("LOAD X", P.CleanString(" \tLOAD X \r"));
            Assert.Equal("", P.CleanString("  \t "));
            Assert.Equal("", P.CleanString(""));
            Assert.Equal("12", P.CutLeadingZeros("0012"));
            // ALL ZEROS KEEP ONE DIGIT RATHER THAN BECOMING EMPTY.
            Assert.Equal("0", P.CutLeadingZeros("000"));
            // LOWER AND UPPER CASE HEX DIGITS BOTH PASS.
            Assert.True(P.HexString("1aF"));
            Assert.False(P.HexString("1G0"));
        }
    }
}
