namespace Request.ESDUSQLBridge
{
	[System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
	public delegate void executeQueryCompletedEventHandler(object sender, executeQueryCompletedEventArgs e);

	public class executeQueryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal executeQueryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); }
		}
	}
}
