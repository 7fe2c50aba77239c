#pragma warning disable 1591

namespace AssemblerSPKFCS {
    
    
    public class App : System.Windows.Application {
        private MainWindow MW = new MainWindow();
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
        
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main() {
            AssemblerSPKFCS.App app = new AssemblerSPKFCS.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}

#pragma warning restore 1591
