namespace F16WGainWPF {
	public class App : System.Windows.Application {

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent() {

		#line 4 "..\..\App.xaml"
			this.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);

		#line default
		#line hidden
		}

		[System.STAThreadAttribute()]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public static void Main() {
			F16WGainWPF.App app = new F16WGainWPF.App();
			app.InitializeComponent();
			app.Run();
		}
	}
}
