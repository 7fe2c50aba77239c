/*
 * Declares a WPF Application subclass whose single field constructs a MainWindow.
 */
#pragma warning disable 1591

namespace AssemblerSPKFCS {
    
    
    public class CopyOfApp : System.Windows.Application {
        private MainWindow MW = new MainWindow();
    }
}

#pragma warning restore 1591
