/*
 * LETS THE USER PICK A SOURCE FILE, RUNS IT THROUGH THE ASSEMBLER STEPS IN A FIXED ORDER, AND
 * FILLS TWO TEXT BOXES. ONE BOX GETS A ROW PER INSTRUCTION: ADDRESS, HEX CODE, BINARY CODE,
 * DECLARED VALUE AND SOURCE TEXT. THE OTHER GETS THE COLLECTED ERROR REPORT.
 */
namespace AssemblerSPKFCS
{
    public partial class MainWindow : System.Windows.Window
    {
        //-------------------
        // CONSTRUCTOR
        //-------------------
        public MainWindow()
        {
            InitializeComponent();
        }
        //-------------------
        // OPEN
        // READ SOURCE FILE, ASSEMBLE IT AND SHOW THE LISTING AND THE ERRORS
        //-------------------
        private void Open_Click(object sender, System.Windows.RoutedEventArgs e) {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            // SHOWDIALOG RETURNS A NULLABLE BOOL, SO A CANCELLED OR CLOSED DIALOG RETURNS HERE AND
            // LEAVES BOTH BOXES AS THEY WERE.
            if (dialog.ShowDialog() != true) return;
            // A NEW PROGRAM ON EACH OPEN KEEPS ROWS AND ERRORS FROM AN EARLIER FILE OUT OF THIS
            // LISTING.
            Program P = new Program();
            P.Read(dialog.FileName);
            P.AssignValues();
            P.InterprateVariables();
            P.MaintainLoops();
            P.MaintainDirectives();
            P.CasesHandling();
            System.Text.StringBuilder listing = new System.Text.StringBuilder();
            for (int i = 0; i < P.Ilosc_rozkazow; i++) {
                string bin = "";
                string wartosc = "";
                // CONVERT.TOINT32 WITH BASE 16 THROWS ON NON-HEX TEXT, SO THE BINARY COLUMN IS
                // FILLED ONLY FOR EXACTLY FOUR HEX DIGITS.
                if (P.R[i].Hex_rozkaz.Length == 4 && P.HexString(P.R[i].Hex_rozkaz)) {
                    bin = P.DecToBin(System.Convert.ToInt32(P.R[i].Hex_rozkaz, 16), 15);
                }
                if (P.R[i].Mnemonik == "VAR") {
                    wartosc = P.R[i].Wartosc.ToString();
                }
                listing.Append(P.R[i].Hex_id + "\t" + P.R[i].Hex_rozkaz + "\t" + bin + "\t" + wartosc + "\t" + P.R[i].Linia_rozkazu + "\r\n");
            }
            Listing_box.Text = listing.ToString();
            Errors_box.Text = P.Errors;
        }
    }
}
