/*
 * Declares a WPF Application subclass that only constructs a MainWindow field.
 */
#pragma warning disable 1591

namespace AssemblerSPKFCS {
    
    
    public class Copy1OfApp : System.Windows.Application {
        private MainWindow MW = new MainWindow();
    }
}

#pragma warning restore 1591
