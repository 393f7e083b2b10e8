/*
 * Completion arguments for an asynchronous convert call: Result rethrows any stored error or
 * cancellation, then unboxes the first response value as a float.
 */
namespace XMLProc.WebServices.QoSUnit {

    /// <remarks/>
    public class convertCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal convertCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public float Result {
            get { this.RaiseExceptionIfNecessary(); return ((float)(this.results[0])); }
        }
    }
}
